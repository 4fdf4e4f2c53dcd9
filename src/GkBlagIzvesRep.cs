/*
 * Builds the printed and PDF version of the cash-register or current-account report from an open
 * GkBlagIzvest form. It copies the form's title, period, grid columns and data view, then adds a
 * totals row, an opening and closing balance block, and two signature lines below it.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Altetro
{
public class GkBlagIzvesRep: StandardReport
  {
    private GkBlagIzvest forma;
    public GkBlagIzvesRep(GkBlagIzvest frm)
    {
      forma = frm;
      
      string pdfName="Izvješće blagajne-"+frm.PoDat.Text+" - "+frm.ZaDat.Text;
      string arhPath="Izvještaji blagajne";
      // Any Vrsta other than "100" archives the PDF under the accounts folder instead of the
      // cash-register folder.
      if (frm.Vrsta != "100")
        arhPath = "Izvještaji računa";
      PdfFilePath = Udf.GetArhivaDir(arhPath) + pdfName;

      dataView = frm.Gk;

      Naslov.Text = frm.Naslov.Text;
      pNaslov.Text = "Period:" + frm.PoDat.Text + " - " + frm.ZaDat.Text;
      Columns = frm.Grid.ColArray;

      int[] w = { 326, 0, 25, 180, 100, 100, 100 };

      string[] t = { "UKUPNO>>>",
               frm.Primitak.Text + " kn",
               frm.Izdatak.Text  + " kn" };

      SumaryBand.LabelsRow(t, w);
      // Closing balance is opening plus receipts minus payments, e.g. Donos 100, Primitak 50 and
      // Izdatak 30 give 120.
      double saldo = frm.Donos + frm.Primitak.Value - frm.Izdatak.Value;
      w = new int[] { 326, 28, 180, 25, 7, 0, 100 };
      t = new string[] { "Stanje " + frm.PoDat.Text, 
                         frm.Donos.ToString(Udf.NumFormat) + " kn", 
                         "Stanje " + frm.ZaDat.Text, 
                         saldo.ToString(Udf.NumFormat) + " kn" };
      int y = SumaryBand.LabelsBlok(t, w);
      SumaryBand.PotpisLine("Potpis i žig knjigovodstva", 100, y + 40, 200, 50, font10, false);
      SumaryBand.PotpisLine("Direktor", 430, y + 40, 200, 50, font10, false);

    }
  }
}
