#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
#endregion

namespace Altetro
{
	/// <summary>
	/// Prijeboj: otvoreni izlazni racun (kupac) i otvoreni ulazni racun (dobavljac) zatvaraju se
	/// istim iznosom; knjizi se duguje konto dobavljaca, potrazuje konto kupca.
	/// </summary>
    public class GkPrijeboj : Form
    {
        #region Internal Variables
        private Label lDatum;
        private Label lIfa;
        private Label lUra;
        private Label lIznos;
        private DateEdit Datum;
        private TextBox IfaRac;
        private TextBox UraRac;
        private NumEdit Iznos;
        private SaveBtn bSpremi;
        private ExitBtn bIzlaz;

        private TIfa tIfa;
        private DataView Ifa;
        private TUra tUra;
        private DataView Ura;
        private TGk tGk;
        private DataRowView rIfa;
        private DataRowView rUra;
        #endregion

        #region NewForm
        public GkPrijeboj()
        {
            tIfa = new TIfa();
            tIfa.Da.Fill(tIfa.Table);
            Ifa = new DataView(tIfa.Table);
            // Only open invoices are offered. The index returned by IfaTrazi is a position in this
            // filtered view.
            Ifa.RowFilter = "ZATVOREN = 0";
            tUra = new TUra();
            tUra.Da.Fill(tUra.Table);
            Ura = new DataView(tUra.Table);
            Ura.RowFilter = "ZATVOREN = 0";
            tGk = new TGk();

            InitializeComponent();
            Text = "Prijeboj " + User.Naziv;
            Datum.Value = User.Datum;
            bSpremi.Enabled = !User.ReadOnly;
        }

        private void InitializeComponent()
        {
            this.lDatum = new System.Windows.Forms.Label();
            this.lIfa = new System.Windows.Forms.Label();
            this.lUra = new System.Windows.Forms.Label();
            this.lIznos = new System.Windows.Forms.Label();
            this.Datum = new Altetro.DateEdit();
            this.IfaRac = new System.Windows.Forms.TextBox();
            this.UraRac = new System.Windows.Forms.TextBox();
            this.Iznos = new Altetro.NumEdit();
            this.bSpremi = new Altetro.SaveBtn();
            this.bIzlaz = new Altetro.ExitBtn();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.lDatum.Location = new System.Drawing.Point(12, 15);
            this.lDatum.Size = new System.Drawing.Size(150, 20);
            this.lDatum.Text = "Datum";
            this.lIfa.Location = new System.Drawing.Point(12, 45);
            this.lIfa.Size = new System.Drawing.Size(150, 20);
            this.lIfa.Text = "Izlazni račun (F2)";
            this.lUra.Location = new System.Drawing.Point(12, 75);
            this.lUra.Size = new System.Drawing.Size(150, 20);
            this.lUra.Text = "Ulazni račun (F2)";
            this.lIznos.Location = new System.Drawing.Point(12, 105);
            this.lIznos.Size = new System.Drawing.Size(150, 20);
            this.lIznos.Text = "Iznos prijeboja";
            // 
            // Datum
            // 
            this.Datum.Location = new System.Drawing.Point(165, 12);
            this.Datum.Size = new System.Drawing.Size(100, 20);
            this.Datum.TabIndex = 0;
            // 
            // IfaRac
            // 
            this.IfaRac.Location = new System.Drawing.Point(165, 42);
            this.IfaRac.Size = new System.Drawing.Size(300, 20);
            this.IfaRac.ReadOnly = true;
            this.IfaRac.TabIndex = 1;
            this.IfaRac.KeyDown += new KeyEventHandler(this.IfaRac_KeyDown);
            // 
            // UraRac
            // 
            this.UraRac.Location = new System.Drawing.Point(165, 72);
            this.UraRac.Size = new System.Drawing.Size(300, 20);
            this.UraRac.ReadOnly = true;
            this.UraRac.TabIndex = 2;
            this.UraRac.KeyDown += new KeyEventHandler(this.UraRac_KeyDown);
            // 
            // Iznos
            // 
            this.Iznos.Location = new System.Drawing.Point(165, 102);
            this.Iznos.Size = new System.Drawing.Size(100, 20);
            this.Iznos.TabIndex = 3;
            // 
            // bSpremi
            // 
            this.bSpremi.Location = new System.Drawing.Point(12, 140);
            this.bSpremi.Size = new System.Drawing.Size(120, 30);
            this.bSpremi.TabIndex = 4;
            this.bSpremi.Text = "Spremi";
            this.bSpremi.Click += new System.EventHandler(this.bSpremi_Click);
            // 
            // bIzlaz
            // 
            this.bIzlaz.Location = new System.Drawing.Point(345, 140);
            this.bIzlaz.Size = new System.Drawing.Size(120, 30);
            this.bIzlaz.TabIndex = 5;
            this.bIzlaz.Text = "Izlaz";
            // 
            // GkPrijeboj
            // 
            this.ClientSize = new System.Drawing.Size(480, 182);
            this.Controls.Add(this.lDatum);
            this.Controls.Add(this.lIfa);
            this.Controls.Add(this.lUra);
            this.Controls.Add(this.lIznos);
            this.Controls.Add(this.Datum);
            this.Controls.Add(this.IfaRac);
            this.Controls.Add(this.UraRac);
            this.Controls.Add(this.Iznos);
            this.Controls.Add(this.bSpremi);
            this.Controls.Add(this.bIzlaz);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion

        #region Main
        [STAThread]
        public static DialogResult Run()
        {
            GkPrijeboj form = new GkPrijeboj();
            return form.ShowDialog();
        }
        #endregion

        #region Event Handling
        private static double Otvoreno(DataRowView r)
        {
            // A null PLACENO counts as 0: IZNOS 100 with PLACENO 30 leaves 70 open.
            double placeno = r["PLACENO"] == DBNull.Value ? 0 : Convert.ToDouble(r["PLACENO"]);
            return Convert.ToDouble(r["IZNOS"]) - placeno;
        }

        private void Predlozi()
        {
            if (rIfa == null || rUra == null) return;
            // This proposes the smaller open amount: 70 and 120 give 70. The user may change it.
            Iznos.Value = Math.Min(Otvoreno(rIfa), Otvoreno(rUra));
        }

        private void IfaRac_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F2) return;
            int i = IfaTrazi.Run(Ifa, "Izlazni računi");
            // A negative index means no choice was made, so the previous invoice stays selected.
            if (i < 0) return;
            rIfa = Ifa[i];
            IfaRac.Text = IfaOpis(rIfa);
            Predlozi();
        }

