/*
 * Builds a modal dialog that computes, shows, prints and saves the period's write-offs of assets
 * for a date range. When the date panel is left, stored write-off rows for the range are loaded;
 * if there are none, Find_Oss builds new rows from the asset table and CalcOtpis computes each
 * amount. SumColumns then writes running totals into every row. DiOtpisRep prints the public Otpis
 * view and the date fields, and ObrazacPozRac writes an XML form from the rows. Saving stores the
 * write-off table and copies each row's end date and remaining balance back onto its asset row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.Xml.Linq;

namespace Altetro
{
    /// <summary>
	/// Opis: Forma za otpis imovine
	/// Sadrzi formu za prikaz i ispis 
	/// </summary>
    public class DiOtpis : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private SaveBtn btnSpremi;
        private myGridView DataGrid;
        private PrintBtn btnIspis;
        private ExitBtn btnOdustani;
        private Panel Panel1;
        private Label Label1;
        private Label lblZa;
        public DateEdit PoDat;
        public DateEdit ZaDat;
        private Panel panNapomena;
        private System.Windows.Forms.HelpProvider hp1;
        private TImovina Oss;
        /// <summary>
        /// View over the whole asset table, sorted by the key column so Find.Find can locate an
        /// asset; Find_Oss also narrows it with a RowFilter, which later lookups see too.
        /// </summary>
        private DataView Find;
        private TOtpis Otpisi;
        /// <summary>
        /// Public because DiOtpisRep binds to it; its rows are exactly what the grid shows, the
        /// report prints and the XML lists.
        /// </summary>
        public DataView Otpis;
        /// <summary>
        /// Shared edit cursor: Find_Oss assigns it before each CalcOtpis call, because CalcOtpis
        /// reads start date, end date and balance from it rather than from its parameter.
        /// </summary>
        private DataRowView NewRow;

        public DiOtpis()
        {
            // The asset table is filled once here, before the form exists; every later lookup and
            // update works on this in-memory copy.
            Oss = new TImovina(); //po novom sorti 
            Oss.Da.Fill(Oss.Table);
            Find = new DataView(Oss.Table);  //ostavio sam po SifraOS
            Find.Sort = aaaaHelper.S003237();
            Otpisi = new TOtpis();
            string[] DisplayCol = new string[] { 
                aaaaHelper.S002120(),aaaaHelper.S001965(),aaaaHelper.S002121(),aaaaHelper.S002081(),
                aaaaHelper.S001966(),aaaaHelper.S002122(),aaaaHelper.S002082(),aaaaHelper.S002123(),
                aaaaHelper.S002124(),aaaaHelper.S002125(),aaaaHelper.S002126(),aaaaHelper.S002083()   };
            Data.AddTableColumns(Otpisi.Table, DisplayCol);
            Otpis = new DataView(Otpisi.Table);
            InitializeComponent();
            this.Text = aaaaHelper.S005970() + User.Naziv + aaaaHelper.S002127();
            hp1.HelpNamespace = User.WebHelp + aaaaHelper.S001965();
            hp1.SetShowHelp(this, true);
            btnIspis.Enabled = User.Valid;
            // Defaults both dates to last year, e.g. running in 2024 gives both fields a fixed
            // prefix followed by 2023; Panel1_Leave checks this same pattern to decide whether
            // saving is allowed.
            int godina = DateTime.Now.Year - 1;
            PoDat.Text = aaaaHelper.S002071() + godina;
            ZaDat.Text = aaaaHelper.S002067() + godina;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnSpremi starts disabled here, and only Panel1_Leave enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSpremi = new SaveBtn();
            this.DataGrid = new myGridView();
            this.btnIspis = new PrintBtn();
            this.btnOdustani = new ExitBtn();
            this.Panel1 = new Panel();
            this.Label1 = new Label();
            this.PoDat = new DateEdit();
            this.ZaDat = new DateEdit();
            this.lblZa = new Label();
            this.panNapomena = new Panel();
            this.hp1 = new HelpProvider();
            ((ISupportInitialize)(this.DataGrid)).BeginInit();
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSpremi
            // 
            this.btnSpremi.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnSpremi.Enabled = false;
            this.btnSpremi.Font = new System.Drawing.Font(aaaaHelper.S003826(), 12F, ((FontStyle) (FontStyle.Regular)), GraphicsUnit.Point, ((byte) (238)));
            this.btnSpremi.Location = new System.Drawing.Point(360, 528);
            this.btnSpremi.Name = aaaaHelper.S000086();
            this.btnSpremi.Size = new System.Drawing.Size(120, 30);
            this.btnSpremi.TabIndex = 2;
            this.btnSpremi.Text = aaaaHelper.S000684();
            this.btnSpremi.Click += new System.EventHandler(this.btnSpremi_Click);
            // 
            // DataGrid
            // 
            this.DataGrid.AdjustWidth = 0;
            this.DataGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.DataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.DataGrid.ColArray = null;
            this.DataGrid.DataMember = aaaaHelper.S002128();
            this.DataGrid.Font = new System.Drawing.Font(aaaaHelper.S003826(), 12F, ((FontStyle) (FontStyle.Regular)), GraphicsUnit.Point, ((byte) (238)));
            this.DataGrid.Location = new System.Drawing.Point(0, 75);
            this.DataGrid.Name = aaaaHelper.S002129();
            this.DataGrid.ReadOnly = true;
            this.DataGrid.Size = new System.Drawing.Size(832, 421);
            this.DataGrid.TabIndex = 2;
            this.DataGrid.TabStop = false;
            // 
            // btnIspis
            // 
            this.btnIspis.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnIspis.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnIspis.Font = new System.Drawing.Font(aaaaHelper.S003826(), 12F, ((FontStyle) (FontStyle.Regular)), GraphicsUnit.Point, ((byte) (238)));
            this.btnIspis.Location = new System.Drawing.Point(130, 530);
            this.btnIspis.Mod = 1;
            this.btnIspis.Name = aaaaHelper.S002130();
            this.btnIspis.PreviewText = aaaaHelper.S002974();
            this.btnIspis.PrintText = aaaaHelper.S004619();
            this.btnIspis.Simplex = false;
            this.btnIspis.Size = new System.Drawing.Size(120, 30);
            this.btnIspis.TabIndex = 1;
            this.btnIspis.Text = aaaaHelper.S002974();
            this.btnIspis.Click += new System.EventHandler(this.btnIspis_Click);
            // 
            // btnOdustani
            // 
            this.btnOdustani.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOdustani.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOdustani.Font = new System.Drawing.Font(aaaaHelper.S003826(), 12F, ((FontStyle) (FontStyle.Regular)), GraphicsUnit.Point, ((byte) (238)));
            this.btnOdustani.Location = new System.Drawing.Point(576, 528);
            this.btnOdustani.Name = aaaaHelper.S002131();
            this.btnOdustani.Size = new System.Drawing.Size(120, 30);
            this.btnOdustani.TabIndex = 3;
            this.btnOdustani.Text = aaaaHelper.S001254();
            this.btnOdustani.Click += new System.EventHandler(this.btnOdustani_Click);
            // 
            // Panel1
            // 
            this.Panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.Panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Panel1.Controls.Add(this.Label1);
            this.Panel1.Controls.Add(this.PoDat);
            this.Panel1.Controls.Add(this.ZaDat);
            this.Panel1.Controls.Add(this.lblZa);
            this.Panel1.Font = new System.Drawing.Font(aaaaHelper.S003826(), 14.25F, ((FontStyle) (FontStyle.Bold)), GraphicsUnit.Point, ((byte) (238)));
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = aaaaHelper.S002132();
            this.Panel1.Size = new System.Drawing.Size(832, 75);
            this.Panel1.TabIndex = 0;
            this.Panel1.Text = aaaaHelper.S002133();
            this.Panel1.Leave += new System.EventHandler(this.Panel1_Leave);
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(1, 1);
            this.Label1.Name = aaaaHelper.S002134();
            this.Label1.Size = new System.Drawing.Size(855, 32);
            this.Label1.TabIndex = 0;
            this.Label1.Text = aaaaHelper.S005970();
            this.Label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PoDat
            // 
            this.PoDat.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.PoDat.Flags = 65536;
            this.PoDat.Location = new System.Drawing.Point(315, 40);
            this.PoDat.MaxLength = 10;
            this.PoDat.Name = aaaaHelper.S002135();
            this.PoDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.PoDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.PoDat.Size = new System.Drawing.Size(105, 29);
            this.PoDat.TabIndex = 2;
            this.PoDat.TextAlign = HorizontalAlignment.Center;
            // 
            // ZaDat
            //
            this.ZaDat.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.ZaDat.Flags = 65536;
            this.ZaDat.Location = new System.Drawing.Point(464, 40);
            this.ZaDat.MaxLength = 10;
            this.ZaDat.Name = aaaaHelper.S002136();
            this.ZaDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.ZaDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ZaDat.Size = new System.Drawing.Size(105, 29);
            this.ZaDat.TabIndex = 3;
            this.ZaDat.TextAlign = HorizontalAlignment.Center;
            // 
            // lblZa
            // 
            this.lblZa.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.lblZa.Location = new System.Drawing.Point(272, 42);
            this.lblZa.Name = aaaaHelper.S002137();
            this.lblZa.Size = new System.Drawing.Size(266, 22);
            this.lblZa.TabIndex = 1;
            this.lblZa.Text = aaaaHelper.S002138();
            // 
            // panNapomena
            // 
            this.panNapomena.Font = new System.Drawing.Font(aaaaHelper.S003826(), 12F, ((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, ((byte)(238)));
            this.panNapomena.Location = new System.Drawing.Point(0, 496);
            this.panNapomena.Name = aaaaHelper.S002139();
            this.panNapomena.Size = new System.Drawing.Size(832, 25);
            this.panNapomena.TabIndex = 8;
            // 
            // DiOtpis
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(832, 566);
            this.Controls.Add(this.panNapomena);
            this.Controls.Add(this.btnSpremi);
            this.Controls.Add(this.DataGrid);
            this.Controls.Add(this.btnIspis);
            this.Controls.Add(this.btnOdustani);
            this.Controls.Add(this.Panel1);
            this.Font = new System.Drawing.Font(aaaaHelper.S003826(), 12F, ((FontStyle) (FontStyle.Regular)), GraphicsUnit.Point, ((byte) (238)));
            this.Name = aaaaHelper.S002140();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.DiOtpis_Load);
            ((ISupportInitialize) (this.DataGrid)).EndInit();
            this.Panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        [STAThread]
        public static DialogResult Run()
        {
            // Shows the dialog modally; btnOdustani carries DialogResult.Cancel, so closing
            // through it returns Cancel.
            DiOtpis MyRform = new DiOtpis();
            return MyRform.ShowDialog();
        }
        private void DiOtpis_Load(object sender, EventArgs e)
        {
            // The grid is bound only long enough to set its columns and attach the sum box, then
            // unbound, so it stays empty until Panel1_Leave loads a range.
            DataGrid.DataSource = Otpis;
            DataGrid.ColArray = new string[] { 
                aaaaHelper.S001612(),aaaaHelper.S003996(),aaaaHelper.S002141(),aaaaHelper.S003966(),
                aaaaHelper.S002142(),aaaaHelper.S001573(),aaaaHelper.S003968(),aaaaHelper.S003967(),
                aaaaHelper.S002143()   };
            DataGrid.SumEditBox(panNapomena);
            DataGrid.DataSource = null;
        }
        private void Panel1_Leave(object sender, EventArgs e)
        {
            // Moving focus to the exit button skips the query, so the dialog can be closed without
            // loading data.
            if (btnOdustani.Focused) return;
            int godina = PoDat.Value.Year;
            // Saving is enabled only when both texts match the constructor's default prefixes with
            // the year of PoDat, i.e. a whole-year range; any other range can be viewed and
            // printed but not saved.
            if (PoDat.Text == aaaaHelper.S002071() + godina && ZaDat.Text == aaaaHelper.S002067() + godina)
            {
                btnSpremi.Enabled = true;
            }
            else
            {
                btnSpremi.Enabled = false;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(aaaaHelper.S000810());
            sb.Append(aaaaHelper.S000921());
            sb.Append(aaaaHelper.S001085());
            // The two date texts are placed into the query as typed.
            sb.Append(aaaaHelper.S001509() + PoDat.Text + aaaaHelper.S002144() + ZaDat.Text + aaaaHelper.S002145());
            sb.Append(aaaaHelper.S002146());
            sb.Append(aaaaHelper.S000923());
            Otpisi.Da.SelectCommand.CommandText = sb.ToString();
            // Clearing first keeps a second leave of the panel from appending the same rows again.
            if (Otpisi.Table.Rows.Count > 0) Otpisi.Table.Clear();
            Otpisi.Da.Fill(Otpisi.Table);
            // Rows already stored for this range are only shown and saving is switched off; with
            // none stored, new rows are computed from the assets.
            if (Otpis.Count > 0)  
            {      
                btnSpremi.Enabled = false;  
            }
            else
            {
                Find_Oss();
            }
            // Runs on both paths, so the last row always holds the totals before any print or XML
            // export.
            SumColumns();
            DataGrid.DataSource = Otpis;
            // Moves to the last row, the one holding the totals.
            if (Otpis.Count > 0)
                DataGrid.CurrentCell = DataGrid[0, Otpis.Count - 1];
        }

        /// <summary>
        /// For each asset passing the date filter, adds a new write-off row that copies its fields.
        /// The start date is the asset's stored date plus one day. The end date is ZaDat unless the
        /// asset's own date column falls inside the range, e.g. range 01.01 to 31.12 with 15.06 in
        /// that column ends the row on 15.06. Rows go only into the in-memory table until
        /// btnSpremi_Click saves them.
        /// </summary>
        private void Find_Oss()// ulazim u edit svaki put
        {
            Find.RowFilter = aaaaHelper.S002147() + PoDat.Text + aaaaHelper.S002148() + ZaDat.Text + aaaaHelper.S003885();
            foreach (DataRowView Fnd in Find)
            {
                NewRow = Otpis.AddNew();
                NewRow.BeginEdit();
                NewRow[aaaaHelper.S003237()] = Fnd[aaaaHelper.S003237()];
                NewRow[aaaaHelper.S000516()] = Fnd[aaaaHelper.S000516()];
                NewRow[aaaaHelper.S001700()] = Fnd[aaaaHelper.S001700()];
                NewRow[aaaaHelper.S002149()] = Fnd[aaaaHelper.S002149()];
                NewRow[aaaaHelper.S002150()] = Fnd[aaaaHelper.S002150()];
                NewRow[aaaaHelper.S001580()] = Fnd[aaaaHelper.S001580()];
                NewRow[aaaaHelper.S003238()] = Fnd[aaaaHelper.S003238()];
                NewRow[aaaaHelper.S002151()] = Convert.ToDateTime(Fnd[aaaaHelper.S002152()]).AddDays(1);
                NewRow[aaaaHelper.S002153()] = ZaDat.Value;
                NewRow[aaaaHelper.S002154()] = Fnd[aaaaHelper.S002154()];

                if (Convert.ToDateTime(Fnd[aaaaHelper.S002154()]) >= PoDat.Value && Convert.ToDateTime(Fnd[aaaaHelper.S002154()]) <= ZaDat.Value)
                {
                    NewRow[aaaaHelper.S002153()] = Fnd[aaaaHelper.S002154()];
                }
                NewRow[aaaaHelper.S002155()] = Fnd[aaaaHelper.S002155()];
                CalcOtpis(Fnd);
                NewRow.EndEdit();
            }
        }

        /// <summary>
        /// Counts months from mj1 to mj2: mj1 is 0 unless the start date is after PoDat, in which
        /// case it is the start month; mj2 is the month of the end date. The amount is base times
        /// rate / 100 times (mj2 - mj1) / 12, rounded to 2 decimals, and capped at the balance.
        /// Example: base 12000, rate 20, start 01.04 and end 31.12 gives 12000*20/100*8/12 = 1600.
        /// With a balance of 1000 it becomes 1000, leaving 0. A start on or before PoDat counts all
        /// 12 months, giving 2400.
        /// </summary>
        private double CalcOtpis(DataRowView dr) //dataRow iz Oss - imovina 
        {
            double Iznos;
            int mj1 = 0;
            int mj2 = 12;
            if (Convert.ToDateTime(NewRow[aaaaHelper.S002151()]) > PoDat.Value)
            {
                mj1 = Convert.ToDateTime(NewRow[aaaaHelper.S002151()]).Month;
            }

            mj2 = Convert.ToDateTime(NewRow[aaaaHelper.S002153()]).Month;
            // An end month at or before the start month gives a zero amount instead of a negative
            // one.
            if (mj2 > mj1)
            {
                Iznos = Math.Round(
                    (Convert.ToDouble(dr[aaaaHelper.S002149()]) * Convert.ToDouble(dr[aaaaHelper.S001580()]) / 100 * (mj2 - mj1) / 12), 2);
            }
            else
            {
                Iznos = 0;
            }
            double Stanje = Convert.ToDouble(NewRow[aaaaHelper.S002155()]);
            if (Iznos > Stanje) Iznos = Stanje;
            NewRow[aaaaHelper.S001966()] = Iznos;
            NewRow[aaaaHelper.S002156()] = Stanje - Iznos;
            NewRow.EndEdit();
            return Iznos;
        }
        /// <summary>
        /// Stores cumulative sums of four columns in each row, in the view's order, e.g. amounts
        /// 100, 250, 50 become 100, 350, 400. The last row therefore carries the period totals that
        /// the grid selection, the report and ObrazacPozRac use.
        /// </summary>
        private void SumColumns()
        {
            double s1, s2, s3, s4;
            s1 = 0;
            s2 = 0;
            s3 = 0;
            s4 = 0;
            foreach (DataRowView dr in Otpis)
            {
                dr.BeginEdit();
                s1 += Convert.ToDouble(dr[aaaaHelper.S002149()]);
                dr[aaaaHelper.S002118()] = s1;
                s2 += Convert.ToDouble(dr[aaaaHelper.S002155()]);
                dr[aaaaHelper.S002119()] = s2;
                s3 += Convert.ToDouble(dr[aaaaHelper.S001966()]);
                dr[aaaaHelper.S001582()] = s3;
                s4 += Convert.ToDouble(dr[aaaaHelper.S002156()]);
                dr[aaaaHelper.S002157()] = s4;
                dr.EndEdit();
            }
        }
        private void btnIspis_Click(object sender, EventArgs e)
        {
            // Shows a preview or prints, depending on the button's mode; the PDF file is created
            // in both cases.
            DiOtpisRep rep = new DiOtpisRep(this);
            if (btnIspis.Mod == PrinterModEnum.Preview)
            {
                rep.Preview();
            }
            else
            {
                rep.Print();
            }
            rep.CreatePdfFile();
            // After printing, focus goes to the save button when saving is allowed, otherwise to
            // the exit button. The XML form is written on every print that has rows.
            if (btnSpremi.Enabled)
            {
                btnSpremi.Focus();
            }
            else
            {
                btnOdustani.Focus();
            }
            ObrazacPozRac(); //ispis xml poreske
        }
        //upadte baze i osnovnog sredstva
        private void btnSpremi_Click(object sender, EventArgs e)
        {
            // Write-off rows are stored first; then each asset is found by key in Find. Because
            // Find still carries Find_Oss's RowFilter, an asset outside that filter is not found
            // (k is -1) and is skipped. A found asset gets the row's end date in the column from
            // which Find_Oss later derives the next start (plus one day), and the remaining amount
            // as its balance. This chains the next period onto this one.
            Otpisi.Da.Update(Otpisi.Table);
            Find.Sort = aaaaHelper.S003237();
            foreach (DataRowView otp in Otpis)
            {
                string SifraOS = otp[aaaaHelper.S003237()].ToString();
                int k = Find.Find(SifraOS);
                if (k > -1)
                {
                    NewRow = Find[k];
                    NewRow.BeginEdit();
                    NewRow[aaaaHelper.S002152()] = otp[aaaaHelper.S002153()];
                    NewRow[aaaaHelper.S002155()] = otp[aaaaHelper.S002156()];
                    NewRow.EndEdit();
                }
            }
            // The asset table is written only after all matched rows have been edited.
            Oss.Da.Update(Oss.Table);
            btnOdustani.Focus();
        }
        private void ObrazacPozRac()
        {
            // Takes the last row because, after SumColumns, it holds the totals for the whole
            // period. With no rows there is nothing to report and no form is written.
            if (Otpis.Count == 0) return;
            DataRowView dRow = Otpis[Otpis.Count - 1];
            // The root element, its metadata and header come from Data helpers, and the period
            // totals come from the last row. The chained Element calls below require the header to
            // contain those nested elements; otherwise Element returns null and the call throws.
            XNamespace aml = XNamespace.Get(aaaaHelper.S002158());
            XDocument document = new XDocument(
                new XDeclaration(aaaaHelper.S003934(), aaaaHelper.S003935(), aaaaHelper.S002128()),
                new XComment(aaaaHelper.S002159()),
                 new XElement(aml + aaaaHelper.S002161(), new XAttribute(aaaaHelper.S002993(), aaaaHelper.S002162()), new XAttribute(aaaaHelper.S003934(), aml),
                     Data.GetMetapodaci(aaaaHelper.S002163(), aaaaHelper.S002128()), Data.GetZaglavlje(aml, PoDat.Value, ZaDat.Value),
                     new XElement(aml + aaaaHelper.S002164(),
                         new XElement(aml + aaaaHelper.S002174()),
                         new XElement(aml + aaaaHelper.S002165(), Udf.NumPointSep(Convert.ToDouble(dRow[aaaaHelper.S002118()]))),
                         new XElement(aml + aaaaHelper.S002166(), Udf.NumPointSep(Convert.ToDouble(dRow[aaaaHelper.S002119()]))),
                         new XElement(aml + aaaaHelper.S002167(), Udf.NumPointSep(Convert.ToDouble(dRow[aaaaHelper.S001582()]))),
                         new XElement(aml + aaaaHelper.S002168(), Udf.NumPointSep(Convert.ToDouble(dRow[aaaaHelper.S002157()])))
                         )));
            document.Element(aml + aaaaHelper.S002161()).Element(aml + aaaaHelper.S002169()).Element(aml + aaaaHelper.S002170()).Add(
                new XElement(aml + aaaaHelper.S004668(), Udf.TelFotmat(User.Tel, 0)), new XElement(aml + aaaaHelper.S002171(), User.Email),
                new XElement(aml + aaaaHelper.S002172(), User.Djelatnost));
            document.Element(aml + aaaaHelper.S002161()).Element(aml + aaaaHelper.S002169()).Element(aml + aaaaHelper.S002173()).Remove();

            XElement Tijelo = document.Element(aml + aaaaHelper.S002161()).Element(aml + aaaaHelper.S002164()).Element(aml + aaaaHelper.S002174());
            // Serial numbers start at 1 and rise by one per row, in the view's order.
            int rbr = 1;
            foreach (DataRowView drv in Otpis) // table svih otpisa
            {
                string Olikvidirana = aaaaHelper.S002128();
                DateTime Olikvidacija = Convert.ToDateTime(drv[aaaaHelper.S002154()]);
                // A date is written only when it lies strictly between two fixed bounds; otherwise
                // the element gets the default text set just above.
                if (Olikvidacija > Convert.ToDateTime(aaaaHelper.S002175()) && Olikvidacija < Convert.ToDateTime(aaaaHelper.S002176()))
                {
                    Olikvidirana = Olikvidacija.ToString(aaaaHelper.S002177());
                }
                Tijelo.Add(new XElement(aml + aaaaHelper.S002178(),
                    new XElement(aml + aaaaHelper.S002179(), rbr++.ToString()),
                    new XElement(aml + aaaaHelper.S002911(), drv[aaaaHelper.S000516()].ToString().Trim()),
                    new XElement(aml + aaaaHelper.S002180(), drv[aaaaHelper.S002795()].ToString().Trim()), //Naziv
                    new XElement(aml + aaaaHelper.S002181(), Convert.ToDateTime(drv[aaaaHelper.S001700()]).ToString(aaaaHelper.S002177())),
                    new XElement(aml + aaaaHelper.S002182(), Udf.NumPointSep(Convert.ToDouble(drv[aaaaHelper.S002149()]))), //Nabavna
                    new XElement(aml + aaaaHelper.S002183(), Udf.NumPointSep(Convert.ToDouble(drv[aaaaHelper.S002155()]))),  //Pocetni iznos
                    new XElement(aml + aaaaHelper.S002184(), Convert.ToInt16(drv[aaaaHelper.S002150()])),  //Pokrenut
                    new XElement(aml + aaaaHelper.S002185(), Convert.ToInt16(drv[aaaaHelper.S001580()])), //StopaAmor.Pdv
                    new XElement(aml + aaaaHelper.S002186(), Udf.NumPointSep(Convert.ToDouble(drv[aaaaHelper.S001966()]))), //otpis
                    new XElement(aml + aaaaHelper.S002187(), Udf.NumPointSep(Convert.ToDouble(drv[aaaaHelper.S002156()]))),
                    new XElement(aml + aaaaHelper.S002188(), Convert.ToInt16(drv[aaaaHelper.S003238()]).ToString(aaaaHelper.S004236())),  //Mjesecno
                    new XElement(aml + aaaaHelper.S002189(), Olikvidirana)    //likvid    
                     )
                    );
            }
            string tip = aaaaHelper.S002190();
            // Substring(6) takes the date text from its seventh character on; it throws when the
            // text is shorter than six characters.
            string FilePath = Udf.GetArhivaDir(tip, ZaDat.Text.Substring(6)) + aaaaHelper.S005965();
            document.Save(FilePath);
        }
        private void btnOdustani_Click(object sender, EventArgs e)
        {
            Close();
        }
    } //end of class DiOtpis
    /// <summary>
    /// A landscape report over the form's Otpis view with a drawn raster; the title and column
    /// layout are fixed in the constructor, and the PDF goes to the archive directory.
    /// </summary>
    public class DiOtpisRep : StandardReport
    {
        private DiOtpis OtpDlg;  //form calling report
        public DiOtpisRep(DiOtpis Rform)  //constructor
        {
            Landscape = true;
            drawRaster = true;
            OtpDlg = Rform;
            string PdfName = aaaaHelper.S001148();
            PdfFilePath = Udf.GetArhivaDir(aaaaHelper.S002191()) + PdfName;
            dataView = OtpDlg.Otpis;
            InitializeComponents();
            ColumnHeader.Font = new System.Drawing.Font(aaaaHelper.S003826(), 8, FontStyle.Regular);
            ColumnHeader.Height = 55;
            ColumnHeader.LabelMultiLine = true;
            //               0         1          2            3            4         5        6        7        8
            Columns = new string[] { aaaaHelper.S002192(), aaaaHelper.S002193(), aaaaHelper.S002194(), aaaaHelper.S002195(), aaaaHelper.S002196(), aaaaHelper.S002197(), aaaaHelper.S002198(), aaaaHelper.S002199(), aaaaHelper.S002200() };
            PageFooter.Height = 120;
            Font fnt = new System.Drawing.Font(aaaaHelper.S003826(), 8, FontStyle.Regular);
            SumaryBand.Height = 120;
            // Widths for the label block in the summary band; the zero entry gives that slot no
            // width.
            int[] colW = new int[] { 400, 30, 300, 40, 0, 100, 250 };
            string[] TekstB5 = new string[] { aaaaHelper.S002201(), aaaaHelper.S005379(), aaaaHelper.S002202(), aaaaHelper.S002203() };
            SumaryBand.LabelsBlok(TekstB5, colW, fnt, null);
        }

        private void InitializeComponents()
        {
            // The title uses the year of PoDat, and the subtitle shows both date texts as typed.
            int god = OtpDlg.PoDat.Value.Year;
            this.Naslov.Text = aaaaHelper.S002204() + god + aaaaHelper.S002205();
            pNaslov.Text = aaaaHelper.S002206() + OtpDlg.PoDat.Text + aaaaHelper.S002207() + OtpDlg.ZaDat.Text;
        }

        /// <summary>
        /// Draws a frame from just below the header down to the bottom of the summary band and
        /// prints the current date and time at its bottom-left. It then draws one vertical line at
        /// each column's left edge, moving right by that column's width.
        /// </summary>
        protected override void DrawRasterLine(System.Drawing.Printing.PrintPageEventArgs ev)
        {
            int CurX = ev.MarginBounds.Left;
            int CurY = bandY; //ssekcija ispod detailaraeae
            int Y2 = lineY;   //zapocni odmah ispod headera
            int Y5 = CurY + sumaryH; //Y koo podloge-summnareae
            int Y3 = ev.MarginBounds.Top + 50;

            Y3 = Y2;
            ev.Graphics.DrawRectangle(pen, CurX, Y3, bandW, Y5 - Y3);

            Font fntT = new System.Drawing.Font(aaaaHelper.S003826(), FontSiz-1, FontStyle.Italic);
            DrawLabel(DateTime.Now.ToString(), CurX, Y5 - 10, 50, 10, fntT, ev);  //datum u podnozju
            fntT.Dispose();

            Y5 -= sumaryH;
            bool FlagPrintLineUp = true;
            for (int i = 0; i < Columns.Length; i++)
            {
                // Width comes from the fourth part of the column definition; if that part is
                // missing or not a number, the third part is used.
                string[] strArr = Columns[i].Split(aaaaHelper.S001603().ToCharArray());
                int ColW;
                try
                {
                    ColW = Convert.ToInt16(strArr[3]);
                }
                catch
                {
                    ColW = Convert.ToInt16(strArr[2]);
                }
                // A column with more than four parts, and the column right after it, get lines
                // down to the summary bottom; any other column stops at bandY. Example: part
                // counts 3, 5, 3, 3 give short, long, long, short. The first column is short
                // because Y5 starts at CurY.
                if (strArr.Length > 4)
                {
                    FlagPrintLineUp = true;
                    Y5 = CurY + sumaryH;
                }
                else if (FlagPrintLineUp)
                {
                    FlagPrintLineUp = false; //pokupio podatke iz headera

                }
                else
                {
                    Y5 = CurY;
                }
                ev.Graphics.DrawLine(pen, CurX, Y3, CurX, Y5);
                CurX += ColW;
            }
        }
    }
}
