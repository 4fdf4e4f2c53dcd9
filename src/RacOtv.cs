/*
 * Shows a date-dependent list of unpaid invoices, narrows it to one partner, computes per-partner
 * running totals and grand totals, and books a payment against a single invoice. The abstract base
 * holds the grid, the total boxes and the payment panel. UraOtv and IfaOtv supply the query
 * through Datum_Validated and the target table through Zatvorit_Click. On Load the grid is bound
 * to Racuni and Datum_Validated refills the table, then SumaryFieldFill and CBoxItems run.
 * RacOtvRep reads the form's view, partner selection and total boxes to print or preview a report
 * and write a PDF.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Subclasses must assign Racuni in their constructor, because RacOtv_Load binds the grid to it
	/// and iterates it through the overridden Datum_Validated.
	/// </summary>
	public abstract class RacOtv : Form
	{
		private System.ComponentModel.IContainer components;
		protected Altetro.myGridView Grid;
		private Altetro.PrintBtn PrintBtn;
		private Altetro.ExitBtn ExitBtn;
		private System.Windows.Forms.Panel Panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.ComboBox CBox;
		private System.Windows.Forms.Panel Panel1;
		private System.Windows.Forms.Label label3;
		public Altetro.NumEdit TotRAZLIKA;
		public Altetro.NumEdit TotPLACENO;
		public Altetro.NumEdit TotIZNOS;
		private System.Windows.Forms.Label label8;
		protected System.Windows.Forms.HelpProvider Help;
		protected System.Windows.Forms.Panel PnZat;
		private System.Windows.Forms.Label label6;
		protected Altetro.DateEdit DATPLA;
		protected Altetro.NumEdit PLACENO;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label ZLabel;
		private Altetro.ProcesBtn Zatvorit;
		
		private System.Windows.Forms.Button ZatButton;
		
		public Altetro.DateEdit Datum;
		public DataView Racuni;
		/// <summary>
		/// The invoice picked by the last double-click, handed to ZatRac by the Zatvorit_Click
		/// overrides.
		/// </summary>
		protected DataRowView row;
		/// <summary>
		/// Subclasses set this to "URA" or "IFA"; RacOtvRep uses it for the title, the column set
		/// and the archive folder name.
		/// </summary>
		public string Vrsta = "RAC";
		public RacOtv()
		{
			InitializeComponent();
			this.Text =  "Otvorene stavke prema dobavljacima na dan "+User.Naziv;
			Help.HelpNamespace = User.WebHelp + "ofor_2otvorenestavkeprema...p.htm";
			// The handler gives every cell the same tooltip text as it is formatted.
			Grid.CellFormatting +=  new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
			
			// These widths replace the designer's 130.
			TotIZNOS.Width  = 100;
			TotPLACENO.Width   = 100;
			Datum.Value = System.DateTime.Now;
		}
		
		private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "SlutnitabeleinformeisekvalitetnoAlatkojenicesortiratipaisume";
		}
		
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Panel2 = new System.Windows.Forms.Panel();
			this.Datum = new Altetro.DateEdit();
			this.CBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.TotPLACENO = new Altetro.NumEdit();
			this.TotIZNOS = new Altetro.NumEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.TotRAZLIKA = new Altetro.NumEdit();
			this.label8 = new System.Windows.Forms.Label();
			this.Help = new System.Windows.Forms.HelpProvider();
			this.PnZat = new System.Windows.Forms.Panel();
			this.ZatButton = new System.Windows.Forms.Button();
			this.ZLabel = new System.Windows.Forms.Label();
			this.Zatvorit = new Altetro.ProcesBtn();
			this.label6 = new System.Windows.Forms.Label();
			this.DATPLA = new Altetro.DateEdit();
			this.PLACENO = new Altetro.NumEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.Grid = new Altetro.myGridView();
			this.PrintBtn = new Altetro.PrintBtn();
			this.ExitBtn = new Altetro.ExitBtn();
			this.Panel2.SuspendLayout();
			this.Panel1.SuspendLayout();
			this.PnZat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// Panel2
			// 
			this.Panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Panel2.Controls.Add(this.Datum);
			this.Panel2.Controls.Add(this.CBox);
			this.Panel2.Controls.Add(this.label2);
			this.Panel2.Controls.Add(this.label1);
			this.Panel2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Panel2.ForeColor = System.Drawing.Color.Blue;
			this.Panel2.Location = new System.Drawing.Point(0, 0);
			this.Panel2.Name = "Panel2";
			this.Panel2.Size = new System.Drawing.Size(762, 75);
			this.Panel2.TabIndex = 0;
			this.Panel2.Text = "Panel2";
			// 
			// Datum
			// 
			this.Datum.Day = 1;
			this.Datum.Flags = 0;
			this.Datum.Location = new System.Drawing.Point(512, 7);
			this.Datum.Month = 1;
			this.Datum.Name = "Datum";
			this.Datum.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.Datum.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.Datum.Size = new System.Drawing.Size(100, 29);
			this.Datum.TabIndex = 1;
			this.Datum.TabStop = false;
			this.Datum.Text = "26.04.2006";
			this.Datum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Datum.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.Datum.Year = 2000;
			this.Datum.Validated += new System.EventHandler(this.Datum_Validated);
			// 
			// CBox
			// 
			this.CBox.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.CBox.Items.AddRange(new object[] {
			"SVI"});
			this.CBox.Location = new System.Drawing.Point(250, 38);
			this.CBox.Name = "CBox";
			this.CBox.Size = new System.Drawing.Size(313, 27);
			this.CBox.TabIndex = 3;
			this.CBox.SelectedIndexChanged += new System.EventHandler(this.CBox_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label2.Location = new System.Drawing.Point(190, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "FIRMA :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(1, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(759, 31);
			this.label1.TabIndex = 0;
			this.label1.Text = "LISTA RACUNA IZ GLAVNE KNJIGE";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Panel1
			// 
			this.Panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.Panel1.Controls.Add(this.TotPLACENO);
			this.Panel1.Controls.Add(this.TotIZNOS);
			this.Panel1.Controls.Add(this.label3);
			this.Panel1.Controls.Add(this.TotRAZLIKA);
			this.Panel1.Controls.Add(this.label8);
			this.Panel1.Location = new System.Drawing.Point(0, 496);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(754, 24);
			this.Panel1.TabIndex = 3;
			// 
			// TotPLACENO
			// 
			this.TotPLACENO.DisplayMask = "999,999,999.99";
			this.TotPLACENO.Location = new System.Drawing.Point(481, 0);
			this.TotPLACENO.MaxLength = 13;
			this.TotPLACENO.Name = "TotPLACENO";
			this.TotPLACENO.Size = new System.Drawing.Size(130, 26);
			this.TotPLACENO.TabIndex = 16;
			this.TotPLACENO.TabStop = false;
			this.TotPLACENO.Text = "0.00";
			this.TotPLACENO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TotPLACENO.Value = 0;
			// 
			// TotIZNOS
			// 
			this.TotIZNOS.DisplayMask = "999,999,999.99";
			this.TotIZNOS.Location = new System.Drawing.Point(380, 0);
			this.TotIZNOS.MaxLength = 13;
			this.TotIZNOS.Name = "TotIZNOS";
			this.TotIZNOS.Size = new System.Drawing.Size(130, 26);
			this.TotIZNOS.TabIndex = 15;
			this.TotIZNOS.TabStop = false;
			this.TotIZNOS.Text = "0.00";
			this.TotIZNOS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TotIZNOS.Value = 0;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(308, 1);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 23);
			this.label3.TabIndex = 17;
			this.label3.Text = "UKUPNO :";
			// 
			// TotRAZLIKA
			// 
			this.TotRAZLIKA.BackColor = System.Drawing.Color.Khaki;
			this.TotRAZLIKA.DisplayMask = "999,999,999.99";
			this.TotRAZLIKA.Location = new System.Drawing.Point(639, 0);
			this.TotRAZLIKA.MaxLength = 13;
			this.TotRAZLIKA.Name = "TotRAZLIKA";
			this.TotRAZLIKA.Size = new System.Drawing.Size(104, 26);
			this.TotRAZLIKA.TabIndex = 12;
			this.TotRAZLIKA.TabStop = false;
			this.TotRAZLIKA.Text = "0.00";
			this.TotRAZLIKA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TotRAZLIKA.Value = 0;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(589, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 23);
			this.label8.TabIndex = 13;
			this.label8.Text = "SALDO";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PnZat
			// 
			this.PnZat.BackColor = System.Drawing.Color.AliceBlue;
			this.PnZat.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PnZat.Controls.Add(this.ZatButton);
			this.PnZat.Controls.Add(this.ZLabel);
			this.PnZat.Controls.Add(this.Zatvorit);
			this.PnZat.Controls.Add(this.label6);
			this.PnZat.Controls.Add(this.DATPLA);
			this.PnZat.Controls.Add(this.PLACENO);
			this.PnZat.Controls.Add(this.label4);
			this.PnZat.Location = new System.Drawing.Point(176, 242);
			this.PnZat.Name = "PnZat";
			this.PnZat.Size = new System.Drawing.Size(406, 139);
			this.PnZat.TabIndex = 2;
			this.PnZat.Visible = false;
			// 
			// ZatButton
			// 
			this.ZatButton.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ZatButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ZatButton.ImageIndex = 0;
			this.ZatButton.Location = new System.Drawing.Point(242, 100);
			this.ZatButton.Name = "ZatButton";
			this.ZatButton.Size = new System.Drawing.Size(120, 30);
			this.ZatButton.TabIndex = 4;
			this.ZatButton.Text = "Odustani";
			this.ZatButton.Click += new System.EventHandler(this.ZatButton_Click);
			// 
			// ZLabel
			// 
			this.ZLabel.Font = new System.Drawing.Font("Verdana", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ZLabel.Location = new System.Drawing.Point(2, 7);
			this.ZLabel.Name = "ZLabel";
			this.ZLabel.Size = new System.Drawing.Size(401, 22);
			this.ZLabel.TabIndex = 3;
			this.ZLabel.Text = "ZATVARANJE POJEDINACNOG RACUNA";
			this.ZLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Zatvorit
			// 
			this.Zatvorit.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Zatvorit.Location = new System.Drawing.Point(45, 100);
			this.Zatvorit.Name = "Zatvorit";
			this.Zatvorit.Size = new System.Drawing.Size(120, 30);
			this.Zatvorit.TabIndex = 2;
			this.Zatvorit.Text = "Knjizi";
			this.Zatvorit.Click += new System.EventHandler(this.Zatvorit_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(25, 68);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(71, 19);
			this.label6.TabIndex = 0;
			this.label6.Text = "DATUM    ";
			// 
			// DATPLA
			// 
			this.DATPLA.Day = 1;
			this.DATPLA.Flags = 65536;
			this.DATPLA.Location = new System.Drawing.Point(117, 65);
			this.DATPLA.MaxLength = 10;
			this.DATPLA.Month = 1;
			this.DATPLA.Name = "DATPLA";
			this.DATPLA.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.DATPLA.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DATPLA.Size = new System.Drawing.Size(87, 26);
			this.DATPLA.TabIndex = 1;
			this.DATPLA.Text = "26.04.2006";
			this.DATPLA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DATPLA.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.DATPLA.Year = 2007;
			// 
			// PLACENO
			// 
			this.PLACENO.DisplayMask = "999,999,999.99";
			this.PLACENO.Location = new System.Drawing.Point(224, 37);
			this.PLACENO.MaxLength = 15;
			this.PLACENO.Name = "PLACENO";
			this.PLACENO.Size = new System.Drawing.Size(93, 26);
			this.PLACENO.TabIndex = 0;
			this.PLACENO.Text = "0.00";
			this.PLACENO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PLACENO.Value = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(25, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(351, 19);
			this.label4.TabIndex = 1;
			this.label4.Text = "ISKNJIZENI IZNOS U KUNAMA :";
			// 
			// Grid
			// 
			this.Grid.AdjustWidth = 0;
			this.Grid.AllowUserToAddRows = false;
			this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.Grid.ColArray = null;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.ColumnHeadersHeight = 24;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
			this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.Grid.EnableHeadersVisualStyles = false;
			this.Grid.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Grid.Location = new System.Drawing.Point(0, 75);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.RowHeadersWidth = 25;
			this.Grid.Size = new System.Drawing.Size(762, 421);
			this.Grid.TabIndex = 1;
			this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_DoubleClick);
			// 
			// PrintBtn
			// 
			this.PrintBtn.BackColor = System.Drawing.SystemColors.Control;
			this.PrintBtn.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PrintBtn.Location = new System.Drawing.Point(160, 530);
			this.PrintBtn.Mod = 0;
			this.PrintBtn.Name = "PrintBtn";
			this.PrintBtn.PreviewText = "Pregled";
			this.PrintBtn.PrintText = "Ispisi";
			this.PrintBtn.Simplex = false;
			this.PrintBtn.Size = new System.Drawing.Size(120, 30);
			this.PrintBtn.TabIndex = 4;
			this.PrintBtn.Text = "Ispisi";
			this.PrintBtn.Click += new System.EventHandler(this.IspisButton_Click);
			// 
			// ExitBtn
			// 
			this.ExitBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ExitBtn.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ExitBtn.Location = new System.Drawing.Point(500, 530);
			this.ExitBtn.Name = "ExitBtn";
			this.ExitBtn.Size = new System.Drawing.Size(120, 30);
			this.ExitBtn.TabIndex = 5;
			this.ExitBtn.Text = "Odustani";
			// 
			// RacOtv
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(762, 573);
			this.Controls.Add(this.PnZat);
			this.Controls.Add(this.Panel1);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.PrintBtn);
			this.Controls.Add(this.ExitBtn);
			this.Controls.Add(this.Panel2);
			this.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "RacOtv";
			this.Help.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.RacOtv_Load);
			this.Panel2.ResumeLayout(false);
			this.Panel2.PerformLayout();
			this.Panel1.ResumeLayout(false);
			this.Panel1.PerformLayout();
			this.PnZat.ResumeLayout(false);
			this.PnZat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// ColArray is set after binding, then the first query runs with today's date from the
		/// constructor.
		/// </summary>
		private void RacOtv_Load(object sender, System.EventArgs e)
		{
			Grid.DataSource = Racuni;
			Grid.ColArray = new string[] {"OSOBA","BRDOK","OPIS","IZNOS","PLACENO","DATUM","SALDO"};
			Datum_Validated(Datum, e);
		}
		
		protected virtual void Datum_Validated(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Duplicates are skipped only when they follow each other, so one entry per partner needs
		/// Racuni sorted by OPIS, as the subclass queries do. Rows A, A, B give svi, A, B. Clear
		/// leaves no selection, so setting index 0 raises SelectedIndexChanged and resets the
		/// filter and totals.
		/// </summary>
		protected void CBoxItems(string svi)
		{
			CBox.Items.Clear();
			
			string prethodni = svi;
			CBox.Items.Add(svi);
			foreach(DataRowView row in Racuni)
			{
				string naziv = row["OPIS"].ToString();
				if(naziv != prethodni)
				{
					prethodni = naziv;
					CBox.Items.Add(prethodni);
				}
			}
			CBox.SelectedIndex = 0;
		}
		
		/// <summary>
		/// Index 0 (the "all" entry) keeps every row with a non-empty OPIS. Otherwise the filter is
		/// an exact match, with quotes doubled for the filter syntax.
		/// </summary>
		private void CBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(CBox.SelectedIndex > 0)
			{
				Racuni.RowFilter = "OPIS = '"+CBox.Items[CBox.SelectedIndex].ToString().Replace("'", "''")+"'";
			}else
			{
				Racuni.RowFilter = "OPIS <> ''";
			}
			
			SumaryFieldFill();
			Grid.DataSource = Racuni;
		}
		
		/// <summary>
		/// Walks only the rows visible through the current filter, in view order. For each row it
		/// writes SALDO = IZNOS − PLACENO. It also writes running partner sums, which restart
		/// whenever OPIS changes. Example: A(100,40), A(50,0), B(30,30) gives SALDO 60, 50, 0,
		/// SUMSALDO 60, 110, 0 and TotRAZLIKA 110.
		/// </summary>
		protected void SumaryFieldFill()
		{
			// With no rows the three total boxes are cleared, so no earlier sums stay shown.
			if(Racuni.Count == 0) { TotIZNOS.Value = TotPLACENO.Value = TotRAZLIKA.Value = 0; return; }
			
			double totIznos = 0.0;
			double totPlaceno = 0.0;
			double totSaldo = 0.0;
			double sumIznos = 0.0;
			double sumPlaceno = 0.0;
			double sumSaldo = 0.0;
			string partner = Racuni[0]["OPIS"].ToString();
			foreach(DataRowView row in Racuni)
			{
				double Iznos   = Convert.ToDouble(row["IZNOS"]);
				double Placeno = Convert.ToDouble(row["PLACENO"]);
				double Saldo   = Iznos - Placeno;
				
				row["SALDO"] = Saldo;
				
				DateTime datum   = Convert.ToDateTime(row["DATUM"]);
				// Age in days is written only for past dates; otherwise TJDANA keeps the value
				// from the query.
				if(DateTime.Now > datum) 
				{
					row["TJDANA"] = (System.DateTime.Now - datum).Days;
				}
				
				if(row["OPIS"].ToString() != partner)
				{
					sumIznos = 0.0;
					sumPlaceno = 0.0;
					sumSaldo = 0.0;
					
					partner = row["OPIS"].ToString();
				}
				
				sumIznos += Iznos;
				sumPlaceno += Placeno;
				sumSaldo += Saldo;
				
				totIznos += Iznos;
				totPlaceno += Placeno;
				totSaldo += Saldo;
				
				row["SUMIZNOS"]     = sumIznos;
				row["SUMPLACENO"]   = sumPlaceno;
				row["SUMSALDO"]     = sumSaldo;

			}
			TotIZNOS.Value   = totIznos;
			TotPLACENO.Value = totPlaceno;
			TotRAZLIKA.Value   = totSaldo;
		}
		
		/// <summary>
		/// Header clicks have RowIndex −1 and are ignored. The grid index is used directly on
		/// Racuni because the grid is bound to that view.
		/// </summary>
		private void Grid_DoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if(e.RowIndex < 0) return;
			row = Racuni[e.RowIndex];
			PnZat.Visible = true;
			ZLabel.Text = "ZATVARANJE RACUNA : "+row["BRDOK"].ToString().Trim();
			// The proposed payment is the outstanding balance, and the date is prefilled with the
			// invoice date.
			PLACENO.Value = Convert.ToDouble(row["IZNOS"]) - Convert.ToDouble(row["PLACENO"]);
			DATPLA.Value  = Convert.ToDateTime(row["DATUM"]);
		}
		
		protected virtual void Zatvorit_Click(object sender, EventArgs e)
		{}
		
		/// <summary>
		/// Adds iznos to PLACENO and marks the invoice closed when 0.01 or less remains. With IZNOS
		/// 100, PLACENO 40 and iznos 59.995, 0.005 remains, so it is closed. The stored row is
		/// matched by BRDOK and the invoice date formatted as dd.MM.yyyy.
		/// </summary>
		protected void ZatRac(string tabla, DataRowView row, double iznos, string datum)
		{
			double placeno = Convert.ToDouble(row["PLACENO"]);
			placeno += iznos;
			
			int zatvoren = 0;
			if(Convert.ToDouble(row["IZNOS"]) - placeno <= 0.01) 
				zatvoren = 1;
			
			string datumRac = Convert.ToDateTime(row["DATUM"]).ToString("dd.MM.yyyy");
			
			// A decimal comma from the current culture is turned into a point so the number reads
			// as an SQL literal.
			string placenoTxt = placeno.ToString().Replace(",",".");
			Data.ExecuteCommand("UPDATE "+tabla+" SET PLACENO = "+placenoTxt+", DATPLA = '"+datum.Replace("'", "''")+"', ZATVOREN = "+zatvoren+" WHERE BRDOK = '"+row["BRDOK"].ToString().Replace("'", "''")+"' AND DATUM = '"+datumRac+"'");
			
			// A closed invoice is deleted from the local table, so it leaves the grid without a
			// new query. An open one only gets its new PLACENO.
			if(zatvoren > 0) 
				row.Delete();
			else
			{
				row.BeginEdit();
				row["PLACENO"] = placeno;
				row.EndEdit();
			}
		}
		
		private void ZatButton_Click(object sender, System.EventArgs e)
		{
			PnZat.Visible = false;
		}
		
		/// <summary>
		/// Mod 0 prints and any other value previews; the PDF is written in both cases.
		/// </summary>
		private void IspisButton_Click(object sender, System.EventArgs e)
		{
			RacOtvRep rp = new RacOtvRep(this);
			if(PrintBtn.Mod == 0) rp.Print(); else rp.Preview();
			rp.CreatePdfFile();
		}
	}
	public class UraOtv : RacOtv
  {
    TUra tmpUra;
    public UraOtv()
    {
      Vrsta = "URA";
      Help.HelpNamespace = User.WebHelp + "Otvorenestavkeprema...p.htm";
      tmpUra = new TUra();
      // These columns are added because the query aliases, SumaryFieldFill and the report read or
      // write them.
      string[] stupci = new string[]{"TJDANA", "OSOBA", "BRDOK", "OPIS", "DATUM", "PREDUZETNIK", "SALDO", "SUMIZNOS", "SUMPLACENO", "SUMSALDO"};
      Data.AddTableColumns(tmpUra.Table,stupci);
      Racuni = new DataView(tmpUra.Table);
    }
    
    /// <summary>
    /// Shows the form modally; ExitBtn returns Cancel.
    /// </summary>
    [STAThread]
    public static DialogResult Run()
    {
      UraOtv forma = new UraOtv();
      return forma.ShowDialog();
    }
    
    /// <summary>
    /// Selects invoices not fully paid, dated on or before Datum, and not closed or closed after
    /// that date. They are sorted by OPIS first, as CBoxItems and the partner sums require. The
    /// table is cleared first so refills do not add to old rows.
    /// </summary>
    protected override void Datum_Validated(object sender, EventArgs e)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder("SELECT DANA as TJDANA, PARTNER as PREDUZETNIK, OSOBA as OSOBA, ");
      sb.Append("BRFAKT as BRDOK, NAZPOT as OPIS, ");
      sb.Append("DATRACUNA as DATUM, IZNOS as IZNOS, PLACENO as PLACENO ");
      sb.Append("FROM UR WHERE PLACENO < IZNOS ");
      sb.Append("AND DATRACUNA <= '"+Datum.Text+"' ");
      sb.Append("AND (ZATVOREN = 0 or ZATVOREN IS NULL or DATPLA > '"+Datum.Text+"') ");
      sb.Append("ORDER BY OPIS, DOSPIJECE ASC, DATRACUNA ASC, BRFAKT ASC");
      tmpUra.Table.Clear();
      Data.FillTable(tmpUra.Table, sb.ToString());
      SumaryFieldFill();
      CBoxItems("SVI PARTNERI");
    }
    
    /// <summary>
    /// Uses the row chosen by the double-click that opened the panel, then recomputes the totals
    /// for the changed view.
    /// </summary>
    protected override void Zatvorit_Click(object sender, System.EventArgs e)
    {
      ZatRac("UR", row, PLACENO.Value, DATPLA.Text);
			SumaryFieldFill();
			PnZat.Visible = false;
    }
  }
  
  /// <summary>
  /// Same flow as UraOtv but on table FA. The date limit tests FA's DATUM column, while DATUMRAC
  /// supplies the shown date and the sort.
  /// </summary>
  public class IfaOtv : RacOtv
  {
    TIfa tmpIFA;
    public IfaOtv()
    {
      Vrsta = "IFA";      
      tmpIFA = new TIfa();
      string[] stupci = new string[]{"TJDANA", "OSOBA", "BRDOK", "OPIS", "DATUM", "PREDUZETNIK", "SALDO", "SUMIZNOS", "SUMPLACENO", "SUMSALDO"};
      Data.AddTableColumns(tmpIFA.Table,stupci);
      Racuni = new DataView(tmpIFA.Table);
    }
    
    [STAThread]
    public static DialogResult Run()
    {
      IfaOtv forma = new IfaOtv();
      return forma.ShowDialog();
    }
    
    protected override void Datum_Validated(object sender, EventArgs e)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder("SELECT DANA as TJDANA, PARTNER as PREDUZETNIK, OSOBA as OSOBA, ");
      sb.Append("BROJ as BRDOK, NAZPOT as OPIS, ");
      sb.Append("DATUMRAC as DATUM, IZNOS as IZNOS, PLACENO as PLACENO ");
      sb.Append("FROM FA WHERE PLACENO < IZNOS ");
      sb.Append("AND DATUM <= '"+Datum.Text+"' ");
      sb.Append("AND (ZATVOREN = 0 or ZATVOREN IS NULL or DATPLA > '"+Datum.Text+"') ");
      sb.Append("ORDER BY OPIS, DOSPIJECE ASC, DATUMRAC ASC, BROJ ASC");
      tmpIFA.Table.Clear();
      Data.FillTable(tmpIFA.Table,sb.ToString());
      SumaryFieldFill();
      CBoxItems("SVI PARTNERI");
    }
    
    protected override void Zatvorit_Click(object sender, System.EventArgs e)
    {
      ZatRac("FA", row, PLACENO.Value, DATPLA.Text);
			SumaryFieldFill();
			PnZat.Visible = false;
    }
  }
  
  
  /// <summary>
  /// Takes its data and headings from the form's state at construction time: the view, Vrsta, the
  /// selected partner, the date text and the total boxes.
  /// </summary>
  public class RacOtvRep : ComboReport
  {
    RacOtv rform;
    public RacOtvRep(RacOtv Rform)
    {
      rform = Rform;
      dataView = rform.Racuni;
      Naslov.Text = "OTVORENE STAVKE PREMA DOBAVLJACIMA NA DAN";
			string sArhName = "-ARHIVA-"+rform.Vrsta+"-";

			if(rform.Vrsta == "URA")
			{
				Naslov.Text = "OTVORENE STAVKE OD DOBAVLJACA NA DAN";
			}else
			{
				GroupHeader.Labels[0].Text = "PREDUZECE";
			}
      pNaslov.Text = "PARTNER : "+rform.CBox.SelectedItem.ToString().Trim() + "    DATUM : "+rform.Datum.Text;
			string sFileName = "RacunaNaDan-"+rform.Datum.Text+"-Partner-"+rform.CBox.SelectedItem.ToString().Trim();
			// The PDF goes to an archive folder named by Vrsta, under a file name built from the
			// date and partner text.
			PdfFilePath = Udf.GetArhivaDir(sArhName) + sFileName;
      if(rform.Vrsta == "URA")
      {
        Columns = new string[]{"TJDANA","OSOBA","BRDOK","DATUM","OPIS","IZNOS","PLACENO","PREDUZETNIK"};
      }else
      {
        Columns = new string[]{"TJDANA","PREDUZETNIK","OSOBA","BRDOK","DATUM","OPIS","IZNOS","PLACENO","SALDO"};
      }
      SumaryBand.Labels[0].Text = "SALDO";
      SumaryBand.Labels[0].Left  -= 50;
      SumaryBand.Labels[0].Width += 50;
      // These labels show the form's formatted totals as fixed text instead of summing data.
      SumaryBand.Labels[1].IsData = 0;
      SumaryBand.Labels[1].Text = rform.TotIZNOS.Text;
      SumaryBand.Labels[2].IsData = 0;
      SumaryBand.Labels[2].Text = rform.TotPLACENO.Text;
      SumaryBand.Labels[3].IsData = 0;
      SumaryBand.Labels[3].Text = rform.TotRAZLIKA.Text;

      // With one partner selected, the group header and summary band are collapsed to zero height.
      if(rform.CBox.SelectedIndex > 0)
      {
        GroupHeader.Height = 0;
        SumaryBand.Height = 0;
      }
    }
  }
}
