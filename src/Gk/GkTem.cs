#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
#endregion

namespace Altetro
{
	/// <summary>
	/// Temeljnica: retci knjizenja (konto duguje, konto potrazuje, opis, iznos) s datumom
	/// temeljnice; ispis kroz GkTemRep, Spremi upisuje retke u glavnu knjigu.
	/// </summary>
    public class GkTem : Form
    {
        #region Internal Variables
        private Label lDatum;
        private DateEdit Datum;
        private myGridView Grid;
        private PrintBtn bIspis;
        private SaveBtn bSpremi;
        private ExitBtn bIzlaz;

        private TGk tGk;
        private DataView Gk;
        private TKonto tKonto;
        #endregion

        #region NewForm
        public GkTem()
        {
            tGk = new TGk();
            Gk = new DataView(tGk.Table);
            tKonto = new TKonto();
            tKonto.Da.Fill(tKonto.Table);

            InitializeComponent();
            Text = "Temeljnica " + User.Naziv;
            Datum.Value = User.Datum;
            bSpremi.Enabled = !User.ReadOnly;

            Grid.DataSource = Gk;
            Grid.ColArray = new string[] { "sifrad", "sifrap", "refbroj", "iznos" };
            Grid.ColKeyDown += new KeyEventHandler(Grid_ColKeyDown);
        }

        private void InitializeComponent()
        {
            this.lDatum = new System.Windows.Forms.Label();
            this.Datum = new Altetro.DateEdit();
            this.Grid = new Altetro.myGridView();
            this.bIspis = new Altetro.PrintBtn();
            this.bSpremi = new Altetro.SaveBtn();
            this.bIzlaz = new Altetro.ExitBtn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // lDatum
            // 
            this.lDatum.Location = new System.Drawing.Point(12, 15);
            this.lDatum.Size = new System.Drawing.Size(120, 20);
            this.lDatum.Text = "Datum temeljnice";
            // 
            // Datum
            // 
            this.Datum.Location = new System.Drawing.Point(135, 12);
            this.Datum.Size = new System.Drawing.Size(100, 20);
            this.Datum.TabIndex = 0;
            // 
            // Grid
            // 
            this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Grid.Location = new System.Drawing.Point(12, 42);
            this.Grid.Size = new System.Drawing.Size(660, 340);
            this.Grid.TabIndex = 1;
            this.Grid.ExitTo = this.bIspis;
            // 
            // bIspis
            // 
            this.bIspis.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bIspis.Location = new System.Drawing.Point(12, 392);
            this.bIspis.Size = new System.Drawing.Size(120, 30);
            this.bIspis.TabIndex = 2;
            this.bIspis.Mod = 1;
            this.bIspis.Click += new System.EventHandler(this.bIspis_Click);
            // 
            // bSpremi
            // 
            this.bSpremi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bSpremi.Location = new System.Drawing.Point(142, 392);
            this.bSpremi.Size = new System.Drawing.Size(120, 30);
            this.bSpremi.TabIndex = 3;
            this.bSpremi.Text = "Spremi";
            this.bSpremi.Click += new System.EventHandler(this.bSpremi_Click);
            // 
            // bIzlaz
            // 
            this.bIzlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bIzlaz.Location = new System.Drawing.Point(552, 392);
            this.bIzlaz.Size = new System.Drawing.Size(120, 30);
            this.bIzlaz.TabIndex = 4;
            this.bIzlaz.Text = "Izlaz";
            // 
            // GkTem
            // 
            this.ClientSize = new System.Drawing.Size(684, 432);
            this.Controls.Add(this.lDatum);
            this.Controls.Add(this.Datum);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.bIspis);
            this.Controls.Add(this.bSpremi);
            this.Controls.Add(this.bIzlaz);
            this.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Main
        [STAThread]
        public static DialogResult Run()
        {
            GkTem form = new GkTem();
            return form.ShowDialog();
        }
        #endregion

        #region Event Handling
        private void Grid_ColKeyDown(object sender, KeyEventArgs e)
        {
            int col = Grid.CurrentCell.ColumnIndex;
            // F2 works only in the first two grid columns. It assumes the cell is open in a text
            // box editor, whose text is replaced by the account chosen in KontoTrazi.
            if (e.KeyCode == Keys.F2 && col < 2)
                ((DataGridViewTextBoxEditingControl)Grid.EditingControl).Text = KontoTrazi.Run(tKonto);
        }

        /// <summary>
        /// Retci bez iznosa otpadaju; ostali dobivaju datum temeljnice i operatera.
        /// </summary>
        private void Dopuni()
        {
            // Both calls commit the cell and row still being edited; without them the last typed
            // amount would miss the filter and stamping below.
            Grid.EndEdit();
            BindingContext[Gk].EndCurrentEdit();
            // Rows with a missing or zero amount are dropped. A row never saved is removed
            // outright, so the update has nothing to send for it.
            foreach (DataRow r in tGk.Table.Select("iznos IS NULL OR iznos = 0")) r.Delete();
            // The view skips deleted rows, so only kept rows get the voucher date and operator.
            foreach (DataRowView r in Gk)
            {
                r.BeginEdit();
                r["szk"] = "00";
                r["sifra"] = "TM";
                r["datum"] = Datum.Value;
                r["op"] = User.Op;
                r.EndEdit();
            }
        }

        private void bIspis_Click(object sender, EventArgs e)
        {
            // Printing runs the same cleanup and stamping as saving, so the printout matches what
            // Spremi would write.
            Dopuni();
            GkTemRep rep = new GkTemRep(Gk);
            rep.Naslov.Text = "Temeljnica " + Datum.Text;
            if (bIspis.Mod == PrinterModEnum.Preview) rep.Preview(); else rep.Print();
            rep.CreatePdfFile();
            bSpremi.Focus();
        }

        private void bSpremi_Click(object sender, EventArgs e)
        {
            Dopuni();
            tGk.Da.Update(tGk.Table);
            Close();
        }
        #endregion
    }
}
