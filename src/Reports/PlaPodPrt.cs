using System.Data;

namespace Altetro
{
	/// <summary>
	/// Ispis obrasca Bl6-a: iznosi plaće za mjesec iz obrasca PlaPod.
	/// </summary>
	public class PlaPodPrt : StandardReport
	{
		public PlaPodPrt(PlaPod f)
		{
			string[] opis = { "Bruto plaća", "Doprinos MIO I. stup", "Doprinos MIO II. stup", "Porez i prirez", "Neto plaća",
								"Doprinos za zdravstveno osiguranje", "Dopunski doprinos za zdravstvo", "Doprinos za zapošljavanje",
								"Doprinos za zapošljavanje invalida", "Prijevoz", "Refundacije", "Za isplatu" };
			// Paired with opis by index, so both lists must have the same length.
			NumEdit[] iznos = { f.SBRUTO, f.SMIO1, f.SSTUP2, f.SPOREZ, f.NETO, f.SZDRA2, f.SZDRADOP, f.SZAPO2,
								  f.SZAPOINV, f.SPRIJEVOZ, f.SREFUND, f.ISPLATA };
			DataTable t = new DataTable("PlaPod");
			t.Columns.Add("Opis");
			t.Columns.Add("Iznos");
			for (int i = 0; i < opis.Length; i++) t.Rows.Add(opis[i], iznos[i].Text);
			dataView = new DataView(t);
			Naslov.Text = "Obrazac Bl6-a - isplata plaće";
			pNaslov.Text = "Mjesec isplate: " + f.Mjesec.Text;
			// One file per month. Printing the same month again overwrites it.
			PdfFilePath = Udf.GetArhivaDir("Place") + "PlaPod_" + f.Mjesec.Text;
			// Set after dataView, because Raspored reads the data. Iznos holds text, so no sums
			// are added.
			Columns = new string[] { "Opis=1@Stavka@450@L", "Iznos=1@Iznos@150@R" };
		}
	}
}
