/*
 * Posts bank statement lines in the general ledger, extending GkZiroBase with invoice rows from
 * TIfa and partner rows from TKupci. The constructor loads invoices, leaving out those booked to
 * mPKonto, and all partners. While a line is edited, function keys open pickers for accounts,
 * suppliers and customers; DefPKonto then resolves the typed entry into account, description,
 * invoice number, amount and date on the current row. ZatvoriRacune later closes each invoice
 * named on the lines against the Ura or Ifa table and writes both tables back.
 */
#region Using directives

using System;
using System.Data;
using System.Data.Common;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
#endregion

namespace Altetro
{
	/// <summary>
	/// Kontiranje bankovnih izvoda.
	/// </summary>
    public class GkZiro : GkZiroBase
    {
        #region Internal Variables
        /// <summary>
        /// Sorted by sifra so Find matches an invoice number; DefPKonto filters the view by partner
        /// and ZatvoriRacune by number and date.
        /// </summary>
        private TIfa tIfa;             //Ifa DataReader
        private DataView Ifa;	        //Dataview
        /// <summary>
        /// Sorted by svi; DefPKonto finds a partner code here to read its kupdob into Kunos.
        /// </summary>
        private TKupci tKupci;         //Kupci/Dobavljaci DataReader
        protected DataView Kupci;           //Dataview
        #endregion

        #region NewForm
        public GkZiro()
        {
            tIfa = new TIfa();
            // Appends a condition so invoices booked to mPKonto are not loaded; mPKonto comes from
            // the base, whose constructor has already run.
            tIfa.Da.SelectCommand.CommandText = tIfa.Da.SelectCommand.CommandText + " AND Tifa.konto!='" + mPKonto + "'";
            tIfa.Da.Fill(tIfa.Table);
            Ifa = new DataView(tIfa.Table);
            Ifa.Sort = "sifra";

            tKupci = new TKupci();
            tKupci.Da.Fill(tKupci.Table);
            Kupci = new DataView(tKupci.Table);
            Kupci.Sort = "svi";
        }
        #endregion

        #region Main
        /// <summary>
        /// new hides the base Run, so GkZiro.Run opens this subclass.
        /// </summary>
        [STAThread]
        public new static DialogResult Run()
        {
            GkZiro form = new GkZiro();
            return form.ShowDialog();
        }
        #endregion

        #region Event Handling
        protected override void Grid_ColKeyDown(object sender, KeyEventArgs e)
        {
            // The cast assumes the current cell is being edited in a text box.
            int col=Grid.CurrentCell.ColumnIndex;
            DataGridViewTextBoxEditingControl tbx = (DataGridViewTextBoxEditingControl)Grid.EditingControl;
            //Konto
            if (e.KeyCode == Keys.F2 && col == 0)
            {
                // F2 in either of the first two columns puts the picked account into the editor.
                mKonto = KontoTrazi.Run(tKonto);
                tbx.Text = mKonto;
            }
            //Dobavljac
            if (e.KeyCode == Keys.F3 && col == 0)
            {
                // The supplier picker opens only on an empty cell; the trailing '+' marks a
                // partner code, which DefPKonto recognises when '+' is the fourth character.
                if (tbx.Text != Ime.Blank) return;
                mDob = DobTrazi.Run(tDobav);
                tbx.Text = mDob + '+';  //Oznaci Dob
            }
            //Kupac
            if (e.KeyCode == Keys.F4 && col == 1 )
            {
                mKup = KupTrazi.Run(tKupci);
                // The customer's ledger account is User.Kpl[1] followed by the code; if Konto
                // lacks it, the account table is reloaded so a later Find can see it.
                string k = User.Kpl[1] + mKup;
                if(Konto.Find(k)<0)
                {
                    tKonto.Table.Clear();
                    tKonto.Da.Fill(tKonto.Table);
                }
                tbx.Text = mKup+'+';  //Oznaci Kup
            }
            //Konto
            if (e.KeyCode == Keys.F2 && col == 1)
            {
                mKonto=KontoTrazi.Run(tKonto);
                tbx.Text = mKonto;
            }

        }
        #endregion

