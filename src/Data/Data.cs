using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Pristup bazi (Firebird, datoteka User.DataBase) i pomocne funkcije nad tablicama.
	/// </summary>
	public static class Data
	{
		private static FbConnection connection;

		/// <summary>
		/// Veza na bazu; otvara se kod prvog koristenja.
		/// </summary>
		public static FbConnection Connection
		{
			get
			{
				if (connection == null)
					connection = new FbConnection(ConnectionString);
				if (connection.State != ConnectionState.Open)
					connection.Open();
				return connection;
			}
		}

		/// <summary>
		/// Server, port, korisnik i lozinka iz App.config (appSettings), baza User.DataBase.
		/// </summary>
		public static string ConnectionString
		{
			get
			{
				FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
				cs.DataSource = Postavka("FbServer", "localhost");
				cs.Port = Convert.ToInt32(Postavka("FbPort", "3050"));
				cs.UserID = Postavka("FbUser", "SYSDBA");
				cs.Password = Postavka("FbPassword", "masterkey");
				cs.Database = Path.GetFullPath(User.DataBase);
				cs.Charset = "UTF8";
				return cs.ToString();
			}
		}

		private static string Postavka(string kljuc, string inace)
		{
			string s = ConfigurationManager.AppSettings[kljuc];
			return string.IsNullOrEmpty(s) ? inace : s;
		}

		/// <summary>
		/// Direktorij baze (tu su i ulazne datoteke, npr. dan.xml).
		/// </summary>
		public static string Dir
		{
			get { return Path.GetDirectoryName(Path.GetFullPath(User.DataBase)); }
		}

		public static int ExecuteCommand(string sql)
		{
			return new FbCommand(sql, Connection).ExecuteNonQuery();
		}

		/// <summary>
		/// Broj redaka koje upit vraca.
		/// </summary>
		public static int ExecuteReader(string sql)
		{
			int n = 0;
			using (FbDataReader r = new FbCommand(sql, Connection).ExecuteReader())
				while (r.Read()) n++;
			return n;
		}

		public static string ReadStringValue(string sql)
		{
			return Convert.ToString(new FbCommand(sql, Connection).ExecuteScalar());
		}

		public static void FillTable(DataTable table, string sql)
		{
			new FbDataAdapter(sql, Connection).Fill(table);
		}

		/// <summary>
		/// Dodaje stupce koji nedostaju: "db1.PDV.Kup" daje Kup, "izraz AS ime" daje ime; prazna imena preskace.
		/// </summary>
		public static void AddTableColumns(DataTable table, string[] kolone)
		{
			foreach (string k in kolone)
			{
				Match m = Regex.Match(k, @"[\s)]AS\s+(\S+)\s*$", RegexOptions.IgnoreCase);
				string ime = m.Success ? m.Groups[1].Value : k.Trim();
				ime = ime.Substring(ime.LastIndexOf('.') + 1);
				if (ime == "" || table.Columns.Contains(ime)) continue;
				table.Columns.Add(ime);
			}
		}

		/// <summary>
		/// Sljedeci broj dokumenta. uvjet je: cijeli SELECT (vraca zadnji broj), uvjet nad tablicom
		/// (najveci BROJ u tablici uz taj uvjet), stupac tablice (najveci broj u njemu), ili oznaka
		/// brojaca u GKPARS za tablicu i tekucu godinu.
		/// </summary>
		public static int Rb(string tabela, string uvjet)
		{
			FbCommand cmd;
			if (uvjet.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
				cmd = new FbCommand(uvjet, Connection);
			else if (uvjet.Contains("="))
				cmd = new FbCommand("SELECT MAX(BROJ) FROM " + tabela + " WHERE " + uvjet, Connection);
			else if (Connection.GetSchema("Columns", new string[] { null, null, tabela.ToUpper(), uvjet.ToUpper() }).Rows.Count > 0)
				cmd = new FbCommand("SELECT MAX(" + uvjet + ") FROM " + tabela, Connection);
			else
			{
				cmd = new FbCommand("UPDATE OR INSERT INTO GKPARS (GODINA, NAZIV, VRSTA, BROJ) VALUES (@godina, @naziv, @vrsta, "
					+ "COALESCE((SELECT BROJ FROM GKPARS WHERE GODINA=@godina AND NAZIV=@naziv AND VRSTA=@vrsta), 0) + 1) "
					+ "MATCHING (GODINA, NAZIV, VRSTA) RETURNING BROJ", Connection);
				cmd.Parameters.AddWithValue("@godina", User.Godina);
				cmd.Parameters.AddWithValue("@naziv", tabela);
				cmd.Parameters.AddWithValue("@vrsta", uvjet);
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			object o = cmd.ExecuteScalar();
			return (o == DBNull.Value ? 0 : Convert.ToInt32(o)) + 1;
		}

		/// <summary>
		/// Placanje racuna: PLACENO se uvecava za iznos, DATPLA je datum placanja, ZATVOREN 1 kad je
		/// placen cijeli iznos (ostatak do 0,01). Tablica se sprema s Da.Update.
		/// </summary>
		public static void ZatRac(DataRowView row, double iznos, DateTime datum)
		{
			double placeno = Convert.ToDouble(row["PLACENO"] == DBNull.Value ? 0 : row["PLACENO"]) + iznos;
			row.BeginEdit();
			row["PLACENO"] = placeno;
			row["DATPLA"] = datum;
			row["ZATVOREN"] = Convert.ToDouble(row["IZNOS"]) - placeno <= 0.01 ? 1 : 0;
			row.EndEdit();
		}

		public static void Bind(ref TextBox box, DataView view, string kolona)
		{
			box.DataBindings.Clear();
			box.DataBindings.Add("Text", view, kolona);
		}

		/// <summary>
		/// Godine poslovanja: godine iz tablice (stupac GODINA) i tekuca godina, koja je odabrana.
		/// </summary>
		public static void ListaGodina(string tabela, ref ComboBox box)
		{
			box.Items.Clear();
			FbCommand cmd = new FbCommand("SELECT GODINA FROM " + tabela + " UNION SELECT CAST(@godina AS SMALLINT) FROM RDB$DATABASE ORDER BY 1", Connection);
			cmd.Parameters.AddWithValue("@godina", User.Godina);
			using (FbDataReader r = cmd.ExecuteReader())
				while (r.Read())
					box.Items.Add(r[0].ToString());
			box.SelectedIndex = box.Items.IndexOf(User.Godina.ToString());
		}

		/// <summary>
		/// Stavke: 0 = svi, zatim nazivi iz upita sql (zadnji stupac); izvor za trazenje upisom iz izvor.
		/// </summary>
		public static void FillComboFindBox(ref ComboFindItem box, string izvor, string sql)
		{
			box.Items.Clear();
			box.Items.Add("Svi");
			using (FbDataReader r = new FbCommand(sql, Connection).ExecuteReader())
				while (r.Read())
					box.Items.Add(r[r.FieldCount - 1].ToString());
			AutoCompleteStringCollection sve = new AutoCompleteStringCollection();
			using (FbDataReader r = new FbCommand(izvor, Connection).ExecuteReader())
				while (r.Read())
					sve.Add(r[r.FieldCount - 1].ToString());
			box.AutoCompleteCustomSource = sve;
			box.AutoCompleteSource = AutoCompleteSource.CustomSource;
			box.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			box.SelectedIndex = 0;
		}

		/// <summary>
		/// Brise retke kojima je stupac prazan ili 0.
		/// </summary>
		public static void DeleteZeroRow(DataView view, string kolona)
		{
			for (int i = view.Count - 1; i >= 0; i--)
				if (view[i][kolona] == DBNull.Value || Convert.ToDouble(view[i][kolona]) == 0)
					view[i].Delete();
		}

		/// <summary>
		/// Sprema podatke pogleda u XML datoteku u arhivi (Xml\ime.xml).
		/// </summary>
		public static void SaveDataAsXml(DataView view, string ime)
		{
			DataTable t = view.ToTable();
			t.TableName = ime;
			t.WriteXml(Udf.GetArhivaDir("Xml") + ime + ".xml", XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Metapodaci elektronickog obrasca (naslov, autor, datum, uskladjenost).
		/// </summary>
		public static XElement GetMetapodaci(string naslov, string uskladjenost)
		{
			XNamespace mp = "http://e-porezna.porezna-uprava.hr/sheme/Metapodaci/v2-0";
			XNamespace dc = "http://purl.org/dc/elements/1.1/";
			return new XElement(mp + "Metapodaci",
				new XElement(mp + "Naslov", new XAttribute("dc", dc + "title"), naslov),
				new XElement(mp + "Autor", new XAttribute("dc", dc + "creator"), User.Naziv),
				new XElement(mp + "Datum", new XAttribute("dc", dc + "date"), DateTime.Now.ToString("s")),
				new XElement(mp + "Format", new XAttribute("dc", dc + "format"), "text/xml"),
				new XElement(mp + "Jezik", new XAttribute("dc", dc + "language"), "hr-HR"),
				new XElement(mp + "Identifikator", new XAttribute("dc", dc + "identifier"), Guid.NewGuid().ToString()),
				new XElement(mp + "Uskladjenost", new XAttribute("dc", dc + "conformsTo"), uskladjenost));
		}

		/// <summary>
		/// Zaglavlje obrasca: razdoblje i obveznik (User).
		/// </summary>
		public static XElement GetZaglavlje(XNamespace ns, DateTime od, DateTime doo)
		{
			return new XElement(ns + "Zaglavlje",
				new XElement(ns + "Razdoblje",
					new XElement(ns + "DatumOd", od.ToString("yyyy-MM-dd")),
					new XElement(ns + "DatumDo", doo.ToString("yyyy-MM-dd"))),
				new XElement(ns + "Obveznik",
					new XElement(ns + "OIB", User.Oib),
					new XElement(ns + "Naziv", User.Naziv),
					new XElement(ns + "Adresa",
						new XElement(ns + "Mjesto", User.Mjesto),
						new XElement(ns + "Ulica", User.Ulica))));
		}
	}
}
