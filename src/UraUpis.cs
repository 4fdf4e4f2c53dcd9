/*
 * Provides a modal form for entering an incoming-invoice record on the shared row that UraBase
 * supplies. On save, the form copies its control values into that row and spreads the tax amount
 * over columns chosen by the rate. It writes the supplier and invoice tables, then posts ledger
 * entries through Evidencija and a payment order through Virman, unless Uvod is set. After a
 * successful save, the form raises the document number by one and clears the entry fields for the
 * next one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace Altetro
{
	public class UraUpis : UraBase
	{
		System.ComponentModel.IContainer components;

public UraUpis()
		{
            // Set before InitializeComponent and read in the Load handler and on save; while
            // false, the account panel stays visible and every non-zero save also runs Evidencija
            // and Virman.
            Uvod = false;
			InitializeComponent();
			Text = Naz.Tisk() + User.Naziv + Sif.Tisk();
            helpProvider.HelpNamespace = User.WebHelp + @"#glavna/ura_upis.htm";
            Ppo.Visible = true;
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            //
            // UraUpis
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(792, 616);
            this.Font = new System.Drawing.Font("Century Schoolbook", 12F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = ">c";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Altetro, prijam namirnica, zadnji unos";
            this.Load += new System.EventHandler(this.UraUpis_Load);
            this.PnKonto.ResumeLayout(false);
            this.PnKonto.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
		/// <summary>
		/// Shows the form modally; the using block disposes it after the dialog closes and passes
		/// on its result.
		/// </summary>
		[STAThread]
		public static DialogResult Run()
		{
			using (UraUpis f = new UraUpis())
				return f.ShowDialog();
		}

        /// <summary>
        /// When PdvObracun is above 1 the tax field is skipped by the Tab key. Postotak starts at
        /// 50, which Evidencija later uses as the share percentage. Calling the combo handler at
        /// the end brings the dependent fields in line with the current rate selection.
        /// </summary>
        void UraUpis_Load(object sender, System.EventArgs e)
		{
            if (User.PdvObracun > 1)
                PdPorez.TabStop = false;
			Postotak.Value = 50;
            PnKonto.Visible = true;
            if (Uvod) {
                PnKonto.Visible = false;
                Broj.ReadOnly = false;
            }
			cBox_SelectedIndexChanged(cBox, e);
		}
        protected override void Upisat_Click(object sender, EventArgs e)
		{
			row.BeginEdit();
            row["Stopa"] = cBox.SelectedIndex;
            row["Broj"] = Broj.Text;
            row["Vrsta"] = VrstaEU.SelectedIndex.ToString();
            row["DobId"] = DobId.Text;
            row["ExBroj"] = ExBroj.Text;
            row["Datum"] = Datum.Value;
            row["Valuta"] = Valuta.Text;
            row["Opis"] = Opis.Text;
			// When checked, the whole tax goes to the PPO column and PdPorez is set to zero, so
			// Evidencija, which runs later, adds no separate tax entry.
			if (Ppo.Checked)
			{
                row["PPO"] = PdPorez.Value;
				PdPorez.Value = 0;
			}
			else
			{
				// stopaPdv chooses which tax and non-deductible column pair is filled; any value
				// other than 1, 2 or 3 fills neither.
				switch (stopaPdv)
				{
					case 1:
                        row["PP5"] = PdPorez.Value;
                        row["BEZODBITKE5"] = BezOdbit.Value;
						break;
                    case 2:
                        row["PP13"] = PdPorez.Value;
                        row["BEZODBITKE13"] = BezOdbit.Value;
                        break;
                    case 3:
                        row["PDPOREZ"] = PdPorez.Value;
                        row["BEZODBITKE"] = BezOdbit.Value;
                        break;
				}
				// Runs after the switch, so for rate 1 it overwrites the BezOdbit value just
				// stored in BEZODBITKE5.
				if (Porez == 0)
                    row["BEZODBITKE5"] = 2;
			}
            row["iznos"] = Iznos.Value;
            // Marks the invoice as paid in full on DatPla; this also stops Virman from running
            // below.
            if (Zatvorit.Checked) {
                row["IPLACENO"] = row["iznos"];
                row["DATUMPLA"] = DatPla.Value;
                row["CEKOVI"] = 1;
            }
			row.EndEdit();
			// The supplier table is written back only when its first row was edited.
			if (Dobav[0].IsEdit)
				tDobav.Da.Update(tDobav.Table);
			// Only a non-zero amount is saved; with zero nothing is written to the invoice table,
			// a message is shown and focus goes back to OSNOVA for correction.
			if (Iznos.Value != 0)
			{
				tUra.Da.Update( tUra.Table );
                if (!Uvod) Evidencija();
                Javi.Poruka("Dokument " + Broj.Text.TrimStart(new char[] { }));				
				if (!Uvod && !Zatvorit.Checked) Virman();
                Ppo.Checked = false;
                // Prepares the next entry: the number goes up by one, the tax bases are cleared
                // and mDob keeps the last supplier before UraInit resets the form.
                Broj.Value = Broj.Value + 1;
                OSNOVA.Value = 0;
                OSNOVA13.Value = 0;
                OSNOVA5.Value = 0;
				mDob = DobId.Text;
				UraInit();
                DobId.Focus();
			}
			else
			{
				Javi.Poruka(2, "Iznos stavke nema decimala");
                OSNOVA.Focus();
			}
		}

        /// <summary>
        /// Collects every ledger entry for one invoice as new rows in a fresh TGk table through a
        /// DataView and saves them with one Update at the end.
        /// </summary>
        void Evidencija()
		{
			TGk Gk = new TGk();
            DataView dv = new DataView(Gk.Table);
            // The supplier counter-account is a Kpl prefix plus the supplier id: TKOEVI equal to
            // "2" uses slot 2, any other value uses slot 9. For example, slot 2 is "121102", so
            // supplier id 45 gives "12110245".
            int kplDob = 2;
            if (Dobav[0]["TKOEVI"].ToString() != "2") kplDob = 9;
                string dob = User.Kpl[kplDob] + Dobav[0]["DobId"];
			DataRowView r = dv.AddNew();
			r.BeginEdit();
            r["DOK"] = mDok;
            r["Broj"] = Broj.Text;
            r["Datum"] = Datum.Value;
            r["Opis"] = Opis.Text;
            r["konto1"] = Konto1.Text;
            r["iznos"] = Iznos.Value;
            r["PROTUSTR"] = dob;
            r["KUPAC"] = DobId.Text;
            r["ID"] = User.Op;
			r.EndEdit();
			// The tax entry is posted against the cost account of the first entry; rate selection
			// 2 replaces both of its accounts with slots 32 and 33.
			if (PdPorez.Value != 0)
			{
                string kontoTroska = r["konto1"].ToString();				
				r = dv.AddNew();
				r.BeginEdit();
                r["DOK"] = mDok;
                r["Broj"] = Broj.Text;
                r["Datum"] = Datum.Value;
                r["Opis"] = "Porez " + Broj.Text.TrimStart(new char[] { });
                r["konto1"] = User.Kpl[35];
                r["PROTUSTR"] = kontoTroska;
				if (cBox.SelectedIndex == 2)
				{
                    r["konto1"] = User.Kpl[32];
                    r["PROTUSTR"] = User.Kpl[33];
				}
                r["iznos"] = PdPorez.Value;
                r["KUPAC"] = DobId.Text;
                r["ID"] = User.Op;
				r.EndEdit();
			}
			// Vrsta 1 or 3 adds a full-amount entry from the supplier account to account 11900.
			if (Vrsta.SelectedIndex == 1 | Vrsta.SelectedIndex == 3)
			{					
				r = dv.AddNew();
				r.BeginEdit();				
                r["DOK"] = mDok;
                r["Broj"] = Broj.Text;
                r["Datum"] = Datum.Value;
                r["Opis"] = "UV - " + Broj.Text.TrimStart(new char[] { }) + " soš "; 
                r["konto1"] = dob;
                r["iznos"] = Iznos.Value;
                r["PROTUSTR"] = "11900";
                r["KUPAC"] = DobId.Text;
                r["ID"] = User.Op;
				r.EndEdit();
			}
			if (Vrsta.SelectedIndex == 2 | Vrsta.SelectedIndex == 3)
			{
				// The share is the amount times Postotak, rounded to two decimals; for example,
				// 1234.56 at 50 gives 617.28. Vrsta 3 gets both this entry and the one above.
				double udio = Math.Round((Iznos.Value * Postotak.Value / 100),2);
				r = dv.AddNew();
				r.BeginEdit();
                r["DOK"] = mDok;
                r["Broj"] = Broj.Text;
                r["Datum"] = Datum.Value;
                r["Opis"] = "PU - " + Broj.Text.TrimStart(new char[] { });
                r["iznos"] = udio;
                r["konto1"] = Konto2.Text;
                r["PROTUSTR"] = Konto1.Text;
                r["KUPAC"] = DobId.Text;
                r["ID"] = User.Op;
				r.EndEdit();
			}
			// Vrsta 4 posts the non-deductible amount instead of the total amount.
			if (Vrsta.SelectedIndex == 4)
			{					
				r = dv.AddNew();
				r.BeginEdit();
                r["DOK"] = mDok;
                r["Broj"] = Broj.Text;
                r["Datum"] = Datum.Value;
                r["Opis"] = "PR - " + Broj.Text.TrimStart(new char[] { });
                r["konto1"] = Konto2.Text;
                r["iznos"] = BezOdbit.Value;
                r["PROTUSTR"] = Konto1.Text;
                r["KUPAC"] = DobId.Text;
                r["ID"] = User.Op;
				r.EndEdit();
			}
            Gk.Da.Update(Gk.Table);
        }

        /// <summary>
        /// Builds one payment-order row from the invoice and the first supplier row; its Valuta
        /// comes from the invoice row just saved. When IspisVirmana is above 0 the row is handed to
        /// Hub3.Run without being saved here; otherwise the row is saved and the table is cleared.
        /// </summary>
        void Virman()
		{				
			TVir Vir = new TVir();
            DataView dv = new DataView(Vir.Table);
			DataRowView r = dv.AddNew();
			r.BeginEdit();
            r["Opis"] = "UR - " + ExBroj.Text.TrimStart(new char[] { });
            r["Valuta"] = row["Valuta"];
            r["iznos"] = Iznos.Value;
            r["IZESD"] = Dobav[0]["IZESD"];
            r["NEKA"] = "1";
            r["PONESTO"] = Dobav[0]["DobId"] + " od " + Broj.Text.TrimStart(new char[] { });
            r["PARTNER"] = Dobav[0]["PARTNER"];
            r["PBODANA"] = Dobav[0]["PBODANA"].ToString();
            r["NAZPARTNERA"] = Dobav[0]["NAZPARTNERA"];
            r["IZPRIM"] = "1";
            r["UKORIST"] = ExBroj.Text;
			r.EndEdit();
            if (User.IspisVirmana > 0) Hub3.Run(Vir, dv,0);
            else
            {
                Vir.Da.Update(Vir.Table);
                Vir.Table.Clear(); 
            }
        }		

	}
}
