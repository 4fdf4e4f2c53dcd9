/*
 * Shows one fixed asset's write-off card. An asset code typed in the header filters two views: the
 * asset view, whose current row feeds the name, date and amount fields, and the write-off view
 * shown in the grid. Both views are built over their tables before the tables are filled, and the
 * controls are bound only after InitializeComponent has created them. The print button passes the
 * form itself to DiKarticaRep, which reads Otpis, Imovina and Columns from it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;

namespace Altetro
{
	public partial class DiKartica : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private myGridView dbGrid;
		private PrintBtn bPrint;
		private ExitBtn bExit;
		private System.Windows.Forms.Panel pFilter;
		private System.Windows.Forms.Label lArtikl;
		private System.Windows.Forms.Label lMp2;
		private DateEdit vDatum;
		private System.Windows.Forms.Label lNaziv;
		private System.Windows.Forms.TextBox vArtikl;
		private System.Windows.Forms.TextBox vNaziv;
		private System.Windows.Forms.Label lBrDok;
		private NumEdit vBrDok;
		private System.Windows.Forms.HelpProvider helpProvider;
		private TImovina dbImovina;
		/// <summary>
		/// Public because DiKarticaRep takes the report title from its first row; the bound header
		/// fields follow its current row.
		/// </summary>
		public System.Data.DataView Imovina;
		private TOtpis dbOtpis;
		public System.Data.DataView Otpis;
		/// <summary>
		/// Grid column list set in Load and reused by the report, so the printout and the screen
		/// show the same columns.
		/// </summary>
		public string[] Columns;

		public DiKartica()
		{
			dbImovina = new TImovina();
			
			Imovina = new System.Data.DataView(dbImovina.Table);
			Imovina.Sort = msgSifraOs;
			Imovina.RowFilter = msgUkljuceno;
			// The view exists before Fill, so its sort and filter apply to the rows as they
			// arrive.
			dbImovina.Da.Fill(dbImovina.Table);

			dbOtpis = new TOtpis();
			Otpis = new System.Data.DataView(dbOtpis.Table);
			Otpis.RowFilter = msgSifraOsPrazna;
			dbOtpis.Da.Fill(dbOtpis.Table);

			InitializeComponent();

			this.Text = msgDIOtpis + User.Naziv + msgKartica;
			// Printing is enabled only for a valid user; Exit stays usable either way.
			bPrint.Enabled = User.Valid;

			helpProvider.HelpNamespace = User.WebHelp + msgDiHlpKartica;
			helpProvider.SetShowHelp(this, true);

			// Runs after InitializeComponent, because the bound controls are created there.
			BindControls();
		}

		/// <summary>
		/// Simple bindings show the fields of Imovina's current row; once VArtiklLeave narrows the
		/// view to one code, that row is the asset typed.
		/// </summary>
		private void BindControls()
		{
			Data.Bind(ref vNaziv, Imovina, msgNaziv);
			vDatum.DataBindings.Add(new System.Windows.Forms.Binding("Text", Imovina, msgDatumOtpisa));
			vBrDok.DataBindings.Add(new System.Windows.Forms.Binding("Text", Imovina, msgPocetni));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.dbGrid = new Altetro.myGridView();
			this.bPrint = new Altetro.PrintBtn();
			this.bExit = new Altetro.ExitBtn();
			this.pFilter = new System.Windows.Forms.Panel();
			this.vBrDok = new Altetro.NumEdit();
			this.lMp2 = new System.Windows.Forms.Label();
			this.vNaziv = new System.Windows.Forms.TextBox();
			this.lNaziv = new System.Windows.Forms.Label();
			this.vArtikl = new System.Windows.Forms.TextBox();
			this.lArtikl = new System.Windows.Forms.Label();
			this.vDatum = new Altetro.DateEdit();
			this.lBrDok = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
			this.pFilter.SuspendLayout();
			this.SuspendLayout();
			//
			// dbGrid
			//
			this.dbGrid.AdjustWidth = 0;
			this.dbGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dbGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dbGrid.ColArray = null;
			this.dbGrid.DataMember = msgEmpty;
			this.dbGrid.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.dbGrid.Location = new System.Drawing.Point(0, 96);
			this.dbGrid.Name = msgDbGrid;
			this.dbGrid.ReadOnly = true;
			this.dbGrid.Size = new System.Drawing.Size(528, 264);
			this.dbGrid.TabIndex = 2;
			this.dbGrid.TabStop = false;
			//
			// bPrint
			//
			this.bPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bPrint.BackColor = System.Drawing.Color.WhiteSmoke;
			this.bPrint.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bPrint.Location = new System.Drawing.Point(80, 376);
			this.bPrint.Mod = 1;
			this.bPrint.Name = msgBPrint;
			this.bPrint.PreviewText = msgPreview;
			this.bPrint.PrintText = msgPrint;
			this.bPrint.Simplex = false;
			this.bPrint.Size = new System.Drawing.Size(120, 30);
			this.bPrint.TabIndex = 1;
			this.bPrint.Text = msgPreview;
			this.bPrint.Click += new EventHandler(BContinueClick);
			//
			// bExit
			//
			this.bExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bExit.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bExit.Location = new System.Drawing.Point(320, 376);
			this.bExit.Name = msgBExit;
			this.bExit.Size = new System.Drawing.Size(120, 30);
			this.bExit.TabIndex = 3;
			this.bExit.Text = msgExit;
			//
			// pFilter
			//
			this.pFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pFilter.Controls.Add(this.vBrDok);
			this.pFilter.Controls.Add(this.lMp2);
			this.pFilter.Controls.Add(this.vNaziv);
			this.pFilter.Controls.Add(this.lNaziv);
			this.pFilter.Controls.Add(this.vArtikl);
			this.pFilter.Controls.Add(this.lArtikl);
			this.pFilter.Controls.Add(this.vDatum);
			this.pFilter.Controls.Add(this.lBrDok);
			this.pFilter.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.pFilter.Location = new System.Drawing.Point(-8, 0);
			this.pFilter.Name = msgPFilter;
			this.pFilter.Size = new System.Drawing.Size(536, 96);
			this.pFilter.TabIndex = 0;
			this.pFilter.Text = msgPFilterText;
			//
			// vBrDok
			//
			this.vBrDok.DisplayMask = "#.##0,00 ";
			this.vBrDok.Location = new System.Drawing.Point(400, 54);
			this.vBrDok.MaxLength = 13;
			this.vBrDok.Name = msgVBrDok;
			this.vBrDok.Size = new System.Drawing.Size(104, 26);
			this.vBrDok.TabIndex = 8;
			this.vBrDok.TabStop = false;
			this.vBrDok.Text = msgZero;
			this.vBrDok.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vBrDok.Value = 0;
			//
			// lMp2
			//
			this.lMp2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lMp2.Location = new System.Drawing.Point(256, 56);
			this.lMp2.Name = msgLMp2;
			this.lMp2.Size = new System.Drawing.Size(136, 22);
			this.lMp2.TabIndex = 7;
			this.lMp2.Text = msgLMp2Text;
			this.lMp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// vNaziv
			//
			this.vNaziv.Location = new System.Drawing.Point(280, 8);
			this.vNaziv.Name = msgVNaziv;
			this.vNaziv.Size = new System.Drawing.Size(224, 26);
			this.vNaziv.TabIndex = 6;
			this.vNaziv.TabStop = false;
			this.vNaziv.Text = msgEmpty;
			//
			// lNaziv
			//
			this.lNaziv.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.lNaziv.Location = new System.Drawing.Point(16, 8);
			this.lNaziv.Name = msgLNaziv;
			this.lNaziv.Size = new System.Drawing.Size(112, 25);
			this.lNaziv.TabIndex = 4;
			this.lNaziv.Text = msgLNazivText;
			this.lNaziv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// vArtikl
			//
			this.vArtikl.Location = new System.Drawing.Point(136, 8);
			this.vArtikl.Name = msgVArtikl;
			this.vArtikl.Size = new System.Drawing.Size(40, 26);
			this.vArtikl.TabIndex = 5;
			this.vArtikl.Text = msgEmpty;
			this.vArtikl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vArtikl.KeyDown += new KeyEventHandler(VArtiklKeyDown);
			this.vArtikl.Leave += new EventHandler(VArtiklLeave);
			//
			// lArtikl
			//
			this.lArtikl.Location = new System.Drawing.Point(208, 8);
			this.lArtikl.Name = msgLArtikl;
			this.lArtikl.Size = new System.Drawing.Size(64, 32);
			this.lArtikl.TabIndex = 0;
			this.lArtikl.Text = msgLArtiklText;
			this.lArtikl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// vDatum
			//
			this.vDatum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vDatum.Flags = 65536;
			this.vDatum.Location = new System.Drawing.Point(128, 54);
			this.vDatum.MaxLength = 10;
			this.vDatum.Name = msgVDatum;
			this.vDatum.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.vDatum.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.vDatum.Size = new System.Drawing.Size(88, 26);
			this.vDatum.TabIndex = 2;
			this.vDatum.TabStop = false;
			this.vDatum.Text = msgFdateempty;
			this.vDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			// lBrDok
			//
			this.lBrDok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lBrDok.Location = new System.Drawing.Point(32, 56);
			this.lBrDok.Name = msgLBrDok;
			this.lBrDok.Size = new System.Drawing.Size(88, 22);
			this.lBrDok.TabIndex = 1;
			this.lBrDok.Text = msgLBrDokText;
			//
			// DiKartica
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(528, 422);
			this.Controls.Add(this.dbGrid);
			this.Controls.Add(this.bPrint);
			this.Controls.Add(this.bExit);
			this.Controls.Add(this.pFilter);
			this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Name = msgFormName;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(DiOtpisLoad);
			((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
			this.pFilter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		public static DialogResult Run()
		{
			// The using block disposes the form once the modal dialog closes and its result has
			// been taken.
			using (DiKartica frm = new DiKartica())
				return frm.ShowDialog();
		}

		private void DiOtpisLoad(object sender, EventArgs e)
		{
			dbGrid.DataSource = Otpis;
			Columns = new string [] {msgDatOd, msgDatDo, msgOtpis, msgOstatak};
			dbGrid.ColArray = Columns;
		}


		private void VArtiklKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)   
			{
					// F2 only writes the code picked in the search dialog into the field; the
					// filters change when focus leaves it.
					vArtikl.Text = ImovinaTrazi.Run(dbImovina); 
			}
		}

		/// <summary>
		/// Leaving the field sets both filters from the typed text, so the header fields and the
		/// write-off grid show the same asset. The text goes into the filter as a quoted string,
		/// its apostrophes doubled.
		/// </summary>
		private void VArtiklLeave(object sender, EventArgs e)
		{
				Imovina.RowFilter = msgFilterSifraOs + vArtikl.Text.Replace("'", "''") + msgApostrof;
				Otpis.RowFilter = msgFilterSifraOs + vArtikl.Text.Replace("'", "''") + msgApostrof;
		}


		private void BContinueClick(object sender, System.EventArgs e)
		{
			DiKarticaRep Rep = new DiKarticaRep(this);
			// Mod chooses between preview and direct print, and the PDF file is written after
			// either one.
			if (bPrint.Mod == PrinterModEnum.Preview) Rep.Preview(); else Rep.Print();
			Rep.CreatePdfFile();
			bExit.Focus();
		}
	}
}
