using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Pregled podataka tablične datoteke (CSV/tekst iz Excela): prvi red su nazivi kolona,
	/// razdjelnik je ';', tab ili ',' kako ga nađe u prvom redu.
	/// </summary>
	public class ExDataBws : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Button Otvori;
		private Label Datoteka;
		public myGridView Grid;
		private ExitBtn Exit;
		public DataTable Podaci;

		public ExDataBws() {
			InitializeComponent();
			Text = "Pregled podataka iz datoteke";
		}

		/// <summary>
		/// An empty file gives a table with no columns. Fields are split on every separator, and
		/// only the surrounding spaces and quotes are removed.
		/// </summary>
		public static DataTable Citaj(string path) {
			string[] redovi = File.ReadAllLines(path, Encoding.UTF8);
			DataTable t = new DataTable(Path.GetFileNameWithoutExtension(path));
			if (redovi.Length == 0) return t;
			char sep = ',';
			// ';' wins over tab and tab wins over ','. A header "a;b,c" gives two columns, "a" and
			// "b,c".
			if (redovi[0].IndexOf(';') >= 0) sep = ';';
			else if (redovi[0].IndexOf('\t') >= 0) sep = '\t';
			foreach (string ime in redovi[0].Split(sep)) {
				string naziv = ime.Trim().Trim('"');
				// Kolona bez naziva ili s istim nazivom dobije redni broj.
				if (naziv == "" || t.Columns.Contains(naziv)) naziv = "K" + (t.Columns.Count + 1);
				// Header "A;;A" gives the columns A, K2 and K3.
				t.Columns.Add(naziv);
			}
			for (int i = 1; i < redovi.Length; i++) {
				// Blank lines are skipped so they don't become empty rows.
				if (redovi[i].Trim() == "") continue;
				string[] polja = redovi[i].Split(sep);
				DataRow r = t.NewRow();
				// Fields beyond the header's column count are dropped. Missing fields stay DBNull.
				for (int j = 0; j < polja.Length && j < t.Columns.Count; j++) r[j] = polja[j].Trim().Trim('"');
				t.Rows.Add(r);
			}
			return t;
		}

		public void Prikazi(string path) {
			Podaci = Citaj(path);
			Datoteka.Text = path;
			Grid.DataSource = Podaci;
			string[] cols = new string[Podaci.Columns.Count];
			for (int i = 0; i < cols.Length; i++) cols[i] = Podaci.Columns[i].ColumnName;
			Grid.ColArray = cols;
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
			Otvori = new Button();
			Datoteka = new Label();
			Grid = new myGridView();
			Exit = new ExitBtn();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// Otvori
			// 
			Otvori.Location = new Point(10, 10);
			Otvori.Name = "Otvori";
			Otvori.Size = new Size(120, 30);
			Otvori.TabIndex = 0;
			Otvori.Text = "Datoteka...";
			Otvori.Click += new EventHandler(Otvori_Click);
			// 
			// Datoteka
			// 
			Datoteka.Location = new Point(140, 14);
			Datoteka.Name = "Datoteka";
			Datoteka.Size = new Size(640, 26);
			// 
			// Grid
			// 
			Grid.AllowUserToAddRows = false;
			Grid.AdjustWidth = 0;
			Grid.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.ReadOnly = true;
			Grid.Size = new Size(792, 463);
			Grid.TabIndex = 1;
			// 
			// Exit
			// 
			Exit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(660, 530);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 2;
			Exit.Text = "Izlaz";
			// 
			// ExDataBws
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(Otvori);
			Controls.Add(Datoteka);
			Controls.Add(Grid);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "ExDataBws";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			ExDataBws bws = new ExDataBws();
			return bws.ShowDialog();
		}

		private void Otvori_Click(object sender, EventArgs e) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "CSV/tekst (*.csv;*.txt)|*.csv;*.txt|Sve datoteke (*.*)|*.*";
			if (dlg.ShowDialog() == DialogResult.OK) Prikazi(dlg.FileName);
		}
	}
}
