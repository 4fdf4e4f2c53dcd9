/*
 * Builds the print and PDF report from the open UraDob form. It reads the form's live view, so the
 * current partner filter and sort apply. It also copies the total texts that Calc last displayed.
 * The subtitle and the Svi flag depend on whether a single partner is selected.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Altetro
{

	/// <summary>
	/// Ispis dugovnih racuna
	/// </summary>

	public class UraDobRep : ComboReport
	{

		/// <summary>
		/// Form referenca
		/// </summary>

		private UraDob mForm;

		/// <summary>
		/// Konstruktor
		/// </summary>

		public UraDobRep(UraDob Rform)
		{
			this.mForm = Rform;

			// The PDF goes into the directory that Udf.GetArhivaDir returns for "ARHIVA".
			PdfFilePath = Udf.GetArhivaDir("ARHIVA") + "PregledDogadaja.pdf";
			PrintMargins = new Margins(50, 50, 20, 40);

			// 
			// Naslov
			// 
			Naslov.Text = "Pregled doga?aja";
			pNaslov.Text = "za godinu " + this.mForm.Godina.Text + ".";
			if (this.mForm.cBox.SelectedIndex > 0)
			{
				pNaslov.Text = "za partnera " + this.mForm.cBox.SelectedItem.ToString().Trim() + " i godinu " + this.mForm.Godina.Text + ".";
				Svi = false;
			}
			else
				Svi = true;
			// dataView
			dataView = mForm.Ura;
			// columns
			Columns = new string[] {
									   "CJELINA", "JOPPD", "NAZIV",
									   "ROKPLACANJA",  "IZNOS", "PLACENO", "DATUM", "DANACEK"
								   };
			// SumaryBand 
			SumaryBand.Labels[0].Text = "Ukupno svi doga?aji";
			// The summary caption is moved 150 left and widened by 120 to fit its longer text.
			SumaryBand.Labels[0].Left -= 150;
			SumaryBand.Labels[0].Width += 120;
			SumaryBand.Labels[0].Alignment = ContentAlignment.TopCenter;
			// Totals are copied as display text from the form, not summed from data, so Calc must
			// have run first.
			SumaryBand.Labels[1].Text = mForm.SumIZNOS.Text;
			SumaryBand.Labels[1].IsData = 0;
			SumaryBand.Labels[2].Text = mForm.SumPLACENO.Text;
			SumaryBand.Labels[2].IsData = 0;
		}
	}
}
