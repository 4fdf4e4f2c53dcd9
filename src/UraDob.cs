/*
 * Shows, for one year, the ura rows joined to rebalans that still have an unpaid difference or are
 * referenced in rab, and totals them. The constructor prepares the table, a sorted view and the
 * grid binding. When the form is shown, the year handler fills the partner combo and the table and
 * then runs Calc. Picking a partner filters the view and totals it again. Print hands the whole
 * form to UraDobRep. The Start flag stops the partner handler from recalculating before the first
 * load has finished.
 */
using System;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Altetro
{
	/// <summary>
	/// Prikaz i ispis neplacenih racuna
	/// </summary>

	public class UraDob : Form
	{

		private System.ComponentModel.IContainer components;
		private Panel Header;
		public ComboBox Godina;
		private System.Windows.Forms.Label Label1;
		public myGridView Grid;
		private System.Windows.Forms.Label Label8;
		public ComboFindItem cBox;
		private ExitBtn Exit;
		private System.Windows.Forms.Label Label4;
		public NumEdit SumIZNOS;
		public NumEdit SumPLACENO;
		public NumEdit SumRAZLIKA;
		private PrintBtn Print;
		private System.Windows.Forms.HelpProvider HelpProvider1;

		/// <summary>
		/// DataTable ura
		/// </summary>

		protected TUra tUra;

		/// <summary>
		/// Data view
		/// </summary>

		public DataView Ura;

		/// <summary>
		/// sume
		/// </summary>

		private double tUk, tDuk;

		/// <summary>
		/// pocetak 
		/// </summary>

		private bool Start = true;

		public UraDob()
		{

			// tUra
			tUra = new TUra();
			// These columns are added before the view is created, because DataView.Sort rejects
			// any column the table lacks. All three sort columns are in this list.
			string[] col = {
								"CJELINA", "NAZIV", "IZNOS",
							   "ROKPLACANJA", "DATUM", "DANACEK"
						   };
			Data.AddTableColumns(tUra.Table, col);
			// Data view
			Ura = new DataView(tUra.Table);
			// Calc depends on CJELINA being the first sort key. Its subtotals reset only when
			// CJELINA changes, so equal values must sit next to each other.
			Ura.Sort = "CJELINA,ROKPLACANJA,NAZIV";

			InitializeComponent();
			this.Text = "Udruga - " + User.Naziv + " - Pregled doga?aja";

			HelpProvider1.HelpNamespace = User.WebHelp + "dokumenti-opcenito.html#PregledDogadaja";
			HelpProvider1.SetShowHelp(this, true);

			// Godine poslovanja
			Data.ListaGodina("GKPars", ref Godina);

			// SmGrid
			Grid.Font = new Font("Segoe UI", 10, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			// The grid is bound to the view, not to the table. Row filters and sorting therefore
			// show up in the grid directly.
			Grid.DataSource = Ura;
			Grid.AdjustWidth = 1;
			Grid.ColArray = new string[] {
												"CJELINA", "JOPPD", "NAZIV",
												"ROKPLACANJA", "POLOGDAN",
												"DAGODINA", "DATUM", "DANACEK" };
			SumIZNOS.Width = 91;
			SumPLACENO.Width = 91;
			SumRAZLIKA.Width = 90;

		}
		// Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Windows Form Designer generated code.
		/// </summary>

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Header = new System.Windows.Forms.Panel();
			this.cBox = new Altetro.ComboFindItem();
			this.Godina = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label8 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.Print = new Altetro.PrintBtn();
			this.SumRAZLIKA = new Altetro.NumEdit();
			this.SumPLACENO = new Altetro.NumEdit();
			this.SumIZNOS = new Altetro.NumEdit();
			this.Exit = new Altetro.ExitBtn();
			this.Grid = new Altetro.myGridView();
			this.HelpProvider1 = new System.Windows.Forms.HelpProvider();
			this.Header.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// Header
			// 
			this.Header.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Header.Controls.Add(this.cBox);
			this.Header.Controls.Add(this.Godina);
			this.Header.Controls.Add(this.Label1);
			this.Header.Controls.Add(this.Label8);
			this.Header.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Header.Location = new System.Drawing.Point(0, 0);
			this.Header.Name = "Header";
			this.Header.Size = new System.Drawing.Size(754, 59);
			this.Header.TabIndex = 0;
			// 
			// cBox
			// 
			this.cBox.DropDownWidth = 300;
			this.cBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cBox.Location = new System.Drawing.Point(122, 14);
			this.cBox.Name = "cBox";
			this.cBox.Size = new System.Drawing.Size(364, 30);
			this.cBox.TabIndex = 0;
			this.cBox.SelectedIndexChanged += new System.EventHandler(this.cBox_SelectedIndexChanged);
			// 
			// Godina
			// 
			this.Godina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Godina.Location = new System.Drawing.Point(536, 14);
			this.Godina.MaxDropDownItems = 4;
			this.Godina.Name = "Godina";
			this.Godina.Size = new System.Drawing.Size(72, 30);
			this.Godina.TabIndex = 1;
			this.Godina.TabStop = false;
			this.Godina.SelectedIndexChanged += new System.EventHandler(this.Godina_SelectedIndexChanged);
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(504, 18);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(176, 22);
			this.Label1.TabIndex = 0;
			this.Label1.Text = "Uplatni ra?un  za godinu";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Label8
			// 
			this.Label8.Location = new System.Drawing.Point(56, 19);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(60, 19);
			this.Label8.TabIndex = 9;
			this.Label8.Text = "Uplatitelj";
			this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label4
			// 
			this.Label4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Label4.Location = new System.Drawing.Point(299, 483);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(100, 23);
			this.Label4.TabIndex = 9;
			this.Label4.Text = "Ukupno";
			this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Print
			// 
			this.Print.BackColor = System.Drawing.SystemColors.Control;
			this.Print.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Print.Location = new System.Drawing.Point(133, 520);
			this.Print.Mod = 0;
			this.Print.Name = "Print";
			this.Print.PreviewText = "Pretpregled";
			this.Print.PrintText = "Ispis";
			this.Print.Simplex = false;
			this.Print.Size = new System.Drawing.Size(120, 30);
			this.Print.TabIndex = 13;
			this.Print.Text = "Ispis";
			this.Print.Click += new System.EventHandler(this.Print_Click);
			// 
			// SumRAZLIKA
			// 
			this.SumRAZLIKA.DisplayMask = "x,xxx,xxx,xxx,xxx.xx";
			this.SumRAZLIKA.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.SumRAZLIKA.Location = new System.Drawing.Point(641, 481);
			this.SumRAZLIKA.MaxLength = 13;
			this.SumRAZLIKA.Name = "SumRAZLIKA";
			this.SumRAZLIKA.Size = new System.Drawing.Size(97, 26);
			this.SumRAZLIKA.TabIndex = 12;
			this.SumRAZLIKA.Text = "0.00";
			this.SumRAZLIKA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.SumRAZLIKA.Value = 0;
			// 
			// SumPLACENO
			// 
			this.SumPLACENO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.SumPLACENO.DisplayMask = "x,xxx,xxx,xxx,xxx.xx";
			this.SumPLACENO.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.SumPLACENO.Location = new System.Drawing.Point(518, 481);
			this.SumPLACENO.MaxLength = 13;
			this.SumPLACENO.Name = "SumPLACENO";
			this.SumPLACENO.Size = new System.Drawing.Size(130, 26);
			this.SumPLACENO.TabIndex = 11;
			this.SumPLACENO.Text = "0.00";
			this.SumPLACENO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.SumPLACENO.Value = 0;
			// 
			// SumIZNOS
			// 
			this.SumIZNOS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.SumIZNOS.DisplayMask = "x,xxx,xxx,xxx,xxx.xx";
			this.SumIZNOS.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.SumIZNOS.Location = new System.Drawing.Point(427, 481);
			this.SumIZNOS.MaxLength = 13;
			this.SumIZNOS.Name = "SumIZNOS";
			this.SumIZNOS.Size = new System.Drawing.Size(130, 26);
			this.SumIZNOS.TabIndex = 10;
			this.SumIZNOS.Text = "0.00";
			this.SumIZNOS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.SumIZNOS.Value = 0;
			// 
			// Exit
			// 
			this.Exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Exit.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Exit.Location = new System.Drawing.Point(493, 521);
			this.Exit.Name = "Exit";
			this.Exit.Size = new System.Drawing.Size(120, 30);
			this.Exit.TabIndex = 2;
			this.Exit.Text = "Odustani";
			// 
			// Grid
			// 
			this.Grid.AdjustWidth = 0;
			this.Grid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.Grid.ColArray = null;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.ColumnHeadersHeight = 24;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
			this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.Grid.EnableHeadersVisualStyles = false;
			this.Grid.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Grid.Location = new System.Drawing.Point(0, 58);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.RowHeadersWidth = 25;
			this.Grid.RowTemplate.Height = 24;
			this.Grid.Size = new System.Drawing.Size(756, 421);
			this.Grid.TabIndex = 1;
			this.Grid.TabStop = false;
			// 
			// UraDob
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(756, 566);
			this.Controls.Add(this.Print);
			this.Controls.Add(this.SumRAZLIKA);
			this.Controls.Add(this.SumPLACENO);
			this.Controls.Add(this.SumIZNOS);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.Exit);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Header);
			this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "UraDob";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UraDob";
			this.Shown += new System.EventHandler(this.UraDob_Shown);
			this.Header.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// poziv
		/// </summary>  

		[STAThread]

		public static DialogResult Run()
		{
			// If Godina has no years, the form is disposed without being shown and the caller gets
			// Cancel.
			using (UraDob form = new UraDob())
			{
				if (form.Godina.Items.Count > 0)
					return form.ShowDialog();
				return DialogResult.Cancel;
			}
		}

		// sumiranje
		private void UraDob_Shown(object sender, EventArgs e)
		{
			// Runs the same load that a year change runs, so the grid and totals are filled before
			// the user does anything.
			Godina_SelectedIndexChanged(this, e);
		}

		// suma podataka
		private void Calc()
		{
			// The grand totals are reset on every call because Calc runs again after each load or
			// filter change.
			tUk = 0;
			tDuk = 0;
			double tDif = 0;
			double pIz = 0;
			double pPla = 0;
			double pDif = 0;
			// Starts with the first visible row's CJELINA so the first row does not count as a
			// group change.
			string razdvoji = Ura.Count > 0 ? Ura[0]["CJELINA"].ToString() : "";

			foreach (DataRowView r in Ura)
			{
				// iznos duga 
				double iz = Convert.ToDouble(r["IZNOS"]);
				double pla = Convert.ToDouble(r["PLACENO"]);
				double dif = iz - pla;
				// number ofdays
				DateTime rok = Convert.ToDateTime(r["ROKPLACANJA"]);
				// DATUM is capped at the current time. Days late are counted only when that date
				// is after ROKPLACANJA. For example, with a due date of the 1st and DATUM on the
				// 11th, DANACEK is 10.
				DateTime datum = Convert.ToDateTime(r["DATUM"]);
				if (datum > DateTime.Now)
					datum = DateTime.Now;
				if (datum > rok)
					r["DANACEK"] = (datum - rok).Days;

				// A new CJELINA starts new subtotals. For two rows in the same group with 100/40
				// and 50/50, the sum columns read 100/40/60 and then 150/90/60.
				if (r["CJELINA"].ToString() != razdvoji)
				{
					pIz = 0;
					pPla = 0;
					pDif = 0;
					razdvoji = r["CJELINA"].ToString();
				}
				pIz += iz;
				pPla += pla;
				pDif += dif;
				tUk += iz;
				tDuk += pla;
				tDif += dif;
				// These values are written into the row, so the grid and report show each row's
				// difference and running group sums.
				r["DAGODINA"] = dif;
				r["SumIZNOS"] = pIz;
				r["SumPLACENO"] = pPla;
				r["SumRAZLIKA"] = pDif;
			}
			SumIZNOS.Value = tUk;
			SumPLACENO.Value = tDuk;
			SumRAZLIKA.Value = tDif;
		}

		// Godina changed
		private void Godina_SelectedIndexChanged(object sender, EventArgs e)
		{
			StringBuilder SqlString = new StringBuilder("select partner.id, partner.naziv ");
			SqlString.Append("from ura join rebalans on (ura.dokumentid=rebalans.id) left join partner on (ura.partnerid=partner.id) ");
			// Compares four characters, taken from position 7 of rebalans.datum, with the selected
			// year text.
			SqlString.Append(" where ura.CIJENA is null and substring(rebalans.datum from 7 for 4)='" + Godina.Text + "'");
			SqlString.Append(" and ( iznos-placeno!=0 or ura.id in(select moved from rab where rab.documentkeyid=ura.id and rab.status in(0,1,2,7,8,9,10))) and partner.id in(select SUBJEKTID from PARTNERMINUS where ANGODINA = '" + Godina.Text + "') group by 2,1 order by 2");
			// The partner list uses the same conditions as the row query below, so it offers only
			// partners that have rows.
			Data.FillComboFindBox(ref cBox, "select * from PartnerF", SqlString.ToString());

			SqlString = new StringBuilder("select ura.id,ura.dokumentid,ura.URAUPLATE, ");
			SqlString.Append("ura.JOPPD, 'Rebalans' CJELINA, partner.NAZIV, 'Rebalans' txt,'Rebalans' txtopis, ");
			// Constant zero columns give Calc places to write its values.
			SqlString.Append("rebalans.DATUM, rebalans.ROKPLACANJA, ura.IZNOS, ura.PLACENO, 0 DANACEK, 0 DAGODINA, 0 SumIZNOS, 0 SumPLACENO, 0 SumRAZLIKA ");
			SqlString.Append("from ura join rebalans on (ura.dokumentid=rebalans.id) left join partner on (ura.partnerid=partner.id) ");
			SqlString.Append(" where ura.CIJENA is null and substring(rebalans.datum from 7 for 4)='" + Godina.Text + "'");
			SqlString.Append(" and ( iznos-placeno!=0 or ura.id in(select moved from rab where rab.documentkeyid=ura.id and rab.status in(0,1,2,7,8,9,10))) and partner.id in(select SUBJEKTID from PARTNERMINUS where ANGODINA = '" + Godina.Text + "') order by 5,13,14");

			// The table is cleared before Fill so rows from the previous year do not build up.
			tUra.Table.Clear();
			tUra.Da.SelectCommand.CommandText = SqlString.ToString();
			tUra.Da.Fill(tUra.Table);

			Calc();
			// From here on, partner changes run Calc themselves.
			Start = false;
		}


		// combo change
		private void cBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 means no single partner and clears the filter.
			if (cBox.SelectedIndex > 0)
			{
				string partner = cBox.SelectedItem.ToString();
				// Single quotes are doubled for the filter expression, so O'Neil becomes
				// 'O''Neil'.
				Ura.RowFilter = "NAZIV='" + partner.Replace("'", "''") + "'";
				try
				{
					// When the filter leaves no rows, the index is -1 and the exception is
					// swallowed.
					Grid.CurrentCell = Grid[0, Ura.Count - 1];
				}
				catch
				{ }
			}
			else
			{
				Ura.RowFilter = "";
			}
			if (!Start)
			{
				Calc();
			}
		}

		// Ispis
		private void Print_Click(object sender, EventArgs e)
		{

			UraDobRep rep = new UraDobRep(this);
			if (Print.Mod == PrinterModEnum.Preview)
			{
				rep.Preview();
			}
			else
			{
				rep.Print();
			}
			// The PDF is written after both preview and print.
			rep.CreatePdfFile();
		}
	}

}
