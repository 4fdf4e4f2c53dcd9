using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Altetro
{
	/// <summary>
	/// Entry of a received e-invoice: the UBL 2.1 XML file the supplier sent is read into the
	/// fields of the incoming invoice entry (number, dates, supplier by OIB, base, tax, total),
	/// the user checks them and saves through Upis as in UraUpis. No e-invoice service is
	/// contacted: the file comes from disk.
	/// </summary>
	public class UraEracun : UraUpis
	{
		public UraEracun()
		{
			Text = Naz.Tisk() + User.Naziv + " - eRačun";
			Load += new EventHandler(UraEracun_Load);
		}

		[STAThread]
		public static new DialogResult Run()
		{
			UraEracun f = new UraEracun();
			return f.ShowDialog();
		}

		void UraEracun_Load(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "eRačun (*.xml)|*.xml";
			dlg.InitialDirectory = Udf.GetArhivaDir("eRacun");
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				Close();
				return;
			}
			Ucitaj(dlg.FileName);
		}

		static XElement Prvi(XElement x, string ime)
		{
			if (x == null) return null;
			return x.Elements().FirstOrDefault(el => el.Name.LocalName == ime);
		}

		static string Tekst(XElement x)
		{
			return x == null ? "" : x.Value.Trim();
		}

		static double Vrijednost(XElement x)
		{
			double d = 0;
			if (x != null) double.TryParse(x.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
			return d;
		}

		/// <summary>
		/// Fills the form from the invoice in file datoteka.
		/// </summary>
		public void Ucitaj(string datoteka)
		{
			XElement rac = XDocument.Load(datoteka).Root;
			XElement party = Prvi(Prvi(rac, "AccountingSupplierParty"), "Party");
			string oib = Tekst(Prvi(Prvi(party, "PartyTaxScheme"), "CompanyID"));
			if (oib.StartsWith("HR")) oib = oib.Substring(2);
			string naziv = Tekst(Prvi(Prvi(party, "PartyLegalEntity"), "RegistrationName"));
			if (naziv == "") naziv = Tekst(Prvi(Prvi(party, "PartyName"), "Name"));

			ExBroj.Text = Tekst(Prvi(rac, "ID"));
			Datum.Value = DateTime.ParseExact(Tekst(Prvi(rac, "IssueDate")), "yyyy-MM-dd", CultureInfo.InvariantCulture);
			string dospijece = Tekst(Prvi(rac, "DueDate"));
			Valuta.Text = dospijece == "" ? Datum.Text
				: DateTime.ParseExact(dospijece, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd.MM.yyyy");
			Opis.Text = Udf.MaxLength(naziv + " " + ExBroj.Text, 100);

			// The supplier is the one whose PARTNER holds the seller's OIB.
			Dobav.RowFilter = "PARTNER='" + oib.Replace("'", "''") + "'";
			if (Dobav.Count > 0) DobId.Text = Dobav[0]["DOBID"].ToString().Trim();
			else Javi.Poruka("Dobavljač " + naziv + " (OIB " + oib + ") nije upisan.");

			XElement porez = Prvi(rac, "TaxTotal");
			double stopa = Vrijednost(Prvi(Prvi(Prvi(porez, "TaxSubtotal"), "TaxCategory"), "Percent"));
			cBox.SelectedIndex = stopa == 5 ? 1 : stopa == 13 ? 2 : stopa == 25 ? 3 : 0;
			XElement ukupno = Prvi(rac, "LegalMonetaryTotal");
			double osnova = Vrijednost(Prvi(ukupno, "TaxExclusiveAmount"));
			if (stopaPdv == 1) OSNOVA5.Value = osnova;
			else if (stopaPdv == 2) OSNOVA13.Value = osnova;
			else OSNOVA.Value = osnova;
			PdPorez.Value = Vrijednost(Prvi(porez, "TaxAmount"));
			Iznos.Value = Vrijednost(Prvi(ukupno, "PayableAmount"));
		}
	}
}
