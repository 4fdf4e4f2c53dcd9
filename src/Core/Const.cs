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
		public const string headerKonto = "PolaznikID";                    // konto
		public const string headerNazivKonta = "MjestoRod";                // naziv konta
		public const string headerDatum = "Datum";
		public const string headerVrsta = "DAT";                           // vrsta knjizenja
		public const string headerBroj = "PBr";                            // broj knjizenja
		public const string headerOpis = "N1";                             // opis
		public const string headerDuguje = "Članak";                       // duguje
		public const string headerPotrazuje = "PRK";                       // potrazuje
		public const string headerZbrojDuguje = "SvotaUkupno";             // zbroj duguje
		public const string headerZbrojPotrazuje = "SvotaUkupnoProslo";    // zbroj potrazuje
		public const string iznosKnjizenja = "IZNOS";                      // iznos knjizenja
		public const string kontoPotrazuje = "KontoP";                     // potrazni konto knjizenja

		// Konta godine
		public const string queryKontaStart = "SELECT K.*, K.SIFRA AS PolaznikID, K.OPIS AS MjestoRod FROM KONTO K";
		public const string queryKontaExists = " WHERE EXISTS (SELECT 1 FROM GK G WHERE (G.SIFRAD=K.SIFRA OR G.SIFRAP=K.SIFRA)";
		public const string queryGodinaPart = " AND EXTRACT(YEAR FROM G.DATUM)=";
		public const string queryKontaExistsEnd = ")";
		public const string queryEnd = " ORDER BY K.SIFRA";

		// Raspon konta (filter nad konta)
		public const string filterIntervalStart = "(" + headerKonto + " >= '";
		public const string filterIntervalMid = "' AND " + headerKonto + " <= '";
		public const string filterIntervalEnd = "')";

		// Knjizenja jednog konta u godini
		public const string queryRetStart = "SELECT G.*";
		public const string queryRetPart = ", G.SIFRA AS DAT, G.GKID AS PBr, G.REFBROJ AS N1";
		public const string queryRetKontaPart = ", G.SIFRAD AS " + headerKonto + ", G.SIFRAP AS " + kontoPotrazuje;
		public const string queryRetFrom = " FROM GK G WHERE ";
		public const string queryGodinaOd = "EXTRACT(YEAR FROM G.DATUM)>=";
		public const string queryRetAnd = " AND ";
		public const string queryGodinaDo = "EXTRACT(YEAR FROM G.DATUM)<=";
		public const string queryRetRangeEnd = "";
		public const string queryKontoDuguje = " AND (G.SIFRAD='";
		public const string queryKontoPotrazuje = "' OR G.SIFRAP='";
		public const string queryKontoEnd = "')";
		public const string queryRetEnd = " ORDER BY G.DATUM, G.GKID";

		// Poruke i naslovi
		public const string title = "Stanje kartica glavne knjige ";
		public const string titleEnd = "";
		public const string webHelpKnjigaGlavna = "GkTemeljnica.htm#GkKartice";
		public const string noKnjizenjaStart = "Za godinu ";
		public const string noKnjizenjaEnd = " nema knjiženja na kontima.";
		public const string brojStranicaStart = "Kartice su pripremljene; za ispis treba oko ";
		public const string brojStranicaEnd = " stranica.";
		public const string noneData = "Nema knjiženja za zadani raspon konta.";
		public const string report = "Glavna knjiga";
		public const string reportExtention = ".pdf";
		public const string reportFileName = "Dnevnik ";
		public const string reportFileNameKartice = "Kartice ";
		public const string kartice = "Kartice glavne knjige za ";
		public const string titleKarticaGK = "KARTICE GLAVNE KNJIGE";
		public const string titlePoslovnaGodina = "Poslovna godina ";
		public const string upUKUPNO = "UKUPNO";
		public const string titleDnevnik = "DNEVNIK GLAVNE KNJIGE";
		public const string titleZaGodinu = "za ";
		public const string year = ". godinu";
	}
}
