using System;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Picks an incoming invoice from the caller's view; returns its row index, -1 when none.
	/// </summary>
	public class UraTrazi : DokTrazi
	{
		[STAThread]
		public static int Run(DataView Ura, string Naziv)
		{
			UraTrazi f = new UraTrazi();
			f.Text = "Ulazni računi " + Naziv;
			f.dv = Ura;
			f.ShowDialog();
			return f.Slog;
		}

		protected override void DokumentSet()
		{
			repColumns = new string[] { "BROJ", "DOBID", "EXBROJ", "DATUM", "OPIS", "IZNOS", "K1TOK", "DAT_DOSP" };
		}
	}
}
