using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Net;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	public static class SetYear
	{
		/// <summary>
		/// Radna godina je tekuća godina.
		/// </summary>
		public static void NowYear()
		{
			User.Godina = DateTime.Now.Year;
		}
	}

	public static class StartProg
	{
		// Mono ends the program (and disposes the main window) on an error left unhandled in a
		// form, e.g. a dialog whose Load throws: the user is told and the window stays.
		static StartProg()
		{
			System.Windows.Forms.Application.ThreadException += (s, e) => Javi.Poruka(2, e.Exception.Message);
		}

		/// <summary>
		/// Početne vrijednosti korisnika (jedan korisnik, administrator). Veza na bazu se otvara
		/// tek kad zatreba: bazu stvara TFdb.OnDiskTable u AdjustMenu, poslije ovoga.
		/// </summary>
		public static void Run()
		{
			User.Op = Udf.MaxLength(Environment.UserName, 10);
			User.Obrada = Environment.UserName;
			User.Nivo = 0;
			User.Valid = !User.ReadOnly;
			User.Datum = DateTime.Today;
			User.WebHelp = ConfigurationManager.AppSettings["WebHelp"] ?? "";
			User.TabKupDob = "IFA";
		}
	}

	/// <summary>
	/// Podsjetnici (tablica ALARM) koji su na redu.
	/// </summary>
	public static class AlarmOn
	{
		public static void Run()
		{
			string s = Dospjeli();
			if (s != "") Javi.Poruka(1, "#Podsjetnik#" + s);
		}

		/// <summary>
		/// Aktivni podsjetnici s datumom do danas, svaki u svom redu.
		/// </summary>
		public static string Dospjeli()
		{
			DataTable t = new DataTable();
			Data.FillTable(t, "SELECT DATUM, OPIS FROM ALARM WHERE AKTIVNO = 1 AND DATUM <= CURRENT_DATE ORDER BY DATUM");
			string s = "";
			foreach (DataRow r in t.Rows)
				s += Convert.ToDateTime(r["DATUM"]).ToString("dd.MM.yyyy") + "  " + r["OPIS"] + "\n";
			return s;
		}
	}

	/// <summary>
	/// Poslužitelj za nove verzije: adresa je postavka WebUrl (App.config), prazna znači bez
	/// provjere; bez odgovora nema nove verzije.
	/// </summary>
	public static class Web
	{
		static string Url
		{
			get { return ConfigurationManager.AppSettings["WebUrl"] ?? ""; }
		}

		static string Pitaj(string upit)
		{
			if (Url == "") return "";
			try
			{
				return new WebClient().DownloadString(Url + upit).Trim();
			}
			catch (WebException)
			{
				return "";
			}
		}

		public static void CheckWeb()
		{
			string verzija = Pitaj("?verzija");
			User.versionDownload = verzija != "" && verzija != typeof(Web).Assembly.GetName().Version.ToString();
		}

		public static void NoteVersion()
		{
			Javi.Poruka(1, "#Nova verzija#Nova verzija programa je na " + Url);
		}

		/// <summary>
		/// Šalje kontrolni zbroj obrasca poslužitelju i pokazuje njegov odgovor.
		/// </summary>
		public static void CheckProrac(string obrazac, string iznos)
		{
			string odgovor = Pitaj("?obrazac=" + Uri.EscapeDataString(obrazac) + "&iznos=" + Uri.EscapeDataString(iznos));
			if (odgovor != "") Javi.Poruka(odgovor);
		}
	}

	/// <summary>
	/// Zapamćeni podaci o općinama; brišu se kod promjene firme.
	/// </summary>
	public static class MOpcina
	{
		static Dictionary<string, string> opcine = new Dictionary<string, string>();

		public static void Clear()
		{
			opcine.Clear();
		}
	}

	public static class MPosta
	{
		/// <summary>
		/// Mjesto za poštanski broj, iz upisanih kupaca.
		/// </summary>
		public static string GetNaziv(string posta)
		{
			FbCommand cmd = new FbCommand("SELECT FIRST 1 GRAD FROM KUPCI WHERE POSTA = @posta AND GRAD <> ''", Data.Connection);
			cmd.Parameters.AddWithValue("@posta", posta);
			object o = cmd.ExecuteScalar();
			return o == null ? "" : o.ToString();
		}
	}

	public static class MJopprim
	{
		/// <summary>
		/// Adresa primatelja (radnika).
		/// </summary>
		public static string GetNaziv(string idRadnik)
		{
			FbCommand cmd = new FbCommand("SELECT STANOVANJA || ', ' || MJESTO FROM RADNICI WHERE IDRADNIK = @id", Data.Connection);
			cmd.Parameters.AddWithValue("@id", idRadnik);
			object o = cmd.ExecuteScalar();
			return o == null ? "" : o.ToString();
		}
	}
}

namespace Udm
{
	public static class Adjust
	{
		/// <summary>
		/// Prava po tablicama: u radu s jednim korisnikom nema ograničenja, User.ReadOnly ostaje.
		/// </summary>
		public static void TableRights()
		{
		}
	}
}
