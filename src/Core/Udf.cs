using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Altetro
{
	/// <summary>
	/// Opće pomoćne funkcije programa.
	/// </summary>
	public static class Udf
	{
		public static string NumFormat = "#,##0.00";
		public static string NumDispFormat = "###,###,##0.00";
		public static string IntFormat = "0";

		/// <summary>
		/// Slika ugrađena u program pod tim imenom; null ako je nema.
		/// </summary>
		public static Image GetImageFromResx(string name)
		{
			Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
			if (s == null) return null;
			return Image.FromStream(s);
		}

		public static string GetFileName(string path)
		{
			return path.Substring(path.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
		}

		public static string DirFromPath(string path)
		{
			int i = path.LastIndexOfAny(new char[] { '/', '\\' });
			return i < 0 ? "" : path.Substring(0, i);
		}

		/// <summary>
		/// Direktorij arhive (User.Earhiva, inače uz bazu) za vrstu dokumenta, po želji po godini;
		/// kreira ga i vraća sa separatorom na kraju.
		/// </summary>
		public static string GetArhivaDir(string vrsta)
		{
			return GetArhivaDir(vrsta, "");
		}

		public static string GetArhivaDir(string vrsta, string godina)
		{
			string baza = User.Earhiva;
			if (baza == "")
			{
				string db = User.DataBase.Replace('\\', Path.DirectorySeparatorChar);
				baza = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(db)), Path.GetFileNameWithoutExtension(db) + "Arhiva");
			}
			string dir = Path.Combine(baza.Replace('\\', Path.DirectorySeparatorChar), vrsta.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar), godina);
			Directory.CreateDirectory(dir);
			return dir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// Broj s decimalnom točkom (za XML).
		/// </summary>
		public static string NumPointSep(double d)
		{
			return d.ToString("0.00", CultureInfo.InvariantCulture);
		}

		public static string MaxLength(string s, int len)
		{
			return s.Length > len ? s.Substring(0, len) : s;
		}

		public static string SetLength(string s, int len)
		{
			return MaxLength(s, len).PadRight(len);
		}

		public static string LeadSpace(string s, int len)
		{
			return s.PadLeft(len);
		}

		/// <summary>
		/// Broj bez vodećih razmaka i nula.
		/// </summary>
		public static string LSN(string s)
		{
			return s.Trim().TrimStart('0');
		}

		public static string BetwenString(string s, string od, string doo)
		{
			int i = s.IndexOf(od);
			if (i < 0) return "";
			i += od.Length;
			int j = s.IndexOf(doo, i);
			if (j < 0) return "";
			return s.Substring(i, j - i);
		}

		/// <summary>
		/// Zadnji dan mjeseca datuma "dd/MM/yyyy" (ili "dd.MM.yyyy"), u istom obliku.
		/// </summary>
		public static string KrajMjeseca(string datum)
		{
			string f = "dd" + datum[2] + "MM" + datum[2] + "yyyy";
			DateTime d = DateTime.ParseExact(datum, f, CultureInfo.InvariantCulture);
			return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)).ToString(f, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Broj s dodanom kontrolnom znamenkom po modelu 11 (MOD 11 INI).
		/// </summary>
		public static string Model11(string broj)
		{
			int suma = 0, tez = 2;
			for (int i = broj.Length - 1; i >= 0; i--)
				if (char.IsDigit(broj[i])) suma += (broj[i] - '0') * tez++;
			int k = 11 - suma % 11;
			if (k > 9) k = 0;
			return broj + k.ToString();
		}

		/// <summary>
		/// IBAN (HR) iz broja računa: HR, kontrolni broj po modulu 97 i 17 znamenki.
		/// </summary>
		public static string IbanFromZiro(string ziro)
		{
			string bban = "";
			foreach (char c in ziro) if (char.IsDigit(c)) bban += c;
			bban = bban.PadLeft(17, '0');
			int ost = 0;
			foreach (char c in bban + "172700") ost = (ost * 10 + (c - '0')) % 97;
			return "HR" + (98 - ost).ToString("00") + bban;
		}

		/// <summary>
		/// Telefon samo sa znamenkama.
		/// </summary>
		public static string TelFotmat(string tel, int vrsta)
		{
			string s = "";
			foreach (char c in tel) if (char.IsDigit(c)) s += c;
			return s;
		}
	}
}
