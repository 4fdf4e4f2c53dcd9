using System.Drawing;

namespace Altetro
{
	/// <summary>
	/// Naslovna stranica dokumenta.
	/// </summary>
	public class NaslovRep
	{
		public static ReportBand Naslovnica(string naslov, string podnaslov, bool landscape)
		{
			// The title sits lower on the taller portrait page. The band height leaves room for
			// the subtitle at y + 50.
			int y = landscape ? 220 : 380;
			ReportBand b = new ReportBand();
			b.Height = y + 120;
			ReportLabel l = new ReportLabel(User.Naziv, (int)ContentAlignment.TopCenter);
			l.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			b.Labels.Add(l);
			l = new ReportLabel(naslov, (int)ContentAlignment.TopCenter);
			l.Top = y;
			l.Height = 40;
			l.Font = new Font("Microsoft Sans Serif", 20, FontStyle.Bold);
			b.Labels.Add(l);
			l = new ReportLabel(podnaslov, (int)ContentAlignment.TopCenter);
			l.Top = y + 50;
			l.Font = new Font("Microsoft Sans Serif", 14);
			b.Labels.Add(l);
			return b;
		}
	}
}
