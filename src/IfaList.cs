/*
 * Lists received and issued invoices for a date range and a type picked in a combo box, prints
 * that list, and opens related screens from a menu. The constructor adds extra columns to the TIfa
 * table, fills the combo from that table's _IDVRD column, and sets the dates to the working year.
 * Leaving the filter panel runs ReloadTable, which queries IRAZDJELA1, numbers the rows, fills
 * derived columns and rebuilds the grid and sum boxes. IfaListRep reads the form's public Ifa,
 * PoDat, ZaDat, cBox and Grid.ColArray, so a printout reflects whatever the last reload left
 * there.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text;

namespace Altetro
{
	/// <summary>
	/// Summary description for IfaList.
	/// </summary>
	public class IfaList : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public myGridView Grid;
		private System.Windows.Forms.Panel Uvjet;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lb1;
		public System.Windows.Forms.ComboBox cBox;
		private PrintBtn cmdIspis;
		private ExitBtn cmdOdstampa;
		public DateEdit ZaDat;
		public DateEdit PoDat;
		private MyToolTip ToolTip1;
		private System.Windows.Forms.Panel sumaPanel;
		private System.Windows.Forms.HelpProvider helpProvider1;

		private TIfa tIfa;
		/// <summary>
		/// View over tIfa.Table that both the grid and the printed report read, so rows computed in
		/// ReloadTable appear in both.
		/// </summary>
		public DataView Ifa;
		/// <summary>
		/// Year text taken from ZaDat, used only in the empty-result message.
		/// </summary>
		private string Odabrano;
        /// <summary>
        /// Full grid column list; ReloadTable replaces Grid.ColArray with a reduced copy of it but
        /// keeps this array unchanged.
        /// </summary>
        private string[] polja;

		public IfaList()
		{
            tIfa = new TIfa();
            Ifa = new DataView(tIfa.Table);
            // KIOSN, named in the "AS KIOSN" entry, is read by ReloadTable, so that column must
            // exist in the table before any reload.
            string[] stupci = { "IRBR", "_TIP", "DVvrsta", "DVbroj", "DVdat", "KPnaziv", "KPadresa", "KPbrojTel", "KPbrojFax", "KPbroj", "_IDVRD", "KIBVP", "KIPOR", "(KIBVP-KIPOR)AS KIOSN ", "KIPRIHOD", "KIOSLO", "KIUKUPNO", "KIUKUPNO-(KIBVP-KIPOR)AS PPPDV", 
            "DVbroj2", "DVpdat", "KPzi", "BRISANO", "DVBL7", "DVBL8", "DVBL9", "DVBL10", "DVBL11", "PPRIHOD", "PPRASHOD", "PPOSN" }; 
            // Runs before InitializeComponent and FormatirajGrid so the columns exist when the
            // grid is bound and when _IDVRD's "lista" property is read below.
            Data.AddTableColumns(tIfa.Table, stupci);
			InitializeComponent();
            this.Text = GT.Module + User.Naziv + GT.Edit;
            helpProvider1.HelpNamespace = User.WebHelp + "dokumenti/klik.html";
            helpProvider1.SetShowHelp(this, true);

            // The range defaults to the whole working year; the end is then capped at today, so
            // with today inside User.Godina the range ends today.
            PoDat.Text = "1.1." + User.Godina;
            ZaDat.Text = "31.12." + User.Godina;
            if (ZaDat.Value > DateTime.Now) ZaDat.Value = DateTime.Now;

            // The combo's SelectedIndex, not its text, is later put into the query, so the
            // position of each entry matters; selecting index 0 assumes the list has at least one
            // entry.
            string[] Vrd = (string[])this.tIfa.Table.Columns["_IDVRD"].ExtendedProperties["lista"];

            cBox.Items.AddRange(Vrd);
            cBox.SelectedIndex = 0; 

            FormatirajGrid();

		}

		/// <summary>
		/// Sets the header font, binds the view and builds sum boxes for the full column list;
		/// ReloadTable repeats the last steps with a reduced list.
		/// </summary>
		private void FormatirajGrid()
		{
			Grid.ColumnHeadersDefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8F,  FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(238)));
			Grid.DataSource = Ifa;
			//polja
            polja = new string[] { "IRBR", "DVbroj", "DVdat", "KPnaziv", "KPadresa", "KPbrojTel", "KPbrojFax", "KPbroj", "KIBVP", "KIPOR", "KIOSN", "KIPRIHOD", "KIOSLO", "PPRIHOD", "PPRASHOD", "KIUKUPNO", "KIZA" };
			Grid.ColArray = polja;
		    Grid.SumEditBox(sumaPanel);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Grid = new Altetro.myGridView();
            this.Uvjet = new System.Windows.Forms.Panel();
            this.ZaDat = new Altetro.DateEdit();
            this.PoDat = new Altetro.DateEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.lb1 = new System.Windows.Forms.Label();
            this.cBox = new System.Windows.Forms.ComboBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ToolTip1 = new Altetro.MyToolTip(this.components);
            this.sumaPanel = new System.Windows.Forms.Panel();
            this.cmdIspis = new Altetro.PrintBtn();
            this.cmdOdstampa = new Altetro.ExitBtn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.Uvjet.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.AdjustWidth = 0;
            this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.Grid.ColArray = null;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeight = 24;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Grid.Location = new System.Drawing.Point(0, 72);
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowHeadersWidth = 25;
            this.Grid.RowTemplate.Height = 24;
            this.Grid.Size = new System.Drawing.Size(1120, 418);
            this.Grid.TabIndex = 1;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView_DoubleClick);
            // 
            // Uvjet
            // 
            this.Uvjet.Controls.Add(this.ZaDat);
            this.Uvjet.Controls.Add(this.PoDat);
            this.Uvjet.Controls.Add(this.label2);
            this.Uvjet.Controls.Add(this.lb1);
            this.Uvjet.Controls.Add(this.cBox);
            this.Uvjet.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Uvjet.ForeColor = System.Drawing.SystemColors.Desktop;
            this.Uvjet.Location = new System.Drawing.Point(0, 5);
            this.Uvjet.Name = "Uvjet";
            this.Uvjet.Size = new System.Drawing.Size(1120, 67);
            this.Uvjet.TabIndex = 0;
            this.Uvjet.Validated += new System.EventHandler(this.ReloadTable);
            // 
            // ZaDat
            // 
            this.ZaDat.Day = 1;
            this.ZaDat.Flags = 65536;
            this.ZaDat.Location = new System.Drawing.Point(729, 32);
            this.ZaDat.MaxLength = 10;
            this.ZaDat.Month = 1;
            this.ZaDat.Name = "ZaDat";
            this.ZaDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.ZaDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ZaDat.Size = new System.Drawing.Size(98, 29);
            this.ZaDat.TabIndex = 1;
            this.ZaDat.Text = "__.__.____";
            this.ZaDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ZaDat.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.ZaDat.Year = 2007;
            // 
            // PoDat
            // 
            this.PoDat.Day = 1;
            this.PoDat.Flags = 65536;
            this.PoDat.Location = new System.Drawing.Point(593, 32);
            this.PoDat.MaxLength = 10;
            this.PoDat.Month = 1;
            this.PoDat.Name = "PoDat";
            this.PoDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.PoDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.PoDat.Size = new System.Drawing.Size(100, 29);
            this.PoDat.TabIndex = 0;
            this.PoDat.Text = "__.__.____";
            this.PoDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PoDat.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.PoDat.Year = 2007;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(561, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(272, 30);
            this.label2.TabIndex = 6;
            this.label2.Text = "Od datuma              Do datuma";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb1
            // 
            this.lb1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lb1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lb1.Location = new System.Drawing.Point(0, 0);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(1024, 32);
            this.lb1.TabIndex = 0;
            this.lb1.Text = "Popis primljenih i izdanih računa";
            this.lb1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cBox
            // 
            this.cBox.Location = new System.Drawing.Point(217, 32);
            this.cBox.Name = "cBox";
            this.cBox.Size = new System.Drawing.Size(336, 30);
            this.cBox.TabIndex = 2;
            this.cBox.TabStop = false;
            // 
            // ToolTip1
            // 
            this.ToolTip1.AutomaticDelay = 6000;
            this.ToolTip1.AutoPopDelay = 60000;
            this.ToolTip1.InitialDelay = 10;
            this.ToolTip1.IsBalloon = true;
            this.ToolTip1.ReshowDelay = 10;
            // 
            // sumaPanel
            // 
            this.sumaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sumaPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.sumaPanel.Location = new System.Drawing.Point(0, 488);
            this.sumaPanel.Name = "sumaPanel";
            this.sumaPanel.Size = new System.Drawing.Size(1115, 24);
            this.sumaPanel.TabIndex = 14;
            // 
            // cmdIspis
            // 
            this.cmdIspis.BackColor = System.Drawing.SystemColors.Control;
            this.cmdIspis.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdIspis.Location = new System.Drawing.Point(272, 520);
            this.cmdIspis.Mod = 0;
            this.cmdIspis.Name = "cmdIspis";
            this.cmdIspis.PreviewText = "&Pregled";
            this.cmdIspis.PrintText = "&Ispiši";
            this.cmdIspis.Simplex = false;
            this.cmdIspis.Size = new System.Drawing.Size(120, 30);
            this.cmdIspis.TabIndex = 2;
            this.cmdIspis.Text = "&Ispiši";
            this.cmdIspis.Click += new System.EventHandler(this.IspisIfa);
            // 
            // cmdOdstampa
            // 
            this.cmdOdstampa.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOdstampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdOdstampa.Location = new System.Drawing.Point(728, 520);
            this.cmdOdstampa.Name = "cmdOdstampa";
            this.cmdOdstampa.Size = new System.Drawing.Size(120, 30);
            this.cmdOdstampa.TabIndex = 3;
            this.cmdOdstampa.Text = "&Zatvori";
            // 
            // IfaList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(1119, 566);
            this.Controls.Add(this.sumaPanel);
            this.Controls.Add(this.cmdIspis);
            this.Controls.Add(this.cmdOdstampa);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.Uvjet);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "IfaList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.Uvjet.ResumeLayout(false);
            this.Uvjet.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion


	    /// <summary>
	    /// Shows the list modally; the close button carries DialogResult.Cancel, so closing with it
	    /// returns Cancel.
	    /// </summary>
	    [STAThread]
		public static DialogResult Run()
		{
		    IfaList DBIfaList = new IfaList();
		    return DBIfaList.ShowDialog();
        }

        /// <summary>
        /// Wired to Uvjet.Validated, so it runs when focus leaves the filter panel rather than on a
        /// button click.
        /// </summary>
        private void ReloadTable(object sender, EventArgs e)
        {
            // When focus has moved onto the close button, no query runs, so the dialog can be
            // closed without reloading.
            if (this.cmdOdstampa.Focused) return;
            // The start date may not precede 1 January of the working year; e.g. Godina 2024 and
            // PoDat 15.12.2023 shows a message and returns focus to PoDat.
            if (PoDat.Value < Convert.ToDateTime(User.Godina + "-01-01"))
            {
                Javi.Poruka(2, "Datum OD mora biti u tekućoj godini");
                PoDat.Focus();
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            tIfa.Table.Clear();
            // Text from the seventh character on; for "31.12.2024" that is "2024".
            Odabrano = ZaDat.Text.Substring(6);

            StringBuilder sb1 = new StringBuilder("SELECT DVIDDOK, DVIDPAR, DVIDZ, DVIDDOKPRE, DVNETO, DVNETOUB, DVPPPDV, DVMPORV, DVMPOR,");
            sb1.Append("DVPOR, DVPRUPOR, DVPOREZR, DVPOSLOV, DVMKNJIZ, DVBROZIR, DVBL, DVSIFRA, DVDEVBT, DVDEVTEC, DVVRSPRP, DVCIJPRP, DVTXT, ");
            sb1.Append(" DVDATDOS, DVSTAVKA, DVVRDOK, DVBROJ, DVDATED, DVDATVAL, DVDATDOSP, DVDPOR, DVPLACEN, DVNACPLAC, DVJEDEV, DVMODPLA,");
            sb1.Append("DVSIFPLA, DVZIRO, DVPNBROJ, DVVEZA, DVKARTICA, DVIMADOK, DVVP, DVPKDOK, DVSKRATI, DVKNJIZI, DVBUDZETKOR,");
            sb1.Append("DVVRNAL, DVDATDOST, PDIDDOK, PDIDTI, PDRBR, PDSIFRA, PDCIJENA, PDKOLICINA, PDRAB, PDPOREZ, PDTIPPOR, PDPOR,");
            sb1.Append("PDPOR1, PDPOR2, PDPOR3, PDPPPDV, PDPPPDV1, PDPPPDV2, PDPPPDV3, PDPDV1, PDPDV2, PDNABCI, PDBPRODAJNA, PDBNABAVNA, PDMARZA, PDALFAPOR,");
            sb1.Append("PDVRIJEDNOST, PDBRDOK, PDIZNOS, PDNABAVNA, PDKOL, KPIDPAR, KPIDMJ, KPIDZUP, KPIDTRG, KPNAZIV, KPDATUMUPX, KPADRESA, ");
            sb1.Append("KPPBROJ, KPMJESTO, KPZUPANIJA, KPPBR, KPBROJTEL, KPE_MAIL, KPFZB, KPVODITELJ, KPIBAN, KPSKROJ, KPJOPPS,KPBROJFAX, ");
            sb1.Append("KPOB, KPZI, KPZR, KPAKTIVAN, KPBROJOBV, KPOPISOBV, KPDULOB, KPBL, KPMDAT, KPMSIFRA, KPCHDATUM, KPCHKORISNIK ");
            // Dates go in as parameters while the combo index is concatenated as an integer; @Od
            // fills both the first and third arguments.
            sb1.Append(" FROM IRAZDJELA1(@Od,@PoDat,@Od,@ZaDat," + cBox.SelectedIndex + " )");
            System.Data.Common.DbCommand cmd = (System.Data.Common.DbCommand)tIfa.Da.SelectCommand;
            cmd.CommandText = sb1.ToString();
            // Clearing is needed because the adapter's command is reused on every reload and would
            // otherwise keep the previous parameters.
            cmd.Parameters.Clear();
            System.Data.Common.DbParameter pOd = cmd.CreateParameter();
            pOd.ParameterName = "@Od";
            // @Od is always 1 January of the working year, whatever PoDat holds.
            pOd.Value = new DateTime(User.Godina, 1, 1);
            cmd.Parameters.Add(pOd);
            System.Data.Common.DbParameter pPoDat = cmd.CreateParameter();
            pPoDat.ParameterName = "@PoDat";
            pPoDat.Value = PoDat.Value;
            cmd.Parameters.Add(pPoDat);
            System.Data.Common.DbParameter pZaDat = cmd.CreateParameter();
            pZaDat.ParameterName = "@ZaDat";
            pZaDat.Value = ZaDat.Value;
            cmd.Parameters.Add(pZaDat);

            if (Ifa.Count > 0) tIfa.Table.Clear();
            tIfa.Da.Fill(tIfa.Table);
            // With no rows, the grid stays empty, the sum panel is not rebuilt, and focus goes to
            // the close button.
            if (Ifa.Count == 0)
            {
                Javi.Poruka(0, Odabrano + " nema evidentiranih ulaznih i izlaznih računa");
                cmdOdstampa.Focus();
                return;
            }

            string[] VRSTA = (string[])this.tIfa.Table.Columns["_IDVRD"].ExtendedProperties["lista"];

            for (int i = 0; i < Ifa.Count; i++)
            {
                DataRowView rowView = Ifa[i];

                // Row numbers follow the view's current order, starting at 1.
                rowView["IRBR"] = (i + 1);
                if (Convert.ToDouble(rowView["DVBL"]) != 0)
                {
                    // DVBL is copied into one of DVBL7 to DVBL11 by _IDVRD plus 7; e.g. _IDVRD 2
                    // writes DVBL9. Only _IDVRD values 0 to 4 name a column in the table.
                    string pole = "DVBL" + (Convert.ToInt16(rowView["_IDVRD"]) + 7);
                    rowView[pole] = rowView["DVBL"];
                }
                double bruto = Convert.ToDouble(rowView["KIBVP"]);
                double porez = Convert.ToDouble(rowView["KIPOR"]);
                double osnovica = Convert.ToDouble(rowView["KIOSN"]);
                // Derived amounts rounded to two places; e.g. KIBVP 100 gives PPRIHOD 2000, KIPOR
                // 13 gives PPRASHOD 100, KIOSN 25 gives PPOSN 100.
                rowView["PPRIHOD"] = Math.Round((bruto / 0.05), 2);
                rowView["PPRASHOD"] = Math.Round((porez / 0.13), 2);
                rowView["PPOSN"] = Math.Round((osnovica / 0.25), 2);
            }
            // Columns and sum boxes are torn down and rebuilt because the column list is
            // recomputed from the view's last row after SumaryFieldFill; 1100 is passed as the
            // width argument.
            this.Grid.SumaryFieldFill(Ifa);
            Grid.Columns.Clear();
            this.sumaPanel.Controls.Clear();
            Grid.ColArray = myReport.ReduceZeroCol(polja, Ifa[Ifa.Count - 1], 1100);
            Grid.SumEditBox(this.sumaPanel);
            // Puts the current cell in the first column of the last row, then hands focus to the
            // print button.
            Grid.CurrentCell = Grid[0, Ifa.Count - 1];
            cmdIspis.Focus();
        }

        private void GridView_DoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Loads the document with the clicked row's DVIDDOK into a VIfaEkran table and passes
            // that table's first row to IfaEkran.Run.
            IfaEkran.Run(new DataView(new VIfaEkran(Ifa[e.RowIndex]["DVIDDOK"]).Table)[0]);
        }


        private void IspisIfa(object sender, EventArgs e)
        {
            // The report is built from the form's current state; after preview or print the PDF
            // file is created as well.
            BookReport Rt = new IfaListRep(this);
            if (cmdIspis.Mod == PrinterModEnum.Preview) Rt.Preview();
            else Rt.Print();
            Rt.CreatePdfFile();
        }

    }

    //********************* ispis popisa
    public class IfaListRep : BookReport
    {
        IfaList Rform;
        public IfaListRep(IfaList Rform)
        {
            this.ColumnHeader.Height = 55;
            this.DetailBand.Height = 15;
            this.Rform = Rform;
            this.dataView = Rform.Ifa;
            this.Naslov.Text = "Popis primljenih i izdanih računa";
            this.Naslov.Top = 2;
            // ttlPage is set only when the start date text begins with "31.12".
            if (Rform.PoDat.Text.Substring(0, 5) == "31.12") ttlPage = true;
            string UPath = @"Arhiva\Smistitemp\";
            // Only a ZaDat text starting with "1.1.20" gives the whole-year title and keeps the
            // Arhiva\Smistitemp folder; e.g. "31.12.2024" takes the period branch with title
            // "<type> Za period <from> - <to>" and the Flsmisteji folder.
            if (Rform.ZaDat.Text.Substring(0, 5) == "1.1.20") this.pNaslov.Text = Rform.cBox.Text + " u " + Rform.ZaDat.Value.Year + ". godini";
            else
            {
                this.pNaslov.Text = Rform.cBox.Text + " Za period " + Rform.PoDat.Text + " - " + Rform.ZaDat.Text;
                UPath = "Flsmisteji\\";
            }
            this.pNaslov.Top = 24;
            // The file name is the subtitle text itself, so whatever characters the combo entry
            // and dates contain end up in the path.
            PdfFilePath = Udf.GetArhivaDir(UPath) + "\\" + this.pNaslov.Text; // ime .pdf filea koji se kreira
            prvaStranica = NaslovRep.Naslovnica(this.Naslov.Text, this.pNaslov.Text, Landscape);
            this.IndexBand.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular);
            // Labels are matched to this column list by position in ColumnHeaderSet, so the header
            // follows whichever reduced list the last reload produced.
            Columns = Rform.Grid.ColArray;
            ColumnHeaderSet();
        }
        
        /// <summary>
        /// Walks the header labels left to right: l is the running x, l2 the start of a group and
        /// lin2 how far labels sit below a spanning caption. Each caption is added as an extra
        /// label with a frame.
        /// </summary>
        public void ColumnHeaderSet()
        {
            string[] txt = new string[] { "Šifra", "BROJ DOKUMENTA", "DATUM Ula/Izd", "NAZIV PARTNERA", "ADRESA", "TELEFON", "TELEFAX", "ŽIRO-RAČUN", 
            "BRUTO VRIJEDNOST U PPPDV", "PRETHODNI POREZ", "OSNOVICA", "PRIHOD / DEVIZE", "OSLOBODJENO", "IZNOS OSLOBODJENO|RAZLIKA PDV-a DJ.-OSLOB.", 
                  "UKUPNO U PLAĆANJU U DOMAĆOJ VALUTI", "RAZLIKA PDV-a DJEL. - OSLOBODJ." };

            ColumnHeader.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular);
            int l = 0; int l2 = l; int lin2 = 0;
            for (int i = 0; i < txt.Length; i++)
            {
                ReportLabel lb = ColumnHeader.Labels[i];
                lb.Text = txt[i];
                switch (i)
                {
                    // Example with widths 30, 60 and 50 for the first three labels: here l is 30,
                    // so l2 becomes 30; at i 2 l is 90, and the "BROJ DOKUMENTA" caption spans x
                    // 30 with width 90+50-30 = 110 and height 16.
                    case 1: l2 = l; lin2 = 16; break;
                    case 2: ReportLabel lb2 = new ReportLabel(txt[1], 1);
                        lb2.Frame = new Rectangle(l2, 0, l + lb.Width - l2, lin2); lb2.DrawFrame = true; ColumnHeader.Labels.Add(lb2); break;
                    case 3: l2 = l; break;
                    case 4: ReportLabel lb3 = new ReportLabel(txt[3], 1);
                        lb3.Frame = new Rectangle(l2, 0, l + lb.Width - l2, lin2); lb3.DrawFrame = true; ColumnHeader.Labels.Add(lb3); break;
                    // Labels 5 reach the full band height; from label 6 on, lin2 is 16 again, so
                    // later labels start 16 px down.
                    case 5: lin2 = 0; break;
                    case 6: l2 = l; lin2 = 16; break;
                    case 16:
                        ReportLabel anb = new ReportLabel("ULAZNI RAČUNI", 1);
                        anb.Frame = new Rectangle(l2, 0, l - l2, lin2); anb.DrawFrame = true; ColumnHeader.Labels.Add(anb);
                        ReportLabel anb2 = new ReportLabel("IZLAZNI RAČUNI", 1);
                                anb2.Frame = new Rectangle(l, 0, bandW - l, lin2); anb2.DrawFrame = true; ColumnHeader.Labels.Add(anb2);
                                l2 = l; lin2 = 35;
                        break;
                    case 18:
                        ReportLabel l15 = new ReportLabel(txt[14], 1);
                        l15.Frame = new Rectangle(l2, 16, l - l2, 18); l15.DrawFrame = true; ColumnHeader.Labels.Add(l15);
                        l2 = l; break;
                    case 20:
                        ReportLabel l17 = new ReportLabel(txt[16], 1);
                        l17.Frame = new Rectangle(l2, 16, l - l2, 18); l17.DrawFrame = true; ColumnHeader.Labels.Add(l17);
                        ReportLabel l17d = new ReportLabel(txt[17], 1);
                        l17d.Frame = new Rectangle(l, 16, bandW - l, 18); l17d.DrawFrame = true; ColumnHeader.Labels.Add(l17d); break;
                    case 17: break;
                    case 19: break;
                }
                // Each label is pushed below any caption and shortened by the same amount, so its
                // bottom stays at the band's bottom.
                lb.Top = lin2;
                lb.Height = ColumnHeader.Height - lin2;
                l += lb.Width;
            }
        }

        /// <summary>
        /// Draws the band's bottom line, the print date in the footer, and one vertical separator
        /// at the left edge of each header label, moving x by that label's width.
        /// </summary>
        protected override void DrawRasterLine(PrintPageEventArgs ev)
        {
            strFormat.Alignment = StringAlignment.Far;
            int x = ev.MarginBounds.Left;
            int dno = bandY;
            int y1 = lineY;
            int y2 = dno - PageFooter.Height;
            // w is 16 and w1 is 18, the steps by which separator tops move down.
            int w = 13 + 3, w1 = 15 + 3;
            ev.Graphics.DrawLine(pen, x, dno, x + bandW, dno);
            Font ft = new Font("Microsoft Sans Serif", 7F, FontStyle.Italic);
            DrawLabel(System.DateTime.Now.ToString("dd.MM.yyyy"), x, dno + PageFooter.Height - 10, 50, 10, ft, ev);

            int l = 0;

            foreach (ReportLabel lb in ColumnHeader.Labels)
            {
                l++;
                switch (l)
                {
                    // The first and sixth separators run down through the footer; from the second
                    // on, the rest stop at the band bottom.
                    case 1: y2 = dno + PageFooter.Height; break;
                    case 2: y2 = dno; break;
                    // From the third separator on, tops start 16 px lower, and from the
                    // seventeenth another 18 px lower; e.g. lineY 100 gives 116, then 134.
                    case 3: y1 += w; break;
                    case 6: y2 = dno + PageFooter.Height; break;
                    case 17: y1 += w1; break;
                    case 4: break;
                    case 5: break;
                }
                ev.Graphics.DrawLine(pen, x, y1, x, y2);
                x += lb.Width;
            }
            // Closes the right edge from lineY down to the last y2 chosen in the loop.
            ev.Graphics.DrawLine(pen, x, lineY, x, y2);
        }

    }

    /// <summary>
    /// Menu whose item order is the AddRange order, with the nested KupMenu Nabv last.
    /// </summary>
    public class IfaMenu : ToolStripMenuItem
    {
        private ToolStripMenuItem Znfa;
        private ToolStripMenuItem Fakt;
        private ToolStripMenuItem Upis;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem Izda;
        private ToolStripMenuItem Knpl;
        private ToolStripMenuItem Ukup;
        private ToolStripMenuItem RevF;
        private ToolStripMenuItem Popi;
        private ToolStripMenuItem Kupl;
        private ToolStripSeparator toolStripMenuItem2;
        private bool RO;
        private KupMenu Nabv = new KupMenu();

        public IfaMenu()
        {
            Znfa = new ToolStripMenuItem();
            Fakt = new ToolStripMenuItem();
            Upis = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            Izda = new ToolStripMenuItem();
            Knpl = new ToolStripMenuItem();
            Ukup = new ToolStripMenuItem();
            RevF = new ToolStripMenuItem();
            Popi = new ToolStripMenuItem();
            Kupl = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            DropDownItems.AddRange(new ToolStripItem[]{
                 Znfa, Fakt, Upis, toolStripMenuItem1, Izda, Knpl, RevF, Popi, Kupl, Ukup, toolStripMenuItem2, Nabv});

            this.Text = "IFa - Ulazni i Izlazni računi";

            Znfa.Text = "Zaprimanje ulaznog računa";
            Znfa.Click += new EventHandler(Znfa_Click);
            // Znfa stays visible only when User.Oib equals this literal.
            if (User.Oib != "00000000000") Znfa.Visible = false;

            Fakt.Text = "Izdavanje računa";
            Fakt.Click += new EventHandler(Fakt_Click);

            Upis.Text = "Upisnik Prihoda";
            Upis.Click += new EventHandler(Upis_Click);

            Izda.Text = "Izdani računi za period";
            Izda.Click += new EventHandler(Izda_Click);
            Izda.Visible = false;

            Knpl.Text = "Kniga tekućih izvoda";
            Knpl.Click += new EventHandler(Knpl_Click);

            Ukup.Text = "Knjiga ulaznih računa";
            Ukup.Image = Udf.GetImageFromResx("Gijs/GijsSlika");
            Ukup.Click += new EventHandler(Ukup_Click);
            Ukup.Visible = false;

            RevF.Text = "Revers za sitnu nabavu";
            RevF.Click += new EventHandler(RevF_Click);

            Popi.Text = "Popis ulaznih i izlaznih računa";
            Popi.Click += new EventHandler(Popi_Click);

            Kupl.Text = "Popis primljenih i izdanih računa";
            Kupl.Click += new EventHandler(Kupl_Click);
        }

        /// <summary>
        /// Disables only Znfa, Fakt and Upis and passes the flag to Nabv; the other entries stay
        /// enabled.
        /// </summary>
        public bool ReadOnly { get { return RO; } set { RO = value; Znfa.Enabled = !RO; Fakt.Enabled = !RO; Upis.Enabled = !RO; Nabv.ReadOnly = RO; } }

        private void Znfa_Click(object sender, EventArgs e)
        {
            IfaFakAuto.Run();
        }

        private void Fakt_Click(object sender, EventArgs e)
        {
            IfaFak.Run();
        }

        private void Upis_Click(object sender, EventArgs e)
        {
            IfaUpis.Run();
        }

        private void Izda_Click(object sender, EventArgs e)
        {
        }

        private void Knpl_Click(object sender, EventArgs e)
        {
            IfaOtv.Run();
        }

        private void Ukup_Click(object sender, EventArgs e)
        {

        }

        private void RevF_Click(object sender, EventArgs e)
        {
            IfaKup.Run();
        }

        private void Popi_Click(object sender, EventArgs e)
        {
            IfaRevOtv.Run();
        }

        private void Kupl_Click(object sender, EventArgs e)
        {
            // The list dialog's DialogResult is not used.
            IfaList.Run();
        }
    }// end Menu
    public class IfaTrazi : DokTrazi
    {
        public IfaTrazi()
        {
        }

        /// <summary>
        /// Shows the search dialog modally over the given view and returns Slog as read after the
        /// dialog closes.
        /// </summary>
        [STAThreadAttribute]
        public static int Run(DataView Ifa, string Naziv)
        {
            IfaTrazi dbArtikl = new IfaTrazi();
            dbArtikl.Text = "Promjena podatka " + Naziv;
            dbArtikl.dv = Ifa;
            dbArtikl.ShowDialog();
            return dbArtikl.Slog;
        }

        protected override void DokumentSet()
        {
            // Column names used by the DokTrazi base for this search.
            repColumns = new string[] { "IRBR", "DVIDZ", "DVBROJ", "DVDATED", "DVTXT", "DVNETOUB" };
        }
    }
}
