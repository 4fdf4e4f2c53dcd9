using System.Drawing.Printing;

namespace Altetro
{
	/// <summary>
	/// Knjiga: položeni ispis s brojevima stupaca i rasterom; naslovna stranica prvaStranica ide
	/// prva kad je ttlPage.
	/// </summary>
	public class BookReport : StandardReport
	{
		protected bool ttlPage;
		protected ReportBand prvaStranica;
		bool naslovna;

		public BookReport()
		{
			Landscape = true;
			idxBand = true;
			drawRaster = true;
			ColumnHeader.Height = 55;
			printDoc.BeginPrint += new PrintEventHandler(Naslovna);
		}

		void Naslovna(object sender, PrintEventArgs e)
		{
			naslovna = ttlPage && prvaStranica != null;
		}

		protected override void printDoc_PrintPage(object Sender, PrintPageEventArgs ev)
		{
			if (naslovna)
			{
				bandY = ev.MarginBounds.Top;
				DrawBand(prvaStranica, ev);
				ev.HasMorePages = true;
				naslovna = false;
				return;
			}
			base.printDoc_PrintPage(Sender, ev);
		}
	}
}