        private void UraRac_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F2) return;
            int i = UraTrazi.Run(Ura, "Ulazni računi");
            if (i < 0) return;
            rUra = Ura[i];
            UraRac.Text = UraOpis(rUra);
            Predlozi();
        }

        private static string IfaOpis(DataRowView r)
        {
            return r["BROJ"] + " " + r["KUPAC"] + " " + Otvoreno(r).ToString("N2");
        }

        private static string UraOpis(DataRowView r)
        {
            return r["BROJ"] + " " + r["DOBID"] + " " + Otvoreno(r).ToString("N2");
        }

        /// <summary>
        /// Oba racuna se zatvaraju iznosom prijeboja; u glavnu knjigu duguje dobavljac, potrazuje kupac.
        /// </summary>
        private void bSpremi_Click(object sender, EventArgs e)
        {
            // This requires both invoices and a positive amount; the amount is not compared with
            // the open balances here.
            if (rIfa == null || rUra == null || Iznos.Value <= 0) { Javi.Poruka("Odaberite oba računa (F2) i iznos."); return; }
            Data.ZatRac(rIfa, Iznos.Value, Datum.Value);
            Data.ZatRac(rUra, Iznos.Value, Datum.Value);
            DataRowView ndr = new DataView(tGk.Table).AddNew();
            ndr.BeginEdit();
            ndr["szk"] = "00";
            ndr["sifra"] = "PR";
            ndr["datum"] = Datum.Value;
            // For example "Prijeboj 12/7".
            ndr["refbroj"] = "Prijeboj " + rIfa["BROJ"].ToString().Trim() + "/" + rUra["BROJ"].ToString().Trim();
            // The konto is the Kpl[2] text followed directly by the trimmed supplier id; 1085 does
            // the same with Kpl[1] and the customer.
            ndr["sifrad"] = User.Kpl[2] + rUra["DOBID"].ToString().Trim();
            ndr["sifrap"] = User.Kpl[1] + rIfa["KUPAC"].ToString().Trim();
            ndr["iznos"] = Iznos.Value;
            ndr["op"] = User.Op;
            ndr.EndEdit();
            // If one Update throws, the later ones are not run and the form stays open.
            tIfa.Da.Update(tIfa.Table);
            tUra.Da.Update(tUra.Table);
            tGk.Da.Update(tGk.Table);
            Close();
        }
        #endregion
    }
}
