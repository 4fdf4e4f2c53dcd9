/*
 * Dialog that adds or edits one account in the chart of accounts held by TKonto. Leaving the code
 * box looks the code up, opens a new row if none exists and starts editing it; CmdOkClick copies
 * code and description into that row and writes the table back. Run opens it over a freshly loaded
 * table, while AddNew opens it over a caller's table and returns the saved code, or blank on
 * cancel.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

#endregion

namespace Altetro
{
    public class KontoId : Form
    {
        #region   Internal Variables
		private IContainer components=null;

        private Label  LabOpis;
        private Label  LabSifra;
        private TextBox   tbxOpis;
        private SaveBtn   CmdOk;
        private ExitBtn   CmdExit;
        private TextBox   tbxSifra;
        private HelpProvider HelpProvider1;
        private TKonto tKonto;      //Tbl Konto
        private DataView Konto;	       //Dataview
        /// <summary>
        /// Row being edited, set by FormLeave and written by CmdOkClick.
        /// </summary>
        private DataRowView Row;
        private MyToolTip toolTip;
        /// <summary>
        /// Description picked with F3, used only when FormLeave opens a new row.
        /// </summary>
        private string mOpis;

        #endregion

        public KontoId()
        {
            tKonto = new TKonto();
            Konto = new DataView(tKonto.Table);
            InitializeComponent();
            this.Text = Ime.Firma + User.Naziv + "-- Konto";
            HelpProvider1.HelpNamespace = User.WebHelp + "tables/konto.htm"; 
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LabSifra = new System.Windows.Forms.Label();
            this.LabOpis = new System.Windows.Forms.Label();
            this.tbxOpis = new System.Windows.Forms.TextBox();
            this.tbxSifra = new System.Windows.Forms.TextBox();
            this.HelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.CmdOk = new Altetro.SaveBtn();
            this.CmdExit = new Altetro.ExitBtn();
            this.toolTip = new MyToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.LabSifra.Location = new System.Drawing.Point(101, 25);
            this.LabSifra.Name = "label1";
            this.LabSifra.Size = new System.Drawing.Size(173, 24);
            this.LabSifra.TabIndex = 0;
            this.LabSifra.Text = "Sifra konta";
            // 
            // label2
            // 
            this.LabOpis.Location = new System.Drawing.Point(33, 72);
            this.LabOpis.Name = "label2";
            this.LabOpis.Size = new System.Drawing.Size(47, 19);
            this.LabOpis.TabIndex = 1;
            this.LabOpis.Text = "Opis";
            // 
            // textBox1
            // 
            this.tbxOpis.Location = new System.Drawing.Point(80, 68);
            this.tbxOpis.MaxLength = 40;
            this.tbxOpis.Name = "opis";
            this.tbxOpis.Size = new System.Drawing.Size(420, 26);
            this.tbxOpis.TabIndex = 1;
            // 
            // textBox2
            // 
            this.tbxSifra.Location = new System.Drawing.Point(297, 24);
            this.tbxSifra.MaxLength = 10;
            this.tbxSifra.Name = "tbxSifra";
            this.tbxSifra.Size = new System.Drawing.Size(92, 26);
            this.tbxSifra.TabIndex = 0;
            this.tbxSifra.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip( this.tbxSifra, "Zbog potpune sigurnosti koristiti oznaku koja nije vec upotrebljavana" );
            this.tbxSifra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
            this.tbxSifra.Leave += new System.EventHandler(this.FormLeave);
            // 
            // CmdOk
            // 
            this.CmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CmdOk.Font = new System.Drawing.Font("Arial",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.CmdOk.Location = new System.Drawing.Point(92, 112);
            this.CmdOk.Name = "CmdOk";
            this.CmdOk.Size = new System.Drawing.Size(120, 30);
            this.CmdOk.TabIndex = 3;
            this.CmdOk.Text = "Unos";
            this.CmdOk.Click += new System.EventHandler(this.CmdOkClick);
            // 
            // CmdExit
            // 
            this.CmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CmdExit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.CmdExit.Location = new System.Drawing.Point(324, 112);
            this.CmdExit.Name = "CmdExit";
            this.CmdExit.Size = new System.Drawing.Size(120, 30);
            this.CmdExit.TabIndex = 4;
            this.CmdExit.Text = "Izlaz";
            this.toolTip.AutomaticDelay= 6000;
            this.toolTip.AutoPopDelay = 60000;
            this.toolTip.InitialDelay=10;
            this.toolTip.IsBalloon=true;
            this.toolTip.ReshowDelay=10;
            // 
            // konto_id
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(532, 161);
            this.Controls.Add(this.LabSifra);
            this.Controls.Add(this.tbxOpis);
            this.Controls.Add(this.tbxSifra);
            this.Controls.Add(this.CmdOk);
            this.Controls.Add(this.CmdExit);
            this.Controls.Add(this.LabOpis);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "KontoId";
            this.HelpProvider1.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KontoId";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Main
        [STAThread]
        public static DialogResult Run()
        {
            KontoId form = new KontoId();
            // The constructor leaves the table empty, so Run fills it and replaces the view.
            form.tKonto.Da.Fill(form.tKonto.Table);
            form.Konto = new DataView(form.tKonto.Table);
            form.Konto.Sort = "konto";
            // Pre-fills the code box only when account 777 already exists.
            form.Konto.RowFilter = "konto='777'";
            if (form.Konto.Count > 0) form.tbxSifra.Text = form.Konto[0]["konto"].ToString();
            return form.ShowDialog();
        }

        public static string AddNew(TKonto refTKonto, string mKonto)
        {
            string s = Ime.Blank;
            KontoId f = new KontoId();
            // Uses the caller's table, so the saved row lands in the table the caller passed in.
            f.tKonto = refTKonto;
            f.Konto = new DataView(f.tKonto.Table);
            f.tbxSifra.Text = mKonto;
            if (f.ShowDialog() == DialogResult.OK) s = f.tbxSifra.Text;
            return s;
        }
        #endregion

        #region Events
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            //Traži u kontnom planu
            if (e.KeyCode == Keys.F2) tbxSifra.Text = KontoTrazi.Run(new DataView(tKonto.Table));
            //Dodaj AOP konto
            if (e.KeyCode == Keys.F3)
            {
                // The picker returns "code:description"; the description is cut to 40 characters
                // to match tbxOpis.MaxLength. Nothing chosen leaves the code as it was.
                string[] mAop = NoviKontoTrazi.Run().Split(':');
                if (mAop.Length < 2) return;
                tbxSifra.Text = mAop[0].Trim();
                mOpis = Udf.MaxLength(mAop[1], 40);
            }
        }

        private void FormLeave(object sender, System.EventArgs e)
        {
            if (CmdExit.Focused) return;
            if (tbxSifra.Text == Ime.Blank)
            {
                Javi.Poruka("Sifra ne smije biti prazna !");
                tbxSifra.Focus();
                return;
            }
            // Quotes are doubled so a code with an apostrophe stays a valid filter literal.
            Konto.RowFilter = "konto='" + tbxSifra.Text.Replace("'", "''") + "'";
            if (Konto.Count == 0)
            {
                // With no match, the row pending from AddNew is the only row in the filtered view,
                // so index 0 is the right row in both cases.
                Row = Konto.AddNew();
            }
            Row = Konto[0];
            Row.BeginEdit();
            // A new row gets the description from F3; an existing row shows its own.
            if (Row.IsNew)
            {
                tbxOpis.Text = mOpis;
            }
            else tbxOpis.Text = Row["opis"].ToString();
        }

        private void CmdOkClick(object sender, System.EventArgs e)
        {
            // Row exists only after FormLeave has run for tbxSifra with a code in it.
            if (tbxSifra.Text == Ime.Blank) { tbxSifra.Focus(); return; }
            Row["konto"] = tbxSifra.Text;
            Row["sifra"] = tbxSifra.Text;
            Row["opis"] = tbxOpis.Text;
            Row["naziv"] = tbxOpis.Text;
            Row.EndEdit();
            // konto and sifra get the same code, opis and naziv the same text; DialogResult OK is
            // what makes AddNew return the code.
            tKonto.Da.Update(tKonto.Table);
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion
    }
}
