using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Inventurna lista: upis i ispravak dugotrajne imovine (TImovina): naziv, datum nabave,
	/// nabavna vrijednost, stopa otpisa i konto.
	/// </summary>
	public class Dimovina : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		public myGridView Grid;
		public SaveBtn Save;
		private ExitBtn Exit;
		private Label Naslov;
		public TImovina tImovina;
		public DataView Imovina;

		public Dimovina() {
			tImovina = new TImovina();
			tImovina.Da.Fill(tImovina.Table);
			Imovina = new DataView(tImovina.Table);
			InitializeComponent();
			Text = "Dugotrajna imovina - inventurna lista " + User.Naziv;
			Grid.DataSource = Imovina;
			Grid.ColArray = new string[] { "SIFRAOS", "NAZIV", "DATUM", "NABAVNA", "STOPAAMOR", "KONTO" };
		}

		/// <summary>
		/// Nova imovina je u upotrebi (POKRENUT 1) i još nije otpisivana: sadašnja vrijednost je
		/// nabavna, zadnji otpis na dan nabave.
		/// </summary>
		public void Spremi() {
			Grid.EndEdit();
			// Commits the row still being edited, so the Select below sees it.
			BindingContext[Imovina].EndCurrentEdit();
			// Rows without SIFRAOS, such as the empty new grid row, are dropped. Delete on a
			// never-saved row removes it outright, so the next loop does not see it.
			foreach (DataRow r in tImovina.Table.Select("SIFRAOS IS NULL")) r.Delete();
			foreach (DataRow r in tImovina.Table.Rows) {
				// Only new rows get the defaults below; existing rows are saved as edited.
				if (r.RowState != DataRowState.Added) continue;
				if (r["POKRENUT"] == DBNull.Value) r["POKRENUT"] = 1;
				if (r["POCETNI"] == DBNull.Value) r["POCETNI"] = r["NABAVNA"];
				if (r["DATOTPISA"] == DBNull.Value) r["DATOTPISA"] = r["DATUM"];
			}
			// One Update writes the inserts, edits and deletions together.
			tImovina.Da.Update(tImovina.Table);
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
			Save = new SaveBtn();
			Exit = new ExitBtn();
			Naslov = new Label();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// Grid
			// 
			Grid.AdjustWidth = 1;
			Grid.AllowUserToAddRows = true;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.Size = new Size(792, 463);
			Grid.TabIndex = 0;
			// 
			// Save
			// 
			Save.Location = new Point(168, 530);
			Save.Name = "Save";
			Save.Size = new Size(120, 30);
			Save.TabIndex = 1;
			Save.Text = "Spremi";
			Save.Click += new EventHandler(Save_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(520, 530);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 2;
			Exit.Text = "Izlaz";
			// 
			// Naslov
			// 
			Naslov.BorderStyle = BorderStyle.Fixed3D;
			Naslov.Font = new Font("Arial Narrow", 18F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Naslov.ForeColor = SystemColors.HotTrack;
			Naslov.Location = new Point(0, 0);
			Naslov.Name = "Naslov";
			Naslov.Size = new Size(792, 50);
			Naslov.Text = "Dugotrajna imovina";
			Naslov.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// Dimovina
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(Grid);
			Controls.Add(Save);
			Controls.Add(Exit);
			Controls.Add(Naslov);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "Dimovina";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			Dimovina dim = new Dimovina();
			return dim.ShowDialog();
		}

		private void Save_Click(object sender, EventArgs e) {
			Spremi();
		}
	}
}