        #region  Events
        /// <summary>
        /// Fills the current row from the entry in Upis: a plain account, or a three-character
        /// partner code followed by '+' and an optional invoice number.
        /// </summary>
        protected override int DefPKonto()
        {
            row["komentar"] = Ime.BlankText;
            mKonto = Upis;
            string partner = Ime.Blank;
            string brojRacuna = Ime.Blank;
            string opis = Ime.Blank;
            // Each check can overwrite the one before, so the last match wins; Ziro[3] is searched
            // as text, so any account contained in it gives Ostali trosak.
            if (mKonto == User.Ziro[0]) opis = "Platni promet";
            if (mKonto == User.Ziro[10]) opis = "Placanja po kreditu";
            if (mKonto == User.Ziro[2]) opis = "Povrat danog";
            if (User.Ziro[3].IndexOf(mKonto) > -1) opis = "Ostali trosak";

            int i;
            //Naplata
            if (Upis.IndexOf("+") == 3)
            {
                //Naplata od
                partner = Upis.Substring(0, 3);
                // Upis "123+45" gives partner 123 and the account User.Kpl[1] followed by 123; the
                // part after '+' passes through Udf.LSN as the invoice number.
                mKonto = User.Kpl[1] + partner;

                //sifra
                if (Upis.Length > 4) brojRacuna = Udf.LSN(Upis.Substring(4));
                if (brojRacuna != Ime.Blank)
                {
                    // Only this partner's invoices stay visible, so the Find and the picker below
                    // see no others.
                    Ifa.RowFilter = "konto= '" + partner + "'";
                    if (Ifa.Count > 0)
                    {
                        i = Kupci.Find(partner);
                        if (i > -1) Kunos = Kupci[i]["kupdob"].ToString();
                        int idx=-1;

                        // Loops until the typed number is found or the user cancels the picker; a
                        // picked number is looked up again under the sifra sort, which a cancel
                        // also puts back.
                        do{
                            idx = Ifa.Find(brojRacuna);
                            if(idx>=0)break;
                            Ifa.Sort = "kupdob, opis";
                            idx = IfaTrazi.Run(Ifa, "Sifra " + Kunos);
                            if(idx<=-1){ Ifa.Sort = "sifra"; break; }
                            brojRacuna = Ifa[idx]["sifra"].ToString();
                            Ifa.Sort = "sifra";
                        }
                        while(true);
                        // A cancelled picker clears vrsta and knjigovodja, and the line keeps no
                        // invoice.
                        if (idx == -1)
                        {
                            brojRacuna = Ime.Blank;
                            row["vrsta"] = Ime.BlankText;
                            row["knjigovodja"] = false;
                            return 2;
                        }
                        // The amount is the invoice's d minus p; brojif, datum and kupdob 1 are
                        // what ZatvoriRacune uses to find this Ifa row again.
                        row["iznos"] = Convert.ToDouble(Ifa[idx]["d"]) - Convert.ToDouble(Ifa[idx]["p"]);
                        row["brojif"] = Ifa[idx]["sifra"];
                        row["datum"] = Convert.ToDateTime(Ifa[idx]["datum"]);
                        row["kupdob"] = 1;
                        brojRacuna = Ifa[idx]["sifra"].ToString();
                    }
                    else
                    {
                        Javi.Poruka("Nema otvorenih racuna za ovaj subjekt");
                        row["brojif"] = Ime.Blank;
                    }
                    // Upis is rebuilt with the resolved invoice number, so the entry now names
                    // the matched invoice.
                    Upis = partner + '+' + brojRacuna;
                    row["opis"] = Ime.BlankText + row["brojif"].ToString().Trim();
                }
                else opis = Ime.BlankText;
            }
            //Postavi opis
            row["vrsta"] = opis;
            // The resulting account is checked against the chart; a missing one can be added
            // through KontoId.AddNew, which returns blank when that dialog is cancelled, and
            // declining leaves mKonto blank.
            i = Konto.Find(mKonto);
            if (i > -1) Info.Text = "Subjekt : " + Konto[i]["opis"].ToString();
            else
            {
                Info.Text = "Konto nije unesen";
                if (Javi.Poruka(3, "Konto " + mKonto + "  ne postoji u kontnom planu" + "\r\n Unijeti novo ?") == DialogResult.Yes)
                    mKonto = KontoId.AddNew(tKonto, mKonto);
                else mKonto = Ime.Blank;
            }
            return 2;
        }

        protected override void ZatvoriRacune()
        {
            // Lines with a blank brojif are skipped; the rest select their invoice by number and
            // date, from Ura when kupdob is 0 and from Ifa when it is 1.
            foreach (DataRowView zRow in Gk)
            {
                //ne evidentiraj
                string brojif = zRow["brojif"].ToString();
                if (brojif == Ime.Blank) continue;
                //evidentiraj
                int kupdob = Convert.ToInt16(zRow["kupdob"]);
                // The date goes inside #...# as MM/dd/yyyy in the invariant culture, the form a
                // DataView filter reads as a date literal whatever the user's locale.
                string filter = "Sifra= '" + brojif + "' AND Datum= #" + Convert.ToDateTime(zRow["datum"]).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "#";
                DataRowView rowN = null;
                if (kupdob == 0)
                {
                    Ura.RowFilter = filter;
                    rowN = Ura[0];
                }
                if (kupdob == 1)
                {
                    Ifa.RowFilter = filter;
                    rowN = Ifa[0];
                }
                // Data.ZatRac receives the line's iznosd plus iznos, with User.Datum as the
                // closing date.
                double iznos = Convert.ToDouble(zRow["iznosd"]) + Convert.ToDouble(zRow["iznos"]);
                Data.ZatRac(rowN, iznos, User.Datum);
            }
            // Both tables are written back once, after every line has been applied.
            tUra.Da.Update(tUra.Table);
            tIfa.Da.Update(tIfa.Table);
        }

        #endregion
    }
}
