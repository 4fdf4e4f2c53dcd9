using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Upis jednog naloga za plaćanje u TVir i ispis njegove uplatnice HUB-3 (Hub3.Run ga
	/// nakon ispisa sprema).
	/// </summary>
	public class HubVir : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Label lPrimatelj;
		private Label lIban;
		private Label lModel;
		private Label lPnb1;
		private Label lPnb2;
		private Label lOpis;
		private Label lIznos;
		private Label lDatum;
		public TextBox Primatelj;
		public TextBox Iban;
		public TextBox Model;
		public TextBox Pnb1;
		public TextBox Pnb2;
		public TextBox Opis;
		public NumEdit Iznos;
		public DateEdit Datum;
		public PrintBtn Print;
		private ExitBtn Exit;
		public TVir tVir;
		public DataView Vir;

		public HubVir() {
			tVir = new TVir();
			Vir = new DataView(tVir.Table);
			InitializeComponent();
			Text = "Nalog za plaćanje (HUB-3) " + User.Naziv;
			Datum.Value = DateTime.Today;
		}

		/// <summary>
		/// Nalog iz polja forme kao novi red TVir (stupci koje čita Hub3).
		/// </summary>
		public void Upis() {
			// The new row is committed to tVir.Table by EndEdit. It is not saved to the database
			// here.
			DataRowView r = Vir.AddNew();
			r.BeginEdit();
			r["Datum"] = Datum.Value;
			r["NAZPARTNERA"] = Primatelj.Text;
			// Spaces typed between IBAN groups are removed.
			r["IZESD"] = Iban.Text.Replace(" ", "");
			r["Model"] = Model.Text;
			r["Pnb1"] = Pnb1.Text;
			r["Pnb2"] = Pnb2.Text;
			r["Osvr"] = Opis.Text;
			r["Iznos"] = Iznos.Value;
			r.EndEdit();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Lab adds the label to Controls itself, which is why the labels are missing from the
		/// later Controls.Add list.
		/// </summary>
		private Label Lab(string text, int y) {
			Label l = new Label();
			l.Location = new Point(10, y + 2);
			l.Size = new Size(200, 26);
			l.Text = text;
			Controls.Add(l);
			return l;
		}
		private void InitializeComponent() {
			Primatelj = new TextBox();
			Iban = new TextBox();
			Model = new TextBox();
			Pnb1 = new TextBox();
			Pnb2 = new TextBox();
			Opis = new TextBox();
			Iznos = new NumEdit();
			Datum = new DateEdit();
			Print = new PrintBtn();
			Exit = new ExitBtn();
			SuspendLayout();
			lPrimatelj = Lab("Primatelj", 10);
			lIban = Lab("IBAN primatelja", 45);
			lModel = Lab("Model", 80);
			lPnb1 = Lab("Poziv na broj platitelja", 115);
			lPnb2 = Lab("Poziv na broj primatelja", 150);
			lOpis = Lab("Opis plaćanja", 185);
			lIznos = Lab("Iznos", 220);
			lDatum = Lab("Datum izvršenja", 255);
			// 
			// Primatelj
			// 
			Primatelj.Location = new Point(220, 10);
			Primatelj.MaxLength = 60;
			Primatelj.Name = "Primatelj";
			Primatelj.Size = new Size(360, 26);
			Primatelj.TabIndex = 0;
			// 
			// Iban
			// 
			Iban.Location = new Point(220, 45);
			Iban.MaxLength = 34;
			Iban.Name = "Iban";
			Iban.Size = new Size(260, 26);
			Iban.TabIndex = 1;
			// 
			// Model
			// 
			Model.Location = new Point(220, 80);
			Model.MaxLength = 2;
			Model.Name = "Model";
			Model.Size = new Size(40, 26);
			Model.TabIndex = 2;
			Model.Text = "99";
			// 
			// Pnb1
			// 
			Pnb1.Location = new Point(220, 115);
			Pnb1.MaxLength = 22;
			Pnb1.Name = "Pnb1";
			Pnb1.Size = new Size(260, 26);
			Pnb1.TabIndex = 3;
			// 
			// Pnb2
			// 
			Pnb2.Location = new Point(220, 150);
			Pnb2.MaxLength = 22;
			Pnb2.Name = "Pnb2";
			Pnb2.Size = new Size(260, 26);
			Pnb2.TabIndex = 4;
			// 
			// Opis
			// 
			Opis.Location = new Point(220, 185);
			Opis.MaxLength = 36;
			Opis.Name = "Opis";
			Opis.Size = new Size(360, 26);
			Opis.TabIndex = 5;
			// 
			// Iznos
			// 
			Iznos.DisplayMask = Udf.NumDispFormat;
			Iznos.Location = new Point(220, 220);
			Iznos.Name = "Iznos";
			Iznos.Size = new Size(140, 26);
			Iznos.TabIndex = 6;
			// 
			// Datum
			// 
			Datum.Location = new Point(220, 255);
			Datum.Name = "Datum";
			Datum.Size = new Size(110, 26);
			Datum.TabIndex = 7;
			// 
			// Print
			// 
			Print.Location = new Point(120, 300);
			Print.Mod = 0;
			Print.Name = "Print";
			Print.PreviewText = "Prethodni pregled";
			Print.PrintText = "Ispis";
			Print.Simplex = false;
			Print.Size = new Size(160, 30);
			Print.TabIndex = 8;
			Print.Text = "Ispis";
			Print.Click += new EventHandler(Print_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(340, 300);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 9;
			Exit.Text = "Izlaz";
			// 
			// HubVir
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(600, 345);
			Controls.Add(Primatelj);
			Controls.Add(Iban);
			Controls.Add(Model);
			Controls.Add(Pnb1);
			Controls.Add(Pnb2);
			Controls.Add(Opis);
			Controls.Add(Iznos);
			Controls.Add(Datum);
			Controls.Add(Print);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "HubVir";
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
			PerformLayout();
		}
		[STAThread]
		public static DialogResult Run() {
			HubVir hub = new HubVir();
			return hub.ShowDialog();
		}

		private void Print_Click(object sender, System.EventArgs e) {
			// The order is added just before printing, and Hub3.Run saves it.
			Upis();
			Hub3.Run(tVir, Vir, Print.Mod);
			// Cleared so the next print holds only the next order. Only Iznos is reset; the other
			// fields stay for a similar next order.
			tVir.Table.Clear();
			Iznos.Value = 0;
			Primatelj.Focus();
		}
	}
}
