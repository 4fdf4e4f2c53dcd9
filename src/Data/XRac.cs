using System;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Podaci racuna za ispis i dostavu (vezu se na kontrole s Binding).
	/// </summary>
	public class XRac
	{
		public string Broj { get; set; }
		public string Mod { get; set; }
		public string Pob { get; set; }
		public string Koment { get; set; }
		public string Naziv { get; set; }
		public string Ulica { get; set; }
		public string Posta { get; set; }
		public string Grad { get; set; }
		public string Oib { get; set; }
		public string AdresaDostave { get; set; }
		public string Osnovica { get; set; }
		public string PdfPath { get; set; }
		public int TipDostave { get; set; }
		public DateTime Datum { get; set; }

		public XRac()
		{
			Broj = Mod = Pob = Koment = Naziv = Ulica = Posta = Grad = Oib = AdresaDostave = Osnovica = PdfPath = "";
		}

		/// <summary>
		/// Prazna polja dopunjuje iz retka racuna; datum je uvijek datum racuna.
		/// </summary>
		public void ConpleteField(ref XRac rac, DataRowView drv)
		{
			rac.Datum = Convert.ToDateTime(drv["DATUM"]);
			rac.Broj = Dopuni(rac.Broj, drv, "BROJ");
			rac.Naziv = Dopuni(rac.Naziv, drv, "NAZIV");
			rac.Ulica = Dopuni(rac.Ulica, drv, "ULICA");
			rac.Posta = Dopuni(rac.Posta, drv, "POSTA");
			rac.Grad = Dopuni(rac.Grad, drv, "GRAD");
			rac.Oib = Dopuni(rac.Oib, drv, "OIB");
		}

		private static string Dopuni(string s, DataRowView drv, string kolona)
		{
			return s != "" ? s : drv[kolona].ToString().Trim();
		}
	}
}
