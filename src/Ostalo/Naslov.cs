using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Naslovna stranica dokumenta (natječaja): naslov i podnaslov, ispis naslovnice
	/// (NaslovRep.Naslovnica).
	/// </summary>
	public class Naslov : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Label lNaslov;
		private Label lPodnaslov;
		public TextBox tNaslov;
		public TextBox tPodnaslov;
		public CheckBox Polozeno;
		private PrintBtn Print;
		private ExitBtn Exit;

		public Naslov() {
			InitializeComponent();
			// The subtitle starts as the user's name and can be overwritten before printing.
			Text = "Naslovnica " + User.Naziv;
			tPodnaslov.Text = User.Naziv;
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
			lNaslov = new Label();
			lPodnaslov = new Label();
			tNaslov = new TextBox();
			tPodnaslov = new TextBox();
			Polozeno = new CheckBox();
			Print = new PrintBtn();
			Exit = new ExitBtn();
			SuspendLayout();
			// 
			// lNaslov
			// 
			lNaslov.Location = new Point(10, 20);
			lNaslov.Name = "lNaslov";
			lNaslov.Size = new Size(100, 26);
			lNaslov.Text = "Naslov";
			// 
			// tNaslov
			// 
			tNaslov.Location = new Point(120, 18);
			tNaslov.Name = "tNaslov";
			tNaslov.Size = new Size(450, 26);
			tNaslov.TabIndex = 0;
			// 
			// lPodnaslov
			// 
			lPodnaslov.Location = new Point(10, 60);
			lPodnaslov.Name = "lPodnaslov";
			lPodnaslov.Size = new Size(100, 26);
			lPodnaslov.Text = "Podnaslov";
			// 
			// tPodnaslov
			// 
			tPodnaslov.Location = new Point(120, 58);
			tPodnaslov.Name = "tPodnaslov";
			tPodnaslov.Size = new Size(450, 26);
			tPodnaslov.TabIndex = 1;
			// 
			// Polozeno
			// 
			Polozeno.Location = new Point(120, 98);
			Polozeno.Name = "Polozeno";
			Polozeno.Size = new Size(200, 26);
			Polozeno.TabIndex = 2;
			Polozeno.Text = "Položeni papir";
			// 
			// Print
			// 
			Print.Location = new Point(120, 145);
			Print.Mod = 1;
			Print.Name = "Print";
			Print.PreviewText = "Prethodni pregled";
			Print.PrintText = "Ispis";
			Print.Simplex = false;
			Print.Size = new Size(160, 30);
			Print.TabIndex = 3;
			Print.Text = "Prethodni pregled";
			Print.Click += new EventHandler(Print_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(360, 145);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 4;
			Exit.Text = "Izlaz";
			// 
			// Naslov
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(600, 190);
			Controls.Add(lNaslov);
			Controls.Add(tNaslov);
			Controls.Add(lPodnaslov);
			Controls.Add(tPodnaslov);
			Controls.Add(Polozeno);
			Controls.Add(Print);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "Naslov";
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
			PerformLayout();
		}
		[STAThread]
		public static DialogResult Run() {
			Naslov naslov = new Naslov();
			return naslov.ShowDialog();
		}

		private void Print_Click(object sender, System.EventArgs e) {
			NaslovPrt report = new NaslovPrt(this);
			if(Print.Mod==PrinterModEnum.Preview)
				report.Preview();
			else
				report.Print();
			// The PDF is written after either the preview or the print. It replays the pages from
			// the start, so it does not depend on how far the preview got.
			report.CreatePdfFile();
		}
	}

	/// <summary>
	/// Samo naslovnica, jedna stranica.
	/// </summary>
	public class NaslovPrt:StandardReport {
		private ReportBand naslovnica;

		public NaslovPrt(Naslov refForm) {
			// The same choice goes to NaslovRep.Naslovnica, which sets the title height for a
			// landscape page.
			this.Landscape = refForm.Polozeno.Checked;
			this.PdfFilePath = Udf.GetArhivaDir("Arhiva Reporta") + "Naslovnica.pdf";
			naslovnica = NaslovRep.Naslovnica(refForm.tNaslov.Text, refForm.tPodnaslov.Text, refForm.Polozeno.Checked);
		}

		protected override void printDoc_PrintPage(object sender, PrintPageEventArgs ev) {
			// One page only: the title band from the top margin, with no page header and no rows.
			bandY = ev.MarginBounds.Top;
			DrawBand(naslovnica, ev);
			ev.HasMorePages = false;
		}
	}
}
