using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace Altetro
{
    /// <summary>
    /// Invoice entry form built on IfaUpis; usable interactively or driven from IfaFakAuto with
    /// AutoFak set, where print and posting go through StampatiRacun and KnjizitiRacun.
    /// </summary>
    public class IfaFak : IfaUpis
    {

        public IfaFak()
        {
            this.Text = "INTERNA FAKTURA";
            Help.HelpNamespace = User.WebHelp + Txt.ifa1;
        }

        [STAThread]
        public static DialogResult Run()
        {
            IfaFak ifa = new IfaFak();
            return ifa.ShowDialog();
        }
        protected override void IfaBase_Load(object sender, EventArgs e)
        {// proc Load  (INTERN)
            // In automatic mode the caller has already set the type, comment and row, so the
            // defaults below must not overwrite them.
            if (AutoFak)
            {
                Stampat.Focus();
                return;  // ako radimo automatske fakture
            }
            // The handler is called directly because setting SelectedIndex to a value it already
            // holds raises no change event.
            cBox.SelectedIndex = 0;
            cBox_SelectedIndexChanged(cBox, e);
            Koment.SelectedIndex = 0;
            xRac.Mod = Txt.model;
            BindData();
        }
        public override void Stampat_Click(object sender, EventArgs e)
        { // ispis fiskalnog racuna i fakture ili samo fakture ili samo ponude

            // The header row must be merged into xRac before the report is built, since IfaFakRep
            // reads customer and totals from xRac in its constructor.
            xRac.ConpleteField(ref xRac, drv);  // klasi xRac se dopunjuju preostala polja
            xRac.Koment = Koment.Text;
            IfaFakRep rpt = new IfaFakRep(this);

            // Mode 1 only previews; any other mode prints two copies. The PDF path is set in both
            // cases, so posting becomes possible after a preview too.
            if (Stampat.Mod == PrinterModEnum.Preview)
            {
                rpt.Preview();
            }
            else
            {
                rpt.Print();
                rpt.Print();
            }
            xRac.PdfPath = rpt.CreatePdfFile();  // citave PDF kreiramo u ispisu a ovdje se postavlja samo putanja

            Knjizit.Enabled = true;
            Knjizit.Focus();
        }

        public override void Knjizit_Click(object sender, EventArgs e)
        {

            // A zero total is refused and nothing is saved; posting is disabled again either way.
            if (IZNOS.Value != 0)
            {
                mDok = "U";		// vrda zapisa : U za UI

                // The edited header fields are written back before the adapter update, so the
                // saved row and the ledger entry carry the same number, date and customer.
                drv.BeginEdit(); // nekad je to rezultiralo greskomia
                drv["FAK"] = Broj.Text; // mUpisUGk koristi DATUM.Value a ne mDatum
                drv["DAT"] = DATUM.Value;
                drv["KUP"] = Kup.Text;
                drv["OPIS"] = OPIS.Text;
                drv.EndEdit();
                tIfa.Da.Update(tIfa.Table);
                UpisUGk();
                // Only delivery types above 1 are passed on for delivery.
                if (xRac.TipDostave > 1)
                {
                    Dostava.Faktura(xRac, Racline,Porez);
                }

                // The invoice number is advanced only after a successful save and posting.
                Broj.Value++;
                Pob.Text = "";

                IfaInit();  /// Da se pripremi za slijedeci racun

                Kup.Focus();
            }
            else
            {
                Javi.Poruka("Faktura na 0,00 kn se ne može izdati?");
            }
            Kup.Focus();
            Knjizit.Enabled = false;
        }
        public void StampatiRacun()
        { // ispis fiskalnog racuna i fakture ili samo fakture ili samo ponude

            xRac.ConpleteField(ref xRac, drv);  // klasi xRac se dopunjuju preostala polja

            IfaFakRep rpt = new IfaFakRep(this);
            rpt.Print();
            // Delivery type 2 gets a single printed copy; every other type gets two.
            if (xRac.TipDostave != 2)
            {
                rpt.Print();
            }
            xRac.PdfPath = rpt.CreatePdfFile();  // citave PDF kreiramo u ispisu a ovdje se postavlja samo putanja
        }
        public void KnjizitiRacun()
        {
            // Unlike Knjizit_Click, there is no zero-amount check here and the header row is saved
            // as it was filled in by the caller.
            tIfa.Da.Update(tIfa.Table);

            mDok = "U";		// vrda zapisa : U za UI
            UpisUGk();

            if (xRac.TipDostave > 1)
            {
                Dostava.Faktura(xRac, Racline, Porez);
            }
       }
    }

}
