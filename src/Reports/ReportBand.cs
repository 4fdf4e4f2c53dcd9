using System.Collections.Generic;
using System.Drawing;

namespace Altetro
{
	/// <summary>
	/// Traka izvještaja: labele i okviri s koordinatama unutar trake.
	/// </summary>
	public class ReportBand
	{
		public List<ReportLabel> Labels = new List<ReportLabel>();
		public List<Rectangle> Okviri = new List<Rectangle>();
		public int Height;
		public Font Font;
		public bool DrawBotton;
		public bool LabelMultiLine;

		/// <summary>
		/// Okvir na traci; h = 0 daje vodoravnu crtu.
		/// </summary>
		public void DrawFrame(int x, int y, int w, int h)
		{
			Okviri.Add(new Rectangle(x, y, w, h));
		}

		/// <summary>
		/// w = {x, y, visina, širine...}: labele u redu, kad širine ponestane prelaze u novi red.
		/// Vraća y ispod zadnjeg reda.
		/// </summary>
		public int LabelsRow(string[] t, int[] w, Font font = null, object o = null)
		{
			int x = w[0], y = w[1], k = 3;
			foreach (string s in t)
			{
				if (k == w.Length)
				{
					k = 3;
					x = w[0];
					y += w[2];
				}
				Dodaj(s, x, y, w[k], w[2], font);
				x += w[k];
				k++;
			}
			return Dno(y + w[2]);
		}

		/// <summary>
		/// w = {x, y, širina, visina}: labele jedna ispod druge; w = {x, y, širina, visina, razmak,
		/// pomak, širina2}: parovi naziv - vrijednost, vrijednost pomak desno od naziva.
		/// Vraća y ispod zadnjeg reda.
		/// </summary>
		public int LabelsBlok(string[] t, int[] w, Font font = null, object o = null)
		{
			int y = w[1];
			if (w.Length < 7)
			{
				foreach (string s in t)
				{
					Dodaj(s, w[0], y, w[2], w[3], font);
					y += w[3];
				}
				return Dno(y);
			}
			for (int i = 0; i < t.Length; i += 2)
			{
				Dodaj(t[i], w[0], y, w[2], w[3], font);
				if (i + 1 < t.Length) Dodaj(t[i + 1], w[0] + w[2] + w[5], y, w[6], w[3], font);
				y += w[3] + w[4];
			}
			return Dno(y);
		}

		/// <summary>
		/// Crta za potpis s nazivom: ispod = true crta pa naziv ispod nje, inače naziv pa crta na dnu
		/// prostora visine h.
		/// </summary>
		public void PotpisLine(string naziv, int x, int y, int w, int h, Font font, bool ispod)
		{
			if (ispod)
			{
				DrawFrame(x, y, w, 0);
				Dodaj(naziv, x, y + 2, w, h, font).Alignment = ContentAlignment.TopCenter;
			}
			else
			{
				Dodaj(naziv, x, y, w, h, font).Alignment = ContentAlignment.TopCenter;
				DrawFrame(x, y + h, w, 0);
			}
			Dno(y + h + 2);
		}

		ReportLabel Dodaj(string s, int x, int y, int w, int h, Font font)
		{
			ReportLabel l = new ReportLabel(s, 0);
			l.Left = x;
			l.Top = y;
			l.Width = w;
			l.Height = h;
			l.Font = font;
			Labels.Add(l);
			return l;
		}

		int Dno(int y)
		{
			if (Height < y) Height = y;
			return y;
		}
	}
}
