using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace Altetro {
	public class DobList : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		public myGridView Grid;
		private PrintBtn Print;
		private ExitBtn Exit;
		private Label Naslov;
		private HelpProvider helpProvider;
		private TDobav tDobav;
		public DataView Dobav;


		public DobList() {
			tDobav = new TDobav();
			// Fills the table before the view and grid bind to it, so the list opens with all
			// suppliers.
			tDobav.Da.Fill(tDobav.Table);
			Dobav = new DataView(tDobav.Table);
			InitializeComponent();
			this.Text = m.Abecedni + User.Naziv + " - popis dobavljača";
			helpProvider.HelpNamespace = User.WebHelp + "dobavljaci.html";

			Grid.DataSource=Dobav;
			// The report copies these columns, so their order sets the printed column order.
			Grid.ColArray = new string[]	{ "DOBID", "NAZPARTNERA", "PARTNER", "IZESD", "PBODANA"};
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent() {
			Grid = new myGridView();
			Print = new PrintBtn();
			Exit = new ExitBtn();
			Naslov = new Label();
			helpProvider = new HelpProvider();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// Grid
			// 
			Grid.AdjustWidth = 0;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.ColArray = null;
			Grid.DataMember = "";
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.ReadOnly = true;
			Grid.Size = new Size(792, 463);
			Grid.TabIndex = 0;
			Grid.TabStop = false;
			// 
			// Print
			// 
			Print.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			Print.Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Print.Location = new Point(168, 530);
			Print.Mod = 0;
			Print.Name = "Print";
			Print.PreviewText = "Prethodni pregled";
			Print.PrintText = "Ispis";
			Print.Simplex = false;
			Print.Size = new Size(120, 30);
			Print.TabIndex = 1;
			Print.Text = "Ispis";
			Print.Click += new EventHandler(Print_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Exit.Location = new Point(520, 530);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 2;
			Exit.Text = "Izlaz";

			// 
			// Naslov
			// 
			Naslov.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			Naslov.BorderStyle = BorderStyle.Fixed3D;
			Naslov.Font = new Font("Arial Narrow", 18F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Naslov.ForeColor = SystemColors.HotTrack;
			Naslov.Location = new Point(0, 0);
			Naslov.Name = "Naslov";
			Naslov.Size = new Size(792, 50);
			Naslov.TabIndex = 3;
			Naslov.Text = "Dobavljači";
			Naslov.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// DobList
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(Grid);
			Controls.Add(Print);
			Controls.Add(Exit);
			Controls.Add(Naslov);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
			Name = "DobList";
			helpProvider.SetShowHelp(this, true);
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			DobList dobList = new DobList();
			// Always Cancel, because nothing in this form sets another result.
			return dobList.ShowDialog();
		}

		private void Print_Click(object sender, System.EventArgs e) {
			DobListRep report = new DobListRep(this);
			// Any mode other than Preview prints.
			if(Print.Mod==PrinterModEnum.Preview)
				report.Preview();
			else
				report.Print();
			// The PDF is written after both preview and print, so every run replaces the archived
			// file.
			report.CreatePdfFile();
		}
	}
	public class DobListRep:StandardReport {
		private DobList refForm;

		public DobListRep(DobList refForm) {
			this.refForm = refForm;

			// Fixed file name, so each archive overwrites the previous supplier list.
			this.PdfFilePath = Udf.GetArhivaDir("Arhiva Reporta") + "Dobavljaci.pdf";
			// Shares the form's view, so the report follows the grid's rows and sort.
			this.dataView = refForm.Dobav;

			Naslov.Text="Dobavljači";
			pNaslov.Text="";
			this.PageHeader.Height=125;
			this.Columns = refForm.Grid.ColArray;
		}
	}
}
