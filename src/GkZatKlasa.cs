/*
 * Builds closing postings that carry the balances of one group of accounts into a counter account.
 * When focus leaves the header panel, Panel1Leave sums the year's GK table per account, compid and
 * brojif, and nets each sum to a single debit or credit side. Ispuni then turns every nonzero
 * balance into one posting row against the counter account typed in textBox2. The postings appear
 * in the grid, can be previewed or printed through CmdPrintClick, and are written back by
 * CmdSaveClick, which then closes the form. Bilanca and Gk are the two views that carry data
 * between these steps.
 */
#region Using directives

using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

#endregion

namespace Altetro
{
    public class GkZatKlasa : Form
    {
        //Internal Variables
		private IContainer components = null;
        private Panel panel1;
        public Label pNaslov;
        private Label label1;
        public myGridView Grid;
        private PrintBtn CmdPrint;
        private ExitBtn CmdExit;
        private SaveBtn CmdSave;
        private HelpProvider HelpProvider1;
        /// <summary>
        /// Aggregated balances loaded by Panel1Leave; Bilanca is their view and the input Ispuni
        /// reads.
        /// </summary>
        private TBilanca tBilanca;        //Tbl Bilanca
        public DataView Bilanca;     //Tbl Bilanca
        private DataRowView RowBilanca;      //row Bilanca
        /// <summary>
        /// Generated posting rows; Gk is the grid's data source, the report's source and what
        /// CmdSaveClick writes back.
        /// </summary>
        private TGk tGk;     //Tbl G-K
        private DataView Gk;         //Dv G-K
        /// <summary>
        /// Ledger table name for the working year, set in Panel1Leave and copied into each
        /// posting's compid.
        /// </summary>
        private string gkTablica;
        private TextBox textBox2;
        private TextBox textBox1;
        private TextBox textBox3;

