/*
 * Prints the write-off card from an open DiKartica. Its rows come from the form's Otpis view and
 * its columns from Columns, and the title uses the first row of the Imovina view, which must not
 * be empty.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Altetro
{
	public partial class DiKarticaRep : StandardReport
	{
		DiKartica parentFrm;

		public DiKarticaRep(DiKartica frm)
		{
			parentFrm = frm;
			string pdfFileName = msgKartica;
			this.PdfFilePath = Udf.GetArhivaDir(msgArhivaImovina) + pdfFileName;
			this.dataView = parentFrm.Otpis;
			this.PrintMargins = new Margins(130, 130, 60, 40);
			this.PageHeader.Height = 105;
		this.Naslov.Text ="IMOVINA: " + parentFrm.Imovina[0][msgNaziv].ToString();
		this.Naslov.Top = 60;
			this.PageHeader.Labels.Remove(pNaslov);
			this.PageHeader.Labels.Remove(Strana);

			this.DetailBand.Font = font12; this.DetailBand.Height = 22;
			this.Columns = parentFrm.Columns;
		}
    }
}
