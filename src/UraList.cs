/*
 * Shows a register of documents for one document type and date period, with a printable report.
 * The constructor creates the table and its view, sets the period to January of the business year
 * and fills the type list. On load, the grid is bound once to set up its columns and the totals
 * strip, then unbound. When focus leaves the top panel, the query runs and the rows are numbered
 * and converted. The grid is then rebound. Print builds a UraListRep that reads this form's public
 * fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Altetro
{
	/// <summary>
	/// Izvjestaj - Uradbeni zapisnik
	/// </summary>
	public class UraList: Form
	{
		/// <summary>
		/// Grid binds to this view after each query, and UraListRep takes it as its data source, so
		/// both show the same rows in the same order.
		/// </summary>
		public DataView Ura;
		
		private System.ComponentModel.IContainer components;
        public myGridView Grid;
		Panel podloga;
		Label naslovLabel;
		/// <summary>
		/// Public because UraListRep builds its title and PDF file name from cBox.Text, PoDat.Text
		/// and ZaDat.Text.
		/// </summary>
		public ComboBox cBox;      
		PrintBtn printBtn;
		ExitBtn exitBtn;
		Panel trak;
		Label razdobljeLabel;
		public DateEdit ZaDat;
		public DateEdit PoDat;
		private MyToolTip toolTip;
		private System.Windows.Forms.HelpProvider helpProvider;
		TUra tUra;
		public UraList()
		{
			tUra = new TUra();
			Ura = new DataView(tUra.Table);
		
			// The loop after each query writes _S_redBroj, Price, Zup13 and Zup25, so these
			// columns must exist in the table.
			string[] columnNames = {"_S_redBroj","DokrbId","Klasa","Urbroj","Datum_Dok","Iz_Broj1","Iz_Datum","Red_Broj","Predmet","Primitak","Izdatak","Saldo","Knjiga","Price","Name","Kolic","Zup5","Zup13","Zup25"};
			Data.AddTableColumns(tUra.Table, columnNames);

			InitializeComponent();

        	this.Text = "Knjigovodstvo - " + User.Naziv + " - Uradbeni zapisnik" ;
            this.helpProvider.HelpNamespace = User.WebHelp + "/Administracija/itm_1377685204.htm";

			// Dates are dd.MM.yyyy text. With Godina 2024 the period is 01.01.2024 to 31.01.2024.
			// If 31 January is still ahead, the end is clipped to today.
			PoDat.Text = "01.01." + User.Godina;
			ZaDat.Text = "31.01." + User.Godina;
			if(ZaDat.Value > DateTime.Now) ZaDat.Value = DateTime.Now;
		
			// The selected index is sent as @Vrsta, so the order of QueryArray decides which type
			// is queried. SelectedIndex 0 needs at least one item.
			cBox.Items.AddRange((string[])tUra.Table.Columns["Cls"].ExtendedProperties["QueryArray"]);
            cBox.SelectedIndex = 0;
		}
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();

			this.Grid = new myGridView();
			this.podloga = new System.Windows.Forms.Panel();
			this.ZaDat = new DateEdit();
			this.PoDat = new DateEdit();
			this.razdobljeLabel = new System.Windows.Forms.Label();
			this.cBox = new System.Windows.Forms.ComboBox();
			this.naslovLabel = new System.Windows.Forms.Label();
			this.trak = new System.Windows.Forms.Panel();
			this.toolTip = new MyToolTip(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.printBtn = new Altetro.PrintBtn();
			this.exitBtn = new Altetro.ExitBtn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.podloga.SuspendLayout();
			this.SuspendLayout();
		//	
		//	Grid
		//	
			this.Grid.AdjustWidth = (int)(0);
			this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.Grid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.Grid.ColArray = null;
			headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			headerStyle.BackColor = System.Drawing.Color.Khaki;
			headerStyle.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			headerStyle.WrapMode = DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = headerStyle;
			this.Grid.ColumnHeadersHeight = (int)(26);
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			cellStyle.BackColor = System.Drawing.SystemColors.Window;
			cellStyle.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			cellStyle.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			cellStyle.SelectionForeColor = System.Drawing.Color.Black;
			cellStyle.WrapMode = DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = cellStyle;
			this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.Grid.EnableHeadersVisualStyles = false;
			this.Grid.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Grid.Location = new System.Drawing.Point(0, 70);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.RowHeadersWidth = (int)(25);
			this.Grid.RowTemplate.Height = (int)(24);
			this.Grid.Size = new System.Drawing.Size(1119, 420);
			this.Grid.TabIndex = 1;
			this.Grid.TabStop = false;
		//	
		//	Podloga
		//	
			this.podloga.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.podloga.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.podloga.Controls.Add(this.ZaDat);
			this.podloga.Controls.Add(this.PoDat);
			this.podloga.Controls.Add(this.razdobljeLabel);
			this.podloga.Controls.Add(this.cBox);
			this.podloga.Controls.Add(this.naslovLabel);
			this.podloga.Font = new System.Drawing.Font("Lucida Console", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.podloga.ForeColor = System.Drawing.Color.Blue;
			this.podloga.Location = new System.Drawing.Point(0, 0);
			this.podloga.Name = "cfd";
			this.podloga.Size = new System.Drawing.Size(1119, 70);
			this.podloga.TabIndex = 2;
			this.podloga.Leave += new System.EventHandler(this.PanelLeave);		
            //
            // ZaDat
            //
            this.ZaDat.Day = 1;
            this.ZaDat.Flags = 65536;
            this.ZaDat.Location = new System.Drawing.Point(734, 32);
            this.ZaDat.MaxLength = 10;
            this.ZaDat.Month = 1;
            this.ZaDat.Name = "ZaDat";
            this.ZaDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.ZaDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ZaDat.Size = new System.Drawing.Size(98, 29);
            this.ZaDat.TabIndex = 5;
            this.ZaDat.Text = "  .  .    ";
            this.ZaDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ZaDat.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.ZaDat.Year = 2007;
            //
            // PoDat
            //
            this.PoDat.Day = 1;
            this.PoDat.Flags = 65536;
            this.PoDat.Location = new System.Drawing.Point(598, 32);
            this.PoDat.MaxLength = 10;
            this.PoDat.Month = 1;
            this.PoDat.Name = "PoDat";
            this.PoDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.PoDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.PoDat.Size = new System.Drawing.Size(100, 29);
            this.PoDat.TabIndex = 4;
            this.PoDat.Text = "  .  .    ";
            this.PoDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PoDat.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.PoDat.Year = 2007;
			// 
            // razdobljeLabel
            //
            this.razdobljeLabel.Location = new System.Drawing.Point(562, 32);
            this.razdobljeLabel.Name = "cfi";
            this.razdobljeLabel.Size = new System.Drawing.Size(272, 30);
            this.razdobljeLabel.TabIndex = 3;
            this.razdobljeLabel.Text = "za razdoblje od";
            this.razdobljeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // cBox
            //
            this.cBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cBox.Location = new System.Drawing.Point(230, 32);
            this.cBox.Name = "cBox";
            this.cBox.Size = new System.Drawing.Size(326, 30);
            this.cBox.TabIndex = 2;
            this.cBox.TabStop = false;
            //
            // naslovLabel
            //
            this.naslovLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.naslovLabel.Font = new System.Drawing.Font("Lucida Console", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.naslovLabel.Location = new System.Drawing.Point(0, 5);
			this.naslovLabel.Name = "cfe";
			this.naslovLabel.Size = new System.Drawing.Size(1111, 22);
			this.naslovLabel.TabIndex = 0;
			this.naslovLabel.Text = "UH definiranog razloga";
			this.naslovLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//	
		//	Trak
		//	
			this.trak.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.trak.Location = new System.Drawing.Point(0, 490);
			this.trak.Name = "cfh";
			this.trak.Size = new System.Drawing.Size(1130, 25);
			this.trak.TabIndex = 7;
			//
			//	toolTip
			//
            this.toolTip.AutomaticDelay = 6000;
            this.toolTip.AutoPopDelay = 60000;
            this.toolTip.InitialDelay = 10;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 10;
			// 
            // printBtn
            //
            this.printBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.printBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.printBtn.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.printBtn.Location = new System.Drawing.Point(242, 531);
            this.printBtn.Mod = 1;
            this.printBtn.Name = "cff";
            this.printBtn.PreviewText = "";
            this.printBtn.PrintText = "Ispis";
            this.printBtn.Simplex = false;
            this.printBtn.Size = new System.Drawing.Size(120, 30);
            this.printBtn.TabIndex = 4;
            this.printBtn.Text = "";
            this.printBtn.Click += new System.EventHandler(this.PrintClick);
            //
            // exitBtn
            //
            this.exitBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.exitBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exitBtn.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exitBtn.Location = new System.Drawing.Point(717, 528);
            this.exitBtn.Name = "cfg";
            this.exitBtn.Size = new System.Drawing.Size(120, 30);
            this.exitBtn.TabIndex = 5;
            this.exitBtn.Text = "Izlaz";
		//	
		//	UraList
		//	
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(1119, 573);
			this.Controls.Add(this.trak);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.podloga);
			this.Controls.Add(this.printBtn);
			this.Controls.Add(this.exitBtn);
			this.Font = new System.Drawing.Font("Lucida Console", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "UraList";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.UraList_Load);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.podloga.ResumeLayout(false);
			this.podloga.PerformLayout();
			this.ResumeLayout(false);

		}
		[STAThread]
		public static DialogResult Run()
		{
			// Shows the form modally and disposes of it once the dialog closes.
			using (UraList form = new UraList())
				return form.ShowDialog();		
		}
//============================================================================================
		void UraList_Load(object sender, EventArgs e)
		{
            // These names are the query's column aliases, such as c__KLASA. The grid is unbound
            // right after the totals strip is built, so it stays empty until the first query.
            string[] cols = { "_S_redBroj", "c__KLASA", "c_URBROJ", "c__DAT_DOK", "Knjiga", "c__BROJ", "c__DATSTVARIZDATKA", "DOKRB_ID", "c__PREDMET", "Kolic", "Price", "Zup5", "Zup13", "Saldo", "Zup25", "Name" };
            Grid.DataSource = Ura;
            Grid.ColArray = cols;
            Grid.ColumnHeadersDefaultCellStyle.Font = new Font("Lucida Console", 9, FontStyle.Bold);
            Grid.SumEditBox(trak);		// izracun sume u traku
            Grid.DataSource = null;
        }

//=============================================================================
		void PanelLeave(object sender, EventArgs e)
		{
			// When focus leaves the panel for the exit button, no query runs, so the form can
			// close without one.
			if(exitBtn.Focused) return;
		
			// A period starting before 1 January of the business year is rejected, and focus goes
			// back to its start date.
			if(PoDat.Value < Convert.ToDateTime("01.01."+User.Godina))
            {
                Javi.Poruka(2,"Naznačili ste otvaranje zapisnika u krivoj godini."); 
				PoDat.Focus();   
				return;
			}
            Cursor = Cursors.WaitCursor;        
			StringBuilder sql = new StringBuilder("SELECT u.dokrb_Id, r.klasa c__KLASA, u.urbroj c_URBROJ, u.datum_dok c__DAT_DOK, r.red_Broj c__BROJ, ");
			sql.Append("CAST(r.DATSTVARIZDATKA AS DATE) c__DATSTVARIZDATKA, CAST(r.PREDMET AS VARCHAR(200)) c__PREDMET, r.iznos_Dob, r.iznos_Izd, ");
			sql.Append("l.saldo, l.Knjiga, p.Ulaz Price, p.Lice Name, p.Kolic Kolic, l.Zup Zup5, l.Zup13, l.Zup Zup25 ");
			sql.Append("FROM redbroj r left outer JOIN dokradbenizap u ON u.dokrb_Id = r.dokrb_Id ");
			sql.Append("left outer join ULAZ p  ON p.ulaz_id = r.CIJE_ID left outer join LIKVIDAC l  ON l.UPRLI_ID = p.UPRLI_ID  ");
			sql.Append("WHERE u.datum_dok >= @PoDat ");
			sql.Append("and u.datum_Dok <= @ZaDat and u.dokradbenizap_Id = @Vrsta ");
			sql.Append("order by  r.dokrb_Id , r.red_Broj "); 
            tUra.Da.SelectCommand.CommandText = sql.ToString();
            // The same command runs on every panel leave. Without the clear, each run would add
            // another set of parameters.
            tUra.Da.SelectCommand.Parameters.Clear();
            tUra.Da.SelectCommand.Parameters.AddWithValue("@PoDat", PoDat.Value.Date);
            tUra.Da.SelectCommand.Parameters.AddWithValue("@ZaDat", ZaDat.Value.Date);
            tUra.Da.SelectCommand.Parameters.AddWithValue("@Vrsta", cBox.SelectedIndex);
            // Clears the earlier results so a new query replaces them instead of adding to them.
            if (tUra.Table.Rows.Count > 0) tUra.Table.Clear();
            tUra.Da.Fill(tUra.Table);
            // With no rows, the grid stays as it was and focus moves to the exit button.
            if(Ura.Count == 0) {
                Javi.Poruka("Ne postojeću dokumentaciju za traženi period.");
                Cursor = Cursors.Default;
                exitBtn.Focus(); return;
			}             
			
			for (int i=0;i< Ura.Count;i++)
			{
				DataRowView row = Ura[i];
				// Numbers rows 1, 2, 3 in the view's order, which is the query's document and row
				// order.
				row["_S_redBroj"] = i+1;

				// Each tax amount is turned into its base by dividing by its rate, e.g. 2.60 /
				// 0.13 = 20.00; Price uses 0.05 and Zup25 uses 0.25. The columns are text; a document
				// with no ULAZ/LIKVIDAC row has none there, which reads as 0.
				double uk = Convert.ToDouble(row["Price"] as string);
				row["Price"] = Math.Round((uk/0.05),2);
				
				uk = Convert.ToDouble(row["Zup13"] as string);
				row["Zup13"] = Math.Round((uk/0.13),2);
				
				uk = Convert.ToDouble(row["Zup25"] as string);
				row["Zup25"] =Math.Round((uk/0.25),2);
			}
			Grid.SumaryFieldFill(Ura);
			Grid.DataSource = Ura;
			// Selects the last row. The count check above ensures there is at least one row.
			Grid.CurrentCell = Grid[0, Ura.Count-1];
            Cursor = Cursors.Default;
        }
//==============================================================================
		void PrintClick(object sender, EventArgs e)
		{ 	BookReport rep = new UraListRep(this);
			// A PDF file is written whether the report was previewed or printed.
			if (printBtn.Mod == PrinterModEnum.Preview) rep.Preview();
			else rep.Print();
            rep.CreatePdfFile();			
		}
	}
}