        public GkZatKlasa()
        {
            string[] kolone={"konto","brojif","compid","razlika","saldo"};
            tBilanca=new TBilanca();    Data.AddTableColumns(tBilanca.Table,kolone);
            Bilanca=new DataView(tBilanca.Table);

            string[] koloneGk ={"oper"};
            tGk=new TGk();    Data.AddTableColumns(tGk.Table,koloneGk);
            Gk=new DataView(tGk.Table);

            InitializeComponent();
            // Set after InitializeComponent, which assigns its own Text, so these values are the
            // ones shown.
            this.Text = Ime.Firma + User.Naziv + "-- Zatvaranje prihoda i rashoda u G-K";
            HelpProvider1.HelpNamespace = User.WebHelp + "priznatiRashodi/Zatprih.htm";
            // Save starts enabled only for a valid user; CmdPrintClick applies the same check
            // again.
            CmdSave.Enabled=User.Valid;
            label1.Text = "Zatvaranje prihoda i rashoda na godinu " + User .Godina + ".";
        }

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            DataGridViewCellStyle headerStyle=new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle=new DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pNaslov = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CmdSave = new Altetro.SaveBtn();
            this.HelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.CmdPrint = new Altetro.PrintBtn();
            this.Grid = new Altetro.myGridView();
            this.CmdExit = new Altetro.ExitBtn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
									| AnchorStyles.Right)));
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.pNaslov);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Font = new Font("Arial", 15.75F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));

            this.panel1.ForeColor = System.Drawing.Color.Navy;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(629, 75);
            this.panel1.TabIndex = 0;
            this.panel1.Text = "G-K";
            this.panel1.Leave += new System.EventHandler(this.Panel1Leave);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(249, 35);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(80, 32);
            this.textBox3.TabIndex = 4;
            this.textBox3.Text = "477";
            this.textBox3.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(518, 36);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(80, 32);
            this.textBox2.TabIndex = 5;
            this.textBox2.Text = "3000";
            this.textBox2.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(132, 36);
            this.textBox1.MaxLength = 1;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(80, 32);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "I";
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // pNaslov
            // 
            this.pNaslov.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pNaslov.Location = new System.Drawing.Point(-1, 39);
            this.pNaslov.Name = "pNaslov";
            this.pNaslov.Size = new System.Drawing.Size(625, 29);
            this.pNaslov.TabIndex = 0;
            this.pNaslov.Text = "Potvrda zatvaranja - Izradba Bilance u G-K za mjesec:";
            this.pNaslov.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
																			| AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(625, 35);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zatvaranje Računa Prihoda i Rashoda na godinu:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CmdSave
            // 
            this.CmdSave.Anchor = AnchorStyles.Bottom;
            this.CmdSave.Location = new System.Drawing.Point(253, 524);
            this.CmdSave.Name = "CmdSave";
            this.CmdSave.TabIndex = 5;
            this.CmdSave.Text = "Kontiraj ";
            this.CmdSave.Click += new System.EventHandler(this.CmdSaveClick);
            // 
            // CmdPrint
            // 
            this.CmdPrint.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.CmdPrint.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CmdPrint.Font = new System.Drawing.Font("Arial",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.CmdPrint.Location = new System.Drawing.Point(84, 524);
            this.CmdPrint.Mod = 1;
            this.CmdPrint.Name = "CmdPrint";
            this.CmdPrint.PreviewText = "Pregled";
            this.CmdPrint.PrintText = "Ispis naloga kojim se zatvaraju računi G - K";
            this.CmdPrint.Simplex = false;
            this.CmdPrint.Size = new System.Drawing.Size(120, 30);
            this.CmdPrint.TabIndex = 7;
            this.CmdPrint.Text = "Pregled";
            this.CmdPrint.Click += new System.EventHandler(this.CmdPrintClick);
            // 
            // Grid
            // 
            this.Grid.AdjustWidth = 0;
            this.Grid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
																					| AnchorStyles.Left)
							| AnchorStyles.Right)));
            this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.Grid.ColArray = null;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.Color.Khaki;
            headerStyle.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = headerStyle;
            this.Grid.ColumnHeadersHeight = 24;
            this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new Font("Arial",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            cellStyle.SelectionForeColor = System.Drawing.Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = cellStyle;
            this.Grid.EditMode = DataGridViewEditMode.EditOnEnter;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Grid.Location = new System.Drawing.Point(0, 75);
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowHeadersWidth = 25;
            this.Grid.RowTemplate.Height = 24;
            this.Grid.Size = new System.Drawing.Size(629, 421);
            this.Grid.TabIndex = 1;
            this.Grid.TabStop = false;
            // 
            // CmdExit
            // 
            this.CmdExit.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CmdExit.DialogResult = DialogResult.Cancel;
            this.CmdExit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.CmdExit.Location = new System.Drawing.Point(423, 524);
            this.CmdExit.Name = "CmdExit";
            this.CmdExit.Size = new System.Drawing.Size(120, 30);
            this.CmdExit.TabIndex = 3;
            this.CmdExit.Text = "Izlaz";
            // 
            // GkZatKlasa
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(629, 578);
            this.Controls.Add(this.CmdPrint);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.CmdExit);
            this.Controls.Add(this.CmdSave);
            this.Font = new Font("Arial",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "GkZatKlasa";
            this.HelpProvider1.SetShowHelp(this, true);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "GkZatKlasa";
            this.Load += new System.EventHandler(this.GkZatKlasaLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

		}

		#region Main
		/// <summary>
		/// Shows the form modally; CmdExit carries DialogResult.Cancel.
		/// </summary>
		[STAThread]
		public static DialogResult Run()
		{
            GkZatKlasa form = new GkZatKlasa();
			return form.ShowDialog();
		}
		#endregion

		#region Event Handling
        private void GkZatKlasaLoad(object sender, System.EventArgs e)
        {
            // Once loaded, the grid shows the postings and becomes editable, so amounts can be
            // changed before printing and saving.
            Grid.DataSource = Gk;
            Grid.ColArray = new[] { "konto", "brojif", "compid", "dug", "duz", "oper" };
            Grid.RowHeadersVisible = true;
            Grid.ReadOnly = false;
            Grid.ExitTo = CmdPrint;
        }

        private void Panel1Leave(object sender, System.EventArgs e)
        {
            if (CmdExit.Focused) return;


            Cursor.Current = Cursors.WaitCursor;

            // The table name comes from the working year, so only that year's ledger is read.
            gkTablica = "GK" + User.Godina;

            // Each group yields debit and credit totals; saldo flips the sign of their difference
            // for rows whose Vrsta is 1.
            StringBuilder lSql = new StringBuilder("SELECT sno as konto,compid, brojif, sum(duguje) as dug, ");
            lSql.Append("sum(potrazuje) as pot,");
            lSql.Append("sum(duguje)-sum(potrazuje) as razlika,");
            lSql.Append(" (sum(duguje)-sum(potrazuje))*IF(Vrsta=1,-1,1)");
            lSql.Append(" as saldo ");
            lSql.Append("FROM `" + gkTablica + "` ");
            lSql.Append("LEFT JOIN `Banka` ON konto=`Banka`.sifra WHERE (Vrsta=1 OR Vrsta=4) AND konto LIKE @klasa AND Datum<=@datum ");
            lSql.Append("GROUP BY konto, compid, brojif,Vrsta=1");

            DbCommand lCmd = tBilanca.Da.SelectCommand;
            lCmd.CommandText = lSql.ToString();
            // The adapter's SelectCommand is reused on every leave, so old parameters are removed
            // before the two new ones are added.
            lCmd.Parameters.Clear();
            DbParameter lPar = lCmd.CreateParameter();
            lPar.ParameterName = "@klasa";
            // The one-character prefix becomes a LIKE pattern, so every account starting with it
            // matches.
            lPar.Value = textBox1.Text + "%";
            lCmd.Parameters.Add(lPar);
            lPar = lCmd.CreateParameter();
            lPar.ParameterName = "@datum";
            lPar.Value = textBox3.Text;
            lCmd.Parameters.Add(lPar);

            // Clearing first keeps a second leave from appending the same groups again.
            if (Bilanca.Count > 0)  tBilanca.Table.Clear();
            tBilanca.Da.Fill(tBilanca.Table);

            // With no matching ledger rows the user is told and the form closes.
            if (Bilanca.Count == 0)
            {
                Javi.Poruka("Godina " + gkTablica + " je prazna !");
                Close();
                return;
            }

            // Nets each group to one side, rounded to two decimals: dug 150.40 and pot 200.15 give
            // x = -49.75, so pot becomes 49.75 and dug 0; a zero difference leaves both at 0.
            int i = 0;
            for (int j = 0; j < Bilanca.Count; j++)
            {
                i++;
                RowBilanca = Bilanca[j];
                double x = Convert.ToDouble(RowBilanca["dug"]) - Convert.ToDouble(RowBilanca["pot"]);
                x = Math.Round(x, 2);
                RowBilanca.BeginEdit();
                if (x > 0) { RowBilanca["dug"] = x; RowBilanca["pot"] = 0; }
                else { RowBilanca["pot"] = Math.Abs(x); RowBilanca["dug"] = 0; }
                RowBilanca.EndEdit();
            }
            // Ispuni must run after netting, since it picks the side by reading pot and dug.
            Ispuni();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the postings from Bilanca, numbering them from 1 in rbr and skipping balances
        /// of zero. A credit posts to the account itself with textBox2 in brojif; when pot is 0 the
        /// debit is used and the two accounts swap. Account 4000 with pot 49.75 gives konto 4000,
        /// dug 49.75, brojif 3000; a debit of 20 gives konto 3000, brojif 4000, dug 20.
        /// </summary>
        private void Ispuni()
        {
            if (Gk.Count > 0) tGk.Table.Clear();
            int rbr = 0;
            foreach (DataRowView r in Bilanca)
            {
                string konto = r["konto"].ToString();
                string protuKonto = textBox2.Text;
                // The description keeps the original account even when konto is swapped below.
                string opis = "Otvaranje +" + konto;
                double x = Convert.ToDouble(r["pot"]);
                if (x == 0)
                {
                    x = Convert.ToDouble(r["dug"]);
                    protuKonto = konto;
                    konto = textBox2.Text;
                }
                if (x != 0)
                {

                    rbr++;
                    DataRowView row = Gk.AddNew();
                    row.BeginEdit();
                    row["rbr"] = rbr;
                    row["kupdob"] = "D";
                    row["sifra"] = textBox1.Text;
                    row["compid"] = gkTablica;
                    row["vrsta"] = opis;
                    row["konto"] = konto;
                    row["dug"] = x;
                    row["brojif"] = protuKonto;
                    row["komentar"] = Ime.Blank;
                    row["oper"] = User.Op;
                    row.EndEdit();
                }
            }
            // With no rows, focus moves to Exit and Print does nothing.
            if (Gk.Count==0)
            {
                Javi.Poruka("Nema prometa sa prihodno-rashodnom godinom.\nZatvaranje nije potrebno");
                CmdExit.Focus();
            }
        }

        /// <summary>
        /// The report is built straight from the Gk view, so edits made in the grid appear in the
        /// output.
        /// </summary>
        private void CmdPrintClick(object sender, System.EventArgs e)
        {
            if (Gk.Count == 0) return;
            GkTemRep PrnDoc = new GkTemRep(Gk);
            PrnDoc.Naslov.Text = "Bilanca prihoda i rashoda za razdoblje 0-" + textBox1.Text;
            // Reads the first posting row; Print returns above while Gk has none.
            PrnDoc.printDoc.DocumentName = "Zatvaranje G-K " + Gk[0]["sifra"].ToString().Trim();
            if (CmdPrint.Mod == PrinterModEnum.Preview) PrnDoc.Preview();
            else PrnDoc.Print();
            // A PDF copy is produced after preview as well as after print.
            PrnDoc.CreatePdfFile();
            // Saving is enabled only after a print or preview, and only when User.Valid is set.
            CmdSave.Enabled = User.Valid;
            CmdSave.Focus();
        }

        private void CmdSaveClick(object sender, System.EventArgs e)
        {
            // Inserts the posting rows through the TGk adapter, then closes the form.
            tGk.Da.Update(tGk.Table); 
            Close();
        }
		#endregion

    }
}
