using System.Drawing;
using System.Drawing.Printing;

namespace Altetro
{
	/// <summary>
	/// Izvještaj po grupama (partnerima): kad je Svi, redovi se grupiraju po prvom stupcu sortiranja
	/// dataView-a, svaka grupa dobiva GroupHeader i svoje zbrojeve.
	/// </summary>
	public class ComboReport : StandardReport
	{
		public bool Svi = true;
		protected ReportBand GroupHeader;
		ReportBand grupaSuma;
		string grupa;
		int grupaOd;

		public ComboReport()
		{
			GroupHeader = new ReportBand();
			GroupHeader.Height = 22;
			GroupHeader.Font = font10b;
			ReportLabel l = new ReportLabel("PARTNER", 0);
			l.Top = 4;
			l.Width = 150;
			GroupHeader.Labels.Add(l);
			l = new ReportLabel("", 0);
			l.Top = 4;
			l.Left = 150;
			GroupHeader.Labels.Add(l);
			// Subscribed after the base handlers, so Grupe runs once Pocetak has reset rowsCount.
			// Columns must already be set, because Sume reads them.
			printDoc.BeginPrint += new PrintEventHandler(Grupe);
		}

		void Grupe(object sender, PrintEventArgs e)
		{
			grupa = null;
			if (Svi && GroupHeader.Height > 0 && dataView.Sort != "")
			{
				// The first sort key without its direction or brackets: "[Partner] ASC, Datum"
				// gives Partner.
				grupa = dataView.Sort.Split(',')[0].Trim().Split(' ')[0].Trim('[', ']');
				GroupHeader.Labels[1].Text = grupa;
				GroupHeader.Labels[1].IsData = 1;
			}
			// A fresh band on every print, because Sume adds labels. Its height is 0 when nothing
			// is summed.
			grupaSuma = new ReportBand();
			grupaSuma.Font = font10b;
			grupaSuma.Height = Sume(grupaSuma, "Ukupno:") > 0 ? DetailBand.Height + 4 : 0;
		}

		bool NovaGrupa()
		{
			return grupa != null && (rowPos == 0 || dataView[rowPos][grupa].ToString() != dataView[rowPos - 1][grupa].ToString());
		}

		protected override int RowHeight()
		{
			int h = DetailBand.Height;
			// A new group needs its header, plus room for the previous group's sum above it.
			if (NovaGrupa()) h += GroupHeader.Height + grupaSuma.Height;
			// The last row also carries its own group's sum.
			if (grupa != null && rowPos == rowsCount) h += grupaSuma.Height;
			return h;
		}

		protected override void DrawRow(PrintPageEventArgs ev)
		{
			if (NovaGrupa())
			{
				if (rowPos > 0)
				{
					// Steps back one row so the sum covers grupaOd through the last row of the
					// previous group.
					rowPos--;
					sumOd = grupaOd;
					DrawBand(grupaSuma, ev);
					rowPos++;
				}
				DrawBand(GroupHeader, ev);
				grupaOd = rowPos;
			}
			DrawBand(DetailBand, ev);
			if (grupa != null && rowPos == rowsCount)
			{
				sumOd = grupaOd;
				DrawBand(grupaSuma, ev);
			}
			// Page footer and summary sums start from row 0 again.
			sumOd = 0;
		}
	}
}
