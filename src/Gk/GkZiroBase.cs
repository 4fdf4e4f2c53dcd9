#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
#endregion

namespace Altetro
{
	/// <summary>
	/// Unos izvoda za jedan konto placanja (mPKonto): stupac Izdaci za isplate, Primici za uplate.
	/// Spremi knjizi retke u glavnu knjigu i zatvara racune.
	/// </summary>
    public class GkZiroBase : Form
    {
        #region Internal Variables
        protected Label Info;
        protected Label lDatum;
        protected DateEdit Datum;
        protected myGridView Grid;
        protected SaveBtn bSpremi;
        protected ExitBtn bIzlaz;

        protected string mPKonto;           //Konto izvoda
        protected string mKonto = Ime.Blank;
        protected string mDob = Ime.Blank;
        protected string mKup = Ime.Blank;
        protected string Kunos = Ime.Blank;
        protected TKonto tKonto;
        protected DataView Konto;
        protected TDobav tDobav;
        protected TUra tUra;
        protected DataView Ura;
        protected TGk tGk;
        protected DataView Gk;              //Stavke izvoda
        protected DataRowView row;          //Tekuca stavka
        #endregion

        #region NewForm
        public GkZiroBase()
        {
            // The constructor reads the virtual PKonto once. An override runs before the derived
            // constructor body, so it must not rely on derived fields.
            mPKonto = PKonto;

            tKonto = new TKonto();
            tKonto.Da.Fill(tKonto.Table);
            Konto = new DataView(tKonto.Table);
            // Find in DefPKonto searches this sort key, so it matches on sifra exactly.
            Konto.Sort = "sifra";

            tDobav = new TDobav();
            tDobav.Da.Fill(tDobav.Table);

            tUra = new TUra();
            tUra.Da.Fill(tUra.Table);
            Ura = new DataView(tUra.Table);

            tGk = new TGk();

            DataTable t = new DataTable();
            t.Columns.Add("izdaci", typeof(string)).Caption = "Izdaci";
            t.Columns.Add("primici", typeof(string)).Caption = "Primici";
            t.Columns.Add("iznosd", typeof(double)).Caption = "Isplata";
            t.Columns.Add("iznos", typeof(double)).Caption = "Uplata";
            t.Columns.Add("opis", typeof(string)).Caption = "Opis";
            t.Columns.Add("brojif", typeof(string)).Caption = "Račun";
            t.Columns.Add("datum", typeof(DateTime)).Caption = "Datum rač.";
            t.Columns.Add("vrsta", typeof(string)).Caption = "Vrsta";
            t.Columns.Add("konto", typeof(string));
            t.Columns.Add("komentar", typeof(string));
            t.Columns.Add("kupdob", typeof(int));
            t.Columns.Add("knjigovodja", typeof(bool));
            // String columns default to Ime.Blank, so the Trim and Ime.Blank comparisons in saving
            // and editing never meet DBNull.
            foreach (DataColumn c in t.Columns) if (c.DataType == typeof(string)) c.DefaultValue = Ime.Blank;
            // A zero default lets a row with only one amount convert to 0, and that side is then
            // skipped.
            t.Columns["iznosd"].DefaultValue = 0.0;
            t.Columns["iznos"].DefaultValue = 0.0;
            t.Columns["kupdob"].DefaultValue = 1;
            t.Columns["knjigovodja"].DefaultValue = true;
            Gk = new DataView(t);

            InitializeComponent();
            Text = "Izvod " + mPKonto + " " + User.Naziv;
            Datum.Value = User.Datum;
            bSpremi.Enabled = !User.ReadOnly;

            Grid.DataSource = Gk;
            Grid.ColArray = new string[] { "izdaci", "primici", "iznos", "iznosd", "opis", "brojif", "datum", "vrsta" };
            Grid.ColKeyDown += new KeyEventHandler(Grid_ColKeyDown);
            Grid.CellEnter += new DataGridViewCellEventHandler(Grid_RowCellEnter);
            Grid.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
        }

        /// <summary>
        /// Konto izvoda; podrazumijevano konto ziro racuna.
        /// </summary>
        protected virtual string PKonto
        {
            get { return User.Kpl[7]; }
        }

