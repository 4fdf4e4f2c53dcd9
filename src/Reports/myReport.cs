using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Altetro
{
	/// <summary>
	/// Dijelovi računa (fakture) na trakama izvještaja.
	/// </summary>
	public class myReport
	{
		/// <summary>
		/// Podaci tvrtke lijevo gore; vraća y ispod njih.
		/// </summary>
		public static int Zaglavlje(ReportBand band)
		{
			ReportLabel l = new ReportLabel(User.Naziv, 0);
			l.Width = 400;
			l.Height = 22;
			l.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			band.Labels.Add(l);
			string[] t = { User.Ulica, User.Posta + " " + User.Grad, "OIB: " + User.Oib, "IBAN: " + User.Iban };
			// The block starts at y 24, just below the 22-high company name at the top.
			return band.LabelsBlok(t, new int[] { 0, 24, 400, 17 });
		}

		public static void KupacFakture(ReportBand band, XRac rac)
		{
			string[] t = { "Kupac:", rac.Naziv, rac.Ulica, rac.Posta + " " + rac.Grad, "OIB: " + rac.Oib };
			band.LabelsBlok(t, new int[] { 425, 125, 295, 18 });
			// The frame sits 5 outside the text on every side: 420 to 725 across, around text from
			// 425 to 720.
			band.DrawFrame(420, 120, 305, 100);
		}

		public static void RacunFaktureX(ReportBand band, XRac rac, string naslov)
		{
			ReportLabel l = new ReportLabel(naslov + " br. " + rac.Broj, 0);
			l.Top = 235;
			l.Width = 500;
			l.Height = 30;
			l.Font = new Font("Microsoft Sans Serif", 16, FontStyle.Bold);
			band.Labels.Add(l);
			string[] t = { "Mjesto i datum izdavanja: " + User.Grad + ", " + rac.Datum.ToString("dd.MM.yyyy"),
							 "Plaćanje na IBAN " + User.Iban + ", model " + rac.Mod + ", poziv na broj " + rac.Pob,
							 rac.Koment };
			// Starts at y 270, below the title, which runs from 235 to 265.
			band.LabelsBlok(t, new int[] { 0, 270, 720, 18 });
		}

		/// <summary>
		/// Osnovica, porezi po stopama i ukupan iznos, desno, umjesto zbrojeva stupaca; vraća y
		/// ispod njih.
		/// </summary>
		public static int IznosFaktureX2(ReportBand band, XRac rac, DataView porez, int w)
		{
			// Only this method's labels may remain, because the alignment loop and the bold font
			// below count on caption and amount pairs.
			band.Labels.Clear();
			List<string> t = new List<string>();
			t.Add("Osnovica:");
			t.Add(rac.Osnovica);
			double ukupno = 0;
			foreach (DataRowView r in porez)
			{
				t.Add(r["NazivPoreza"] + ":");
				t.Add(Convert.ToDouble(r["PorezIznos"]).ToString(Udf.NumFormat));
				// The total adds base and tax for each rate: 100 at 25% gives 100 + 25 = 125.
				ukupno += Convert.ToDouble(r["PorezOsn"]) + Convert.ToDouble(r["PorezIznos"]);
			}
			t.Add("UKUPNO ZA PLATITI:");
			// With no tax rows the total is the base text itself.
			t.Add(porez.Count > 0 ? ukupno.ToString(Udf.NumFormat) : rac.Osnovica);
			int y = band.LabelsBlok(t.ToArray(), new int[] { w - 450, 10, 300, 20, 0, 0, 150 });
			// The odd indexes hold the amounts.
			for (int i = 1; i < band.Labels.Count; i += 2) band.Labels[i].Alignment = ContentAlignment.TopRight;
			// The last pair is the total.
			band.Labels[band.Labels.Count - 2].Font = band.Labels[band.Labels.Count - 1].Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			band.DrawFrame(w - 450, y - 20, 450, 0);
			return y;
		}

		public static void PotpisFakture(ReportBand band, int w, int y)
		{
			// Both lines sit 40 below y, and the second one ends at the right edge w.
			band.PotpisLine("Fakturirao", 0, y + 40, 200, 20, null, true);
			band.PotpisLine("Primio", w - 200, y + 40, 200, 20, null, true);
		}

		/// <summary>
		/// Izbacuje stupce čija je vrijednost u redu zbrojeva nula.
		/// </summary>
		public static string[] ReduceZeroCol(string[] cols, DataRowView zbroj, int maxW)
		{
			List<string> l = new List<string>();
			foreach (string c in cols)
			{
				double d;
				// A column is kept when the table lacks it or its sum does not parse as a number.
				// Parsing follows the current culture.
				if (zbroj.Row.Table.Columns.Contains(c) && double.TryParse(zbroj[c].ToString(), out d) && d == 0) continue;
				l.Add(c);
			}
			return l.ToArray();
		}
	}
}
