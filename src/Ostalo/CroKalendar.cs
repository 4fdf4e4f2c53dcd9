using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Kalendar godine: blagdani i neradni dani u Hrvatskoj, s ispisom.
	/// </summary>
	public class CroKalendar : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Label lGodina;
		public IntEdit Godina;
		public myGridView Grid;
		private PrintBtn Print;
		private ExitBtn Exit;
		public DataView Kalendar;
		static string[] dani = { "nedjelja", "ponedjeljak", "utorak", "srijeda", "četvrtak", "petak", "subota" };

		public CroKalendar() {
			// The view sorts on Datum, so rows added out of date order, such as Dan državnosti
			// after Božić, still show by date. It starts on the current year so the grid has a
			// source before Godina is set.
			Kalendar = new DataView(Blagdani(DateTime.Now.Year), "", "Datum", DataViewRowState.CurrentRows);
			InitializeComponent();
			Text = "Kalendar - blagdani i neradni dani";
			Grid.DataSource = Kalendar;
			Grid.ColArray = new string[] { "Datum", "Dan", "Naziv" };
			Godina.Value = User.Godina > 0 ? User.Godina : DateTime.Now.Year;
			Fill();
		}

		/// <summary>
		/// Uskrs po gregorijanskom računu (Meeus/Jones/Butcher).
		/// </summary>
		public static DateTime Uskrs(int godina) {
			// Worked for 2024: a=10, b=20, c=24, d=5, e=0, f=1, g=6, h=4, i=6, k=0, l=5, m=0. That
			// gives 123/31 = 3 (March) and 123%31+1 = 31, so 31 March.
			int a = godina % 19, b = godina / 100, c = godina % 100;
			int d = b / 4, e = b % 4, f = (b + 8) / 25, g = (b - f + 1) / 3;
			int h = (19 * a + b - d - g + 15) % 30;
			int i = c / 4, k = c % 4;
			int l = (32 + 2 * e + 2 * i - h - k) % 7;
			int m = (a + 11 * h + 22 * l) / 451;
			int mj = (h + l - 7 * m + 114) / 31;
			int dan = (h + l - 7 * m + 114) % 31 + 1;
			return new DateTime(godina, mj, dan);
		}

		/// <summary>
		/// Blagdani i neradni dani godine po Zakonu o blagdanima. Dva blagdana mogu pasti na isti
		/// dan (npr. Tijelovo i Dan državnosti 2024.).
		/// </summary>
		public static DataTable Blagdani(int godina) {
			DataTable t = new DataTable("Kalendar");
			t.Columns.Add("Datum", typeof(DateTime));
			t.Columns.Add("Dan");
			t.Columns.Add("Naziv");
			DateTime uskrs = Uskrs(godina);
			Dodaj(t, new DateTime(godina, 1, 1), "Nova godina");
			Dodaj(t, new DateTime(godina, 1, 6), "Bogojavljenje ili Sveta tri kralja");
			Dodaj(t, uskrs, "Uskrs");
			Dodaj(t, uskrs.AddDays(1), "Uskrsni ponedjeljak");
			Dodaj(t, new DateTime(godina, 5, 1), "Praznik rada");
			// 60 days after Easter. In 2024 that is 31 March + 60 = 30 May, the same date as Dan
			// državnosti, so two rows share that date.
			Dodaj(t, uskrs.AddDays(60), "Tijelovo");
			Dodaj(t, new DateTime(godina, 6, 22), "Dan antifašističke borbe");
			Dodaj(t, new DateTime(godina, 8, 5), "Dan pobjede i domovinske zahvalnosti i Dan hrvatskih branitelja");
			Dodaj(t, new DateTime(godina, 8, 15), "Velika Gospa");
			Dodaj(t, new DateTime(godina, 11, 1), "Svi sveti");
			Dodaj(t, new DateTime(godina, 12, 25), "Božić");
			Dodaj(t, new DateTime(godina, 12, 26), "Sveti Stjepan");
			Dodaj(t, new DateTime(godina, 5, 30), "Dan državnosti");
			Dodaj(t, new DateTime(godina, 11, 18), "Dan sjećanja na žrtve Domovinskog rata");
			return t;
		}

		static void Dodaj(DataTable t, DateTime datum, string naziv) {
			// DayOfWeek is 0 for Sunday, so dani must start with "nedjelja".
			t.Rows.Add(datum, dani[(int)datum.DayOfWeek], naziv);
		}

		private void Fill() {
			// Rows are replaced in the same table so the grid and the report keep their binding to
			// Kalendar.
			Kalendar.Table.Clear();
			// ImportRow copies each row because the source rows belong to another DataTable.
			foreach (DataRow r in Blagdani(Godina.Value).Rows) Kalendar.Table.ImportRow(r);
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
			Grid.Size = new Size(640, 400);
			Grid.TabIndex = 1;
			Grid.TabStop = false;
			// 
			// Print
			// 
			Print.Location = new Point(140, 465);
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
			Exit.Location = new Point(380, 465);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 3;
			Exit.Text = "Izlaz";
			// 
			// CroKalendar
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(640, 510);
			Controls.Add(lGodina);
			Controls.Add(Godina);
			Controls.Add(Grid);
			Controls.Add(Print);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "CroKalendar";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		[STAThread]
		public static DialogResult Run() {
			CroKalendar kal = new CroKalendar();
			return kal.ShowDialog();
		}

		private void Godina_Leave(object sender, EventArgs e) {
			// new DateTime throws for a year of 0 or less, so such a value keeps the previous
			// year's rows.
			if (Godina.Value > 0) Fill();
		}

		private void Print_Click(object sender, System.EventArgs e) {
			CroKalendarRep report = new CroKalendarRep(this);
			if(Print.Mod==PrinterModEnum.Preview)
				report.Preview();
			else
				report.Print();
			// The PDF is written in both modes, after the preview or the print.
			report.CreatePdfFile();
		}
	}
	public class CroKalendarRep:StandardReport {
		public CroKalendarRep(CroKalendar refForm) {
			// The year from the field is part of the file name, so each year has its own PDF.
			this.PdfFilePath = Udf.GetArhivaDir("Arhiva Reporta") + "Kalendar" + refForm.Godina.Text + ".pdf";
			this.dataView = refForm.Kalendar;
			Naslov.Text = "Blagdani i neradni dani " + refForm.Godina.Text + ".";
			pNaslov.Text = User.Naziv;
			this.Columns = refForm.Grid.ColArray;
		}
	}
}
