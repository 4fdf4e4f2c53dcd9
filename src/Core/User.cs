using System;

namespace Altetro
{
	/// <summary>
	/// Podaci o korisniku (firmi) i stanju programa; puni ih ConfigData.SetUser, MMenu i StartProg.
	/// </summary>
	public static class User
	{
		public static string ImePrograma = "";
		public static string Ime = "";
		public static string Naziv = "";
		public static string DataBase = "";
		public static string CfgFile = "";
		public static string Earhiva = "";
		public static string LimitDate = "";
		public static string WebHelp = "";
		public static string PdfReader = "";
		public static string Djelatnost = "";
		public static string Ulica = "";
		public static string Posta = "";
		public static string Grad = "";
		public static string Mjesto = "";
		public static string Oib = "";
		public static string MatBroj = "";
		public static string Direktor = "";
		public static string Tel = "";
		public static string Fax = "";
		public static string Email = "";
		public static string MailServer = "";
		public static string Iban = "";
		public static string DefaultIban = "";
		public static string Hzzo = "";
		public static string MIO = "";
		public static string Porezna = "";
		public static string Opcina = "";
		public static string Zupanija = "";
		public static string RegSud = "";
		public static string RegMBS = "";
		public static string RegKapital = "";
		public static string Obrada = "";
		public static string TabKupDob = "";
		public static string Op = "";

		public static short PdvObracun;
		public static short PdvPeriod;
		public static short ImaSkladiste;
		public static short IspisVirmana;
		public static short Model05;

		public static bool AutoUpdate;
		public static bool ReadOnly;
		public static bool Valid;
		public static bool versionDownload;

		public static int MultiUser;
		public static int Nivo;
		/// <summary>
		/// GkBil builds new DateTime(Godina, 1, 1), so Godina must be 1..9999 before that form
		/// opens.
		/// </summary>
		public static int Godina;
		/// <summary>
		/// Datum stays DateTime.MinValue until it is set, and the forms copy it straight into their
		/// DateEdit.
		/// </summary>
		public static DateTime Datum;

		/// <summary>
		/// Elements start as null, not "". Kpl[1], Kpl[2] and Kpl[7] are read as konto prefixes and
		/// the bank konto.
		/// </summary>
		public static string[] Kpl = new string[70];
		public static string[] KplNaziv = new string[70];
		/// <summary>
		/// Unlike Kpl, all eleven entries start as "", so reads never see null.
		/// </summary>
		public static string[] Ziro = { "", "", "", "", "", "", "", "", "", "", "" };
	}
}
