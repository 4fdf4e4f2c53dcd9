using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Glavna knjiga. Zadani upit zavrsava otvorenim literalom: GkPrenos mu dodaje P i godinu
	/// (temeljnice prijenosa PT za tu godinu).
	/// </summary>
	public class TGk : TTable
	{
		public TGk() : base("GK", "SELECT * FROM GK WHERE SZK='00' AND LEFT(SIFRA,1)||EXTRACT(YEAR FROM DATUM)='")
		{
		}
	}

	/// <summary>Kontni plan.</summary>
	public class TKonto : TTable
	{
		public TKonto() : base("KONTO", "SELECT * FROM KONTO ORDER BY SIFRA")
		{
		}
	}

	/// <summary>Klasifikacije konta.</summary>
	public class TKlasifi : TTable
	{
		public TKlasifi() : base("KLASIFI", "SELECT * FROM KLASIFI ORDER BY OZNAKA")
		{
		}
	}

	/// <summary>Kupci (i dobavljaci, KUPDOB).</summary>
	public class TKupci : TTable
	{
		public TKupci() : base("KUPCI", "SELECT * FROM KUPCI ORDER BY NAZIV")
		{
		}
	}

	/// <summary>Dobavljaci.</summary>
	public class TDobav : TTable
	{
		public TDobav() : base("DOBAV", "SELECT * FROM DOBAV ORDER BY NAZPARTNERA")
		{
		}
	}

	/// <summary>
	/// Izlazni racuni. Zadani upit cita otvorene racune (alias Tifa), forme mu dodaju uvjete i redoslijed;
	/// broj, datum, opis i iznos su i pod imenima stupaca koje pokazuje IfaTrazi.
	/// </summary>
	public class TIfa : TTable
	{
		public TIfa() : base("IFA", "SELECT Tifa.*, BROJ AS DVBROJ, DATUM AS DVDATED, OPIS AS DVTXT, IZNOS AS DVNETOUB FROM IFA Tifa WHERE COALESCE(Tifa.ZATVOREN,0)=0")
		{
			string[] vrste = { "Ulazna faktura", "Radni nalog", "Gotovinski račun", "Račun" };
			Table.Columns["TIPRACUNA"].ExtendedProperties.Add("Formati", vrste);
			Table.Columns["VRSTA"].ExtendedProperties.Add("Vrij", vrste);
			Table.Columns["RACUN"].ExtendedProperties.Add("Formati", new string[] { "R1", "R2", "Bez PDV-a" });
			Table.Columns["KOMENT"].ExtendedProperties.Add("Vrij", new string[] { "", "Hrana-potrošna", "Oprema-Investicija", "Energenti-električna", "Energenti-plin", "Usluge", "PDV obračun PS" });
			// Retci popisa (IfaList, procedura IRAZDJELA1): vrsta, datum, iznos, porez i osnovica racuna
			Table.Columns.Add("DVVRDOK"); Table.Columns.Add("DVDATED", typeof(DateTime));
			Table.Columns.Add("DVBL", typeof(double)); Table.Columns.Add("DVPOR", typeof(double));
			Table.Columns.Add("_IDVRD", typeof(string), "DVVRDOK").ExtendedProperties.Add("lista", new string[] { "Svi računi", "Ulazna faktura", "Radni nalog", "Gotovinski račun", "Račun" });
			Table.Columns.Add("DVdat", typeof(DateTime), "DVDATED");
			Table.Columns.Add("KIBVP", typeof(double), "DVBL"); Table.Columns.Add("KIPOR", typeof(double), "DVPOR");
			Table.Columns.Add("KIOSN", typeof(double), "KIBVP-KIPOR");
			Table.Columns["PLACENO"].DefaultValue = 0.0;
			Table.Columns["ZATVOREN"].DefaultValue = (short)0;
			// Placeno = true (gotovinski racun, stalni dobavljac): placen je cijeli iznos, racun je zatvoren.
			Table.ColumnChanging += (s, e) =>
			{
				if (e.Column.ColumnName != "PLACENO" || !true.Equals(e.ProposedValue)) return;
				e.ProposedValue = e.Row["IZNOS"];
				e.Row["ZATVOREN"] = 1;
			};
		}
	}

	/// <summary>
	/// Ulazni racuni. Zadani upit cita otvorene racune (alias Tura).
	/// </summary>
	public class TUra : TTable
	{
		public TUra() : base("URA", "SELECT * FROM URA Tura WHERE COALESCE(Tura.ZATVOREN,0)=0")
		{
			Table.Columns.Add("Cls").ExtendedProperties.Add("QueryArray", new string[] { "Ulazni spisi", "Izlazni spisi" });
			Table.Columns["PLACENO"].DefaultValue = 0.0;
			Table.Columns["ZATVOREN"].DefaultValue = (short)0;
		}
	}

	/// <summary>Otpisi (amortizacija) dugotrajne imovine.</summary>
	public class TOtpis : TTable
	{
		public TOtpis() : base("OTPIS", "SELECT * FROM OTPIS")
		{
		}
	}

	/// <summary>Dugotrajna imovina.</summary>
	public class TImovina : TTable
	{
		public TImovina() : base("IMOVINA", "SELECT * FROM IMOVINA ORDER BY SIFRAOS")
		{
		}
	}

	/// <summary>Isplate (stavke isplata po radnicima).</summary>
	public class TIsplate : TTable
	{
		public TIsplate() : base("ISPLATA", "SELECT * FROM ISPLATA")
		{
		}

		public FbCommand SelectCmnd
		{
			get { return Da.SelectCommand; }
		}
	}

	/// <summary>Radnici.</summary>
	public class TRadnik : TTable
	{
		public TRadnik() : base("RADNICI", "SELECT * FROM RADNICI ORDER BY PREZIME, IME")
		{
		}
	}

	/// <summary>Parametri obracuna place po mjesecima.</summary>
	public class TPladef : TTable
	{
		public TPladef() : base("PLADEF", "SELECT * FROM PLADEF ORDER BY MJESEC")
		{
		}
	}

	/// <summary>Virmani (nalozi za placanje).</summary>
	public class TVir : TTable
	{
		public TVir() : base("VIRMAN", "SELECT * FROM VIRMAN")
		{
		}
	}

	/// <summary>Bilanca; stupac select oznacava odabrane retke.</summary>
	public class TBilanca : TTable
	{
		public TBilanca() : base("BILANCA", "SELECT * FROM BILANCA")
		{
			Table.Columns.Add("select", typeof(int));
		}
	}

	/// <summary>
	/// Stavke racuna koji se upisuje (samo u memoriji). Naziv upisan u tablici postaje i Opis
	/// stavke, koji se ispisuje na racunu (F2 ili IfaFakAuto ga zatim mogu zamijeniti duzim).
	/// </summary>
	public class VRacline
	{
		public DataTable Table = new DataTable("RACLINE");

		public VRacline()
		{
			Table.Columns.Add("RbStavke", typeof(int));
			foreach (string s in new string[] { "Proizvod", "Naziv", "Opis", "Tekst", "DugujeVise", "Ssifra", "Naz", "Kol", "Uk", "Rn", "JM", "Pop", "Tar" })
				Table.Columns.Add(s);
			foreach (string s in new string[] { "Kolicina", "Cijena", "Popust", "Iznos" })
				Table.Columns.Add(s, typeof(double)).DefaultValue = 0.0;
			Table.Columns.Add("Porez").DefaultValue = "PDV";
			Table.ColumnChanged += (s, e) => { if (e.Column.ColumnName == "Naziv") e.Row["Opis"] = e.ProposedValue; };
		}
	}

	/// <summary>
	/// Racun za pregled (IfaEkran) iz pogleda IFAEKRAN: redak racuna id s kupcem i porezima po stopama.
	/// </summary>
	public class VIfaEkran
	{
		public DataTable Table = new DataTable("IFAEKRAN");

		public VIfaEkran(object id)
		{
			FbDataAdapter da = new FbDataAdapter("SELECT * FROM IFAEKRAN WHERE IFAID = @id", Data.Connection);
			da.SelectCommand.Parameters.AddWithValue("@id", id);
			da.Fill(Table);
		}
	}

	/// <summary>
	/// Porezne stope (tablica POREZ) s osnovicom i iznosom poreza racuna koji se obracunava.
	/// </summary>
	public class VPorez
	{
		public DataTable Table = new DataTable("POREZ");
		public static Dictionary<string, string> NazivPoreza = new Dictionary<string, string>();

		public VPorez()
		{
			new FbDataAdapter("SELECT POREZOZNAKA, OPIS, NAZIVPOREZA, POREZSTOPA, "
				+ "CAST(0 AS DOUBLE PRECISION) AS POREZOSN, CAST(0 AS DOUBLE PRECISION) AS POREZIZNOS, "
				+ "CAST(0 AS DOUBLE PRECISION) AS VPOREZ, "
				+ "CAST(0 AS DOUBLE PRECISION) AS POREZ FROM POREZ ORDER BY POREZOZNAKA", Data.Connection).Fill(Table);
			// Osnovica pregleda racuna (IfaEkran): iz poreza VPOREZ po stopi POREZ
			Table.Columns.Add("OSNOVICA", typeof(double), "IIF(POREZ > 0, VPOREZ * 100 / POREZ, 0)");
			foreach (DataRow r in Table.Rows)
				NazivPoreza[r["POREZOZNAKA"].ToString()] = r["NAZIVPOREZA"].ToString();
		}
	}
}
