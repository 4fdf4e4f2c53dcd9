using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// PDF dokumenti u arhivi (Udf.GetArhivaDir); dvoklik otvara dokument u User.PdfReader
	/// ili u programu sustava za PDF.
	/// </summary>
	public class PdfDocs : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		public myGridView Grid;
		private ExitBtn Exit;
		private Label Naslov;
		public DataView Docs;

		public PdfDocs() {
			InitializeComponent();
			Text = "Dokumenti u arhivi " + User.Naziv;
			Docs = new DataView(Popis(Udf.GetArhivaDir("")));
			Docs.Sort = "Datum DESC";
			Grid.DataSource = Docs;
			Grid.ColArray = new string[] { "Datoteka", "Mapa", "Datum" };
		}

		/// <summary>
		/// Svi PDF-ovi ispod mape arhive, s mapom (relativnom) i vremenom zadnje promjene.
		/// </summary>
		public static DataTable Popis(string arhiva) {
			DataTable t = new DataTable("Pdf");
			t.Columns.Add("Datoteka");
			t.Columns.Add("Mapa");
			t.Columns.Add("Datum", typeof(DateTime));
			t.Columns.Add("Putanja");
			foreach (string f in Directory.GetFiles(arhiva, "*.pdf", SearchOption.AllDirectories))
				t.Rows.Add(Path.GetFileName(f), Path.GetDirectoryName(f).Substring(arhiva.Length - 1).Trim(Path.DirectorySeparatorChar), File.GetLastWriteTime(f), f);
			return t;
		}

		public static void Otvori(string path) {
			// An empty PdfReader leaves the file to the system's PDF program. The path is quoted
			// so names with spaces stay whole.
			if (User.PdfReader != "")
				Process.Start(User.PdfReader, "\"" + path + "\"");
			else
				Process.Start(path);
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
			Exit = new ExitBtn();
			Naslov = new Label();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// Grid
			// 
			Grid.AllowUserToAddRows = false;
			Grid.AdjustWidth = 1;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.ReadOnly = true;
			Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Grid.Size = new Size(792, 463);
			Grid.TabIndex = 0;
			Grid.CellDoubleClick += new DataGridViewCellEventHandler(Grid_CellDoubleClick);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(336, 530);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 1;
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
			Naslov.Text = "Dokumenti (PDF) - dvoklik otvara dokument";
			Naslov.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// PdfDocs
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(Grid);
			Controls.Add(Exit);
			Controls.Add(Naslov);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "PdfDocs";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			PdfDocs docs = new PdfDocs();
			return docs.ShowDialog();
		}

		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			// RowIndex -1 is the header. The grid shows Docs in its current sort, so the row is
			// looked up in the view, not the table.
			if (e.RowIndex >= 0) Otvori(Docs[e.RowIndex]["Putanja"].ToString());
		}
	}
}
