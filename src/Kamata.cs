/*
 * A modal dialog that computes simple interest on a principal, a start and end date and an annual
 * percentage rate. Run shows the form. Load sets both dates to today and the rate to 8. Leaving
 * the input panel recalculates the interest and the final amount into the lower fields. Nothing is
 * recalculated while the user is still editing inside that panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro
{
	public class Kamata : Form
	{
		private System.ComponentModel.Container components;
		private HelpProvider helpProvider;
		private Panel panel1;
		private Label label9;
		private Label razmak4;
		private Label iznLabel;
		private NumEdit materijalnaOsnova;
		private DateEdit datumOd;
		private NumEdit stopaKamata;
		private DateEdit datumDo;
		private ExitBtn exitBtn;
		private Panel panel2;
		private Label label8;
		private Label label10;
		private NumEdit iznos;
		private NumEdit konacanIznos;
		private Label razmak4used;
		private Label label7;

		public Kamata()
		{
			InitializeComponent();
			// The caption is built from shared strings and the current user's name.
			Text = Cmn.Kamata + User.Naziv + Cmn.Posrednik;

			helpProvider.HelpNamespace = User.WebHelp + Cmn.Kamata;
			helpProvider.SetShowHelp(this, true);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			razmak4 = new System.Windows.Forms.Label();
			iznLabel = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			exitBtn = new ExitBtn();
			panel2 = new System.Windows.Forms.Panel();
			label8 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			panel1 = new System.Windows.Forms.Panel();
			razmak4used = new System.Windows.Forms.Label();
			helpProvider = new System.Windows.Forms.HelpProvider();
			label7 = new System.Windows.Forms.Label();
			materijalnaOsnova = new NumEdit();
			datumOd = new DateEdit();
			stopaKamata = new NumEdit();
			datumDo = new DateEdit();
			iznos = new NumEdit();
			konacanIznos = new NumEdit();
			panel2.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// razmak4
			// 
			razmak4.Location = new System.Drawing.Point(64, 98);
			razmak4.Name = "razmak4";
			razmak4.Size = new System.Drawing.Size(195, 19);
			razmak4.TabIndex = 1;
			razmak4.Text = "Vrijeme (u danima), t :";
			// 
			// iznLabel
			// 
			iznLabel.Location = new System.Drawing.Point(64, 60);
			iznLabel.Name = "iznLabel";
			iznLabel.Size = new System.Drawing.Size(237, 19);
			iznLabel.TabIndex = 2;
			iznLabel.Text = "Glavnica (u kunama) :";
			// 
			// label9
			// 
			label9.Font = new System.Drawing.Font(Cmn.DefaultFontName, 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			label9.Location = new System.Drawing.Point(64, 21);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(409, 19);
			label9.TabIndex = 0;
			label9.Text = "Materijalna osnova f-je akumulacije, M :";
			// 
			// exitBtn
			// 
			exitBtn.Location = new System.Drawing.Point(270, 359);
			exitBtn.Name = "exitBtn";
			exitBtn.Size = new System.Drawing.Size(120, 30);
			exitBtn.TabIndex = 2;
			exitBtn.Text = "Izlaz";
			// 
			// panel2
			// 
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel2.Controls.Add(iznos);
			panel2.Controls.Add(konacanIznos);
			panel2.Controls.Add(label8);
			panel2.Controls.Add(label10);
			panel2.Location = new System.Drawing.Point(0, 241);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(500, 101);
			panel2.TabIndex = 3;
			panel2.Text = "panel2";
			// 
			// label8
			// 
			label8.Font = new System.Drawing.Font(Cmn.DefaultFontName, 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			label8.ForeColor = System.Drawing.Color.Blue;
			label8.Location = new System.Drawing.Point(64, 21);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(384, 19);
			label8.TabIndex = 0;
			label8.Text = "Kamata (u kunama) :";
			// 
			// label10
			// 
			label10.Font = new System.Drawing.Font(Cmn.DefaultFontName, 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			label10.ForeColor = System.Drawing.Color.Blue;
			label10.Location = new System.Drawing.Point(64, 60);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(384, 20);
			label10.TabIndex = 1;
			label10.Text = "Konačna svota";
			// 
			// panel1
			// 
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(razmak4);
			panel1.Controls.Add(iznLabel);
			panel1.Controls.Add(materijalnaOsnova);
			panel1.Controls.Add(datumOd);
			panel1.Controls.Add(stopaKamata);
			panel1.Controls.Add(datumDo);
			panel1.Controls.Add(label9);
			panel1.Controls.Add(razmak4used);
			panel1.Location = new System.Drawing.Point(0, 64);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(500, 177);
			panel1.TabIndex = 1;
			panel1.Leave += new System.EventHandler(this.panel1_Leave);
			// 
			// razmak4used
			// 
			razmak4used.Location = new System.Drawing.Point(64, 138);
			razmak4used.Name = "razmak4used";
			razmak4used.Size = new System.Drawing.Size(347, 19);
			razmak4used.TabIndex = 7;
			razmak4used.Text = "Stopa od akumulacije (godišnja kamatna stopa), q (u %) :";
			// 
			// label7
			// 
			label7.Font = new System.Drawing.Font(Cmn.DefaultFontName, 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			label7.ForeColor = System.Drawing.Color.Blue;
			label7.Location = new System.Drawing.Point(-4, 0);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(504, 61);
			label7.TabIndex = 4;
			label7.Text = "Simulacija od\r\nJednostavne kamate";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// materijalnaOsnova
			// 
			materijalnaOsnova.DisplayMask = "###,###,###,##0.00";
			materijalnaOsnova.Location = new System.Drawing.Point(289, 18);
			materijalnaOsnova.MaxLength = 13;
			materijalnaOsnova.Name = "materijalnaOsnova";
			materijalnaOsnova.Size = new System.Drawing.Size(118, 26);
			materijalnaOsnova.TabIndex = 3;
			materijalnaOsnova.Text = "";
			materijalnaOsnova.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			materijalnaOsnova.Value = 0;
			// 
			// datumOd
			// 
			datumOd.Flags = DateTimeFormat.Flags.Numeric;
			datumOd.Location = new System.Drawing.Point(314, 59);
			datumOd.Name = "datumOd";
			datumOd.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			datumOd.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			datumOd.Size = new System.Drawing.Size(93, 26);
			datumOd.TabIndex = 4;
			datumOd.Text = "  .  .    ";
			datumOd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			datumOd.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			// 
			// stopaKamata
			// 
			stopaKamata.DisplayMask = "###,###,###,##0.00";
			stopaKamata.Location = new System.Drawing.Point(295, 135);
			stopaKamata.MaxLength = 13;
			stopaKamata.Name = "stopaKamata";
			stopaKamata.Size = new System.Drawing.Size(49, 26);
			stopaKamata.TabIndex = 5;
			stopaKamata.Text = "";
			stopaKamata.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			stopaKamata.Value = 0;
			// 
			// datumDo
			// 
			datumDo.Flags = DateTimeFormat.Flags.Numeric;
			datumDo.Location = new System.Drawing.Point(314, 97);
			datumDo.Name = "datumDo";
			datumDo.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			datumDo.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			datumDo.Size = new System.Drawing.Size(93, 26);
			datumDo.TabIndex = 6;
			datumDo.Text = "  .  .    ";
			datumDo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			datumDo.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			// 
			// iznos
			// 
			iznos.DisplayMask = "###,###,###,##0.00";
			iznos.Location = new System.Drawing.Point(267, 18);
			iznos.MaxLength = 13;
			iznos.Name = "iznos";
			iznos.Size = new System.Drawing.Size(118, 26);
			iznos.TabIndex = 2;
			iznos.Text = "";
			iznos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			iznos.Value = 0;
			// 
			// konacanIznos
			// 
			konacanIznos.DisplayMask = "###,###,###,##0.00";
			konacanIznos.Location = new System.Drawing.Point(267, 57);
			konacanIznos.MaxLength = 13;
			konacanIznos.Name = "konacanIznos";
			konacanIznos.Size = new System.Drawing.Size(118, 26);
			konacanIznos.TabIndex = 3;
			konacanIznos.Text = "";
			konacanIznos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			konacanIznos.Value = 0;
			// 
			// AutoSimple2Form
			// 
			ClientSize = new System.Drawing.Size(500, 398);
			Controls.Add(label7);
			Controls.Add(panel1);
			Controls.Add(exitBtn);
			Controls.Add(panel2);
			Font = new System.Drawing.Font(Cmn.DefaultFontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			Name = "AutoSimple2Form";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Jednostavna kamata (Simple method)";
			Load += new System.EventHandler(this.Kamata_Load);
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			ResumeLayout(false);
		}
		#endregion

		[STAThread]
		public static DialogResult Run()
		{
			// The using block disposes the form once ShowDialog returns, so the caller gets only
			// the dialog result.
			using (Kamata frm = new Kamata())
				return frm.ShowDialog();
		}

		private void Kamata_Load(object sender, EventArgs e)
		{
			// Both dates start equal, so the day count is zero until the user changes one of them.
			datumOd.Value = DateTime.Now;
			datumDo.Value = DateTime.Now;
			stopaKamata.Value = 8;
		}

		private void panel1_Leave(object sender, EventArgs e)
		{// Konačan iznos
			DateTime pocetak = datumOd.Value;
			// The year length follows only the start date's year, even when the period runs into
			// another year.
			int dana_u_godini = 365;
			if (DateTime.IsLeapYear(pocetak.Year))
				dana_u_godini = 366;

			TimeSpan razdoblje = datumDo.Value - datumOd.Value;
			// Days drops any time of day. An end date before the start gives a negative count and
			// so negative interest.
			int time_u_danima = razdoblje.Days;

			// M·q·t / (year·100), rounded to cents: 10000 at 8% for 30 days in a 365-day year
			// gives 2400000 / 36500 = 65.75.
			iznos.Value = Math.Round(materijalnaOsnova.Value * stopaKamata.Value * time_u_danima / (dana_u_godini * 100), 2);
			konacanIznos.Value = materijalnaOsnova.Value + iznos.Value;
		}
	}
}
