using System;

namespace Altetro
{
	/// <summary>
	/// Tekstovi i dijelovi SQL-a za kartice (GkKartice, GkKarticeRep) i dnevnik (GkDnevnikRep)
	/// glavne knjige. Kartica konta: redovi iz GK gdje je konto na dugovnoj (SIFRAD) ili
	/// potraznoj (SIFRAP) strani, s tekucim zbrojem duguje i potrazuje.
	/// </summary>
	public static class Const
	{
		// Stupci kartice (tablica header u GkKartice)
		public const string rbk = "PolaznikID";                 // konto
		public const string licenceNoRbrUdr = "MjestoRod";      // naziv konta
		public const string headerF7 = "Datum";
		public const string headerF9 = "DAT";                   // vrsta knjizenja
		public const string headerF10 = "PBr";                  // broj knjizenja
		public const string headerF11 = "N1";                   // opis
		public const string clanak = "Članak";                  // duguje
		public const string glue = "PRK";                       // potrazuje
		public const string headerF25 = "SvotaUkupno";          // zbroj duguje
		public const string headerF26 = "SvotaUkupnoProslo";    // zbroj potrazuje
		public const string member = "IZNOS";                   // iznos knjizenja
		public const string TTLlicenceNoRbrUdr = "KontoP";      // potrazni konto knjizenja

		// Konta godine
		public const string queryIntervalStart = "SELECT K.*, K.SIFRA AS PolaznikID, K.OPIS AS MjestoRod FROM KONTO K";
		public const string queryIntervalFixed = " WHERE EXISTS (SELECT 1 FROM GK G WHERE (G.SIFRAD=K.SIFRA OR G.SIFRAP=K.SIFRA)";
		public const string queryGodinaPart = " AND EXTRACT(YEAR FROM G.DATUM)=";
		public const string cloasingParenthesis = ")";
		public const string queryEnd = " ORDER BY K.SIFRA";

		// Raspon konta (filter nad konta)
		public const string filterIntervalStart = "(" + rbk + " >= '";
		public const string queryIntervalMid = "' AND " + rbk + " <= '";
		public const string CloasingParenthesis = "')";

		// Knjizenja jednog konta u godini
		public const string queryRetStart = "SELECT G.*";
		public const string queryRetPart = ", G.SIFRA AS DAT, G.GKID AS PBr, G.REFBROJ AS N1";
		public const string queryRetGkUpdatePart = ", G.SIFRAD AS " + rbk + ", G.SIFRAP AS " + TTLlicenceNoRbrUdr;
		public const string queryRetRbrRangePart = " FROM GK G WHERE ";
		public const string queryGodinaEqualFirst = "EXTRACT(YEAR FROM G.DATUM)>=";
		public const string queryRetGkPart = " AND ";
		public const string queryBlankGk = "EXTRACT(YEAR FROM G.DATUM)<=";
		public const string queryRetRangeEnd = "";
		public const string queryRBRr = " AND (G.SIFRAD='";
		public const string headerQ = "' OR G.SIFRAP='";
		public const string query6Part = "')";
		public const string queryRetEnd = " ORDER BY G.DATUM, G.GKID";

		// Poruke i naslovi
		public const string title = "Stanje kartica glavne knjige ";
		public const string glueKarticeGk = "";
		public const string webHelpKnjigaGlavna = "GkTemeljnica.htm#GkKartice";
		public const string noKnjiga = "Za godinu ";
		public const string koNemaRB = " nema knjiženja na kontima.";
		public const string noKartica = "Kartice su pripremljene; za ispis treba oko ";
		public const string minimalPaperConsumption = " stranica.";
		public const string noneData = "Nema knjiženja za zadani raspon konta.";
		public const string report = "Glavna knjiga";
		public const string reportExtention = ".pdf";
		public const string reportFileName = "Dnevnik ";
		public const string reportFileNameKartice = "Kartice ";
		public const string kartice = "Kartice glavne knjige za ";
		public const string titleKarticaGK = "KARTICE GLAVNE KNJIGE";
		public const string schoolYearEconomy = "Poslovna godina ";
		public const string upUKUPNO = "UKUPNO";
		public const string kursLit = "DNEVNIK GLAVNE KNJIGE";
		public const string schoolYear = "za ";
		public const string year = ". godinu";
	}
}