        private void InitializeComponent()
        {
            this.Info = new System.Windows.Forms.Label();
            this.lDatum = new System.Windows.Forms.Label();
            this.Datum = new Altetro.DateEdit();
            this.Grid = new Altetro.myGridView();
            this.bSpremi = new Altetro.SaveBtn();
            this.bIzlaz = new Altetro.ExitBtn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // lDatum
            // 
            this.lDatum.Location = new System.Drawing.Point(12, 15);
            this.lDatum.Size = new System.Drawing.Size(100, 20);
            this.lDatum.Text = "Datum izvoda";
            // 
            // Datum
            // 
            this.Datum.Location = new System.Drawing.Point(115, 12);
            this.Datum.Size = new System.Drawing.Size(100, 20);
            this.Datum.TabIndex = 0;
            // 
            // Info
            // 
            this.Info.Location = new System.Drawing.Point(230, 15);
            this.Info.Size = new System.Drawing.Size(500, 20);
            // 
            // Grid
            // 
            this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Grid.Location = new System.Drawing.Point(12, 42);
            this.Grid.Size = new System.Drawing.Size(760, 380);
            this.Grid.TabIndex = 1;
            this.Grid.ExitTo = this.bSpremi;
            // 
            // bSpremi
            // 
            this.bSpremi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bSpremi.Location = new System.Drawing.Point(12, 432);
            this.bSpremi.Size = new System.Drawing.Size(120, 30);
            this.bSpremi.TabIndex = 2;
            this.bSpremi.Text = "Spremi";
            this.bSpremi.Click += new System.EventHandler(this.bSpremi_Click);
            // 
            // bIzlaz
            // 
            this.bIzlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bIzlaz.Location = new System.Drawing.Point(652, 432);
            this.bIzlaz.Size = new System.Drawing.Size(120, 30);
            this.bIzlaz.TabIndex = 3;
            this.bIzlaz.Text = "Izlaz";
            // 
            // GkZiroBase
            // 
            this.ClientSize = new System.Drawing.Size(784, 472);
            this.Controls.Add(this.lDatum);
            this.Controls.Add(this.Datum);
            this.Controls.Add(this.Info);
            this.Controls.Add(this.Grid);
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
            GkZiroBase form = new GkZiroBase();
            return form.ShowDialog();
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Upis u stupcu Izdaci ili Primici: tekst upisa.
        /// </summary>
        protected string Upis
        {
            get { return row[Grid.CurrentCell.OwningColumn.DataPropertyName].ToString().Trim(); }
            set { row[Grid.CurrentCell.OwningColumn.DataPropertyName] = value; }
        }

        private void Grid_RowCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Upis reads through row, so row must follow the current cell before any handler uses
            // Upis.
            row = Grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the first two columns, Izdaci and Primici, take an account entry.
            if (e.ColumnIndex > 1) return;
            row = Grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
            // An empty entry leaves the row's konto as it was.
            if (row == null || Upis == Ime.Blank) return;
            int col = DefPKonto();
            // Overrides of DefPKonto must set mKonto, since this line copies it into the row.
            row["konto"] = mKonto;
            // Prelazak na stupac iznosa ide nakon zavrsetka uredjivanja.
            int r = e.RowIndex;
            // The grid refuses a current-cell change from inside its own end-edit handler, so the
            // move is queued. col and r are copied for the deferred call.
            BeginInvoke((MethodInvoker)delegate { Grid.CurrentCell = Grid[col, r]; });
        }

        protected virtual void Grid_ColKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Upisani konto; vraca stupac na koji se prelazi.
        /// </summary>
        protected virtual int DefPKonto()
        {
            mKonto = Upis;
            int i = Konto.Find(mKonto);
            if (i > -1) Info.Text = "Konto : " + Konto[i]["opis"].ToString();
            else Info.Text = "Konto nije unesen";
            // Index of the grid column the cursor moves to after the account.
            return 2;
        }

        protected virtual void ZatvoriRacune()
        {
        }

        /// <summary>
        /// Svaka stavka u glavnu knjigu: uplata duguje mPKonto, isplata potrazuje mPKonto.
        /// </summary>
        private void bSpremi_Click(object sender, EventArgs e)
        {
            Grid.EndEdit();
            BindingContext[Gk].EndCurrentEdit();
            DataView dvGk = new DataView(tGk.Table);
            foreach (DataRowView zRow in Gk)
            {
                string konto = zRow["konto"].ToString().Trim();
                // A row with no account is never posted, even when it has amounts.
                if (konto == Ime.Blank) continue;
                double uplata = Convert.ToDouble(zRow["iznos"]);
                double isplata = Convert.ToDouble(zRow["iznosd"]);
                // Example: an inflow of 100 on account 1200 becomes sifrad = mPKonto, sifrap =
                // 1200, iznos = 100. A row with both amounts gives two entries.
                if (uplata != 0) Knjizi(dvGk, zRow, mPKonto, konto, uplata);
                if (isplata != 0) Knjizi(dvGk, zRow, konto, mPKonto, isplata);
            }
            // The ledger is written before ZatvoriRacune runs. If the update throws, no invoices
            // are closed.
            tGk.Da.Update(tGk.Table);
            ZatvoriRacune();
            Close();
        }

        private void Knjizi(DataView dvGk, DataRowView zRow, string dug, string pot, double iznos)
        {
            DataRowView ndr = dvGk.AddNew();
            ndr.BeginEdit();
            ndr["szk"] = "00";
            ndr["sifra"] = "IZ";
            ndr["datum"] = Datum.Value;
            // brojif "15" and opis "uplata" give "15 uplata". An empty brojif leaves only opis,
            // because the outer Trim strips the space.
            ndr["refbroj"] = (zRow["brojif"].ToString().Trim() + " " + zRow["opis"].ToString().Trim()).Trim();
            ndr["sifrad"] = dug;
            ndr["sifrap"] = pot;
            ndr["iznos"] = iznos;
            ndr["op"] = User.Op;
            ndr.EndEdit();
        }
        #endregion
    }
}
