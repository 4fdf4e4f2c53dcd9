using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro {
	/// <summary>
	/// Godišnji statistički izvještaj RAD-1G o zaposlenima i plaćama iz obračuna plaća (ISPLATA):
	/// po mjesecu godine broj primatelja, bruto i neto plaća (neto kao u PlaPod: bruto manje
	/// MIO, MIO2, Iznos i ZOST2).
	/// </summary>
	public class IpodRAD1G : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Label lGodina;
		public IntEdit Godina;
		public myGridView Grid;
		private PrintBtn Print;
		private ExitBtn Exit;
		public DataTable Rad1g;
		public DataView Rad1gDV;

		public IpodRAD1G() {
			// The table starts without columns. The first Fill creates them from the query
			// aliases, which Grid.ColArray and the report must match.
			Rad1g = new DataTable("Rad1g");
			Rad1gDV = new DataView(Rad1g);
			InitializeComponent();
			Text = "RAD-1G " + User.Naziv;
			Godina.Value = User.Godina > 0 ? User.Godina : DateTime.Now.Year;
			Fill();
			Grid.DataSource = Rad1gDV;
			Grid.ColArray = new string[] { "MJESEC", "RADNIKA", "BRUTO", "NETO" };
		}

		/// <summary>
		/// Redovi godine: Dc je "yyMM".
		/// </summary>
		public void Fill() {
			Rad1g.Clear();
			// SUBSTRING(DC FROM 3 FOR 2) takes the month of "yyMM". COUNT(DISTINCT GKOD) counts a
			// worker paid several times in a month once. COALESCE keeps a null deduction from
			// making the whole sum null.
			FbDataAdapter da = new FbDataAdapter("SELECT SUBSTRING(DC FROM 3 FOR 2) AS MJESEC, COUNT(DISTINCT GKOD) AS RADNIKA, "
				+ "SUM(COALESCE(OBRPL,0)) AS BRUTO, "
				+ "SUM(COALESCE(OBRPL,0)-COALESCE(MIO,0)-COALESCE(MIO2,0)-COALESCE(IZNOS,0)-COALESCE(ZOST2,0)) AS NETO "
				+ "FROM ISPLATA WHERE DC STARTING WITH @God GROUP BY 1 ORDER BY 1", Data.Connection);
			// A two-digit year prefix: 2024 gives "24" and 2005 gives "05", and STARTING WITH
			// matches every month of it. Years 100 apart give the same prefix.
			da.SelectCommand.Parameters.AddWithValue("@God", (Godina.Value % 100).ToString("00"));
			da.Fill(Rad1g);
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
			lGodina = new Label();
			Godina = new IntEdit();
			Grid = new myGridView();
			Print = new PrintBtn();
			Exit = new ExitBtn();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// lGodina
			// 
			lGodina.Location = new Point(10, 14);
			lGodina.Name = "lGodina";
			lGodina.Size = new Size(70, 26);
			lGodina.Text = "Godina";
			// 
			// Godina
			// 
			Godina.Location = new Point(90, 12);
			Godina.MaxLength = 4;
			Godina.Name = "Godina";
			Godina.Size = new Size(70, 26);
			Godina.TabIndex = 0;
			Godina.Leave += new EventHandler(Godina_Leave);
			// 
			// Grid
			// 
			Grid.AllowUserToAddRows = false;
			Grid.AdjustWidth = 1;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.ReadOnly = true;
			Grid.Size = new Size(640, 360);
			Grid.TabIndex = 1;
			Grid.TabStop = false;
			// 
			// Print
			// 
			Print.Location = new Point(140, 425);
			Print.Mod = 0;
			Print.Name = "Print";
			Print.PreviewText = "Prethodni pregled";
			Print.PrintText = "Ispis";
			Print.Simplex = false;
			Print.Size = new Size(120, 30);
			Print.TabIndex = 2;
			Print.Text = "Ispis";
			Print.Click += new EventHandler(Print_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(380, 425);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 3;
			Exit.Text = "Izlaz";
			// 
			// IpodRAD1G
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(640, 470);
			Controls.Add(lGodina);
			Controls.Add(Godina);
			Controls.Add(Grid);
			Controls.Add(Print);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "IpodRAD1G";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		[STAThread]
		public static DialogResult Run() {
			IpodRAD1G rad = new IpodRAD1G();
			return rad.ShowDialog();
		}

		private void Godina_Leave(object sender, EventArgs e) {
			// Leaving toward Exit skips the reload so closing doesn't wait on the query.
			if (!Exit.Focused) Fill();
		}

		private void Print_Click(object sender, System.EventArgs e) {
			IpodRAD1GRep report = new IpodRAD1GRep(this);
			if(Print.Mod==PrinterModEnum.Preview)
				report.Preview();
			else
				report.Print();
			report.CreatePdfFile();
		}
	}
	public class IpodRAD1GRep:StandardReport {
		public IpodRAD1GRep(IpodRAD1G refForm) {
			// Stored in that year's Place folder under a fixed name, so a new print replaces that
			// year's PDF.
			this.PdfFilePath = Udf.GetArhivaDir("Place", refForm.Godina.Text) + "RAD-1G.pdf";
			this.dataView = refForm.Rad1gDV;
			Naslov.Text = "RAD-1G Zaposleni i plaće " + refForm.Godina.Text + ".";
			pNaslov.Text = User.Naziv;
			this.Columns = refForm.Grid.ColArray;
		}
	}
}
