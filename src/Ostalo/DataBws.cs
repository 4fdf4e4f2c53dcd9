using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro {
	/// <summary>
	/// Pregled tablice baze: tablice iz sistemskih tablica Firebirda, sadržaj u tablici.
	/// </summary>
	public class DataBws : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Label lTablica;
		public ComboBox Tablice;
		public myGridView Grid;
		private ExitBtn Exit;
		public DataTable Podaci;

		public DataBws() {
			InitializeComponent();
			Text = "Pregled podataka " + User.DataBase;
			DataTable t = new DataTable();
			// RDB$SYSTEM_FLAG=0 keeps only user tables and views. TRIM strips the blank padding of
			// the CHAR name column.
			Data.FillTable(t, "SELECT TRIM(RDB$RELATION_NAME) AS IME FROM RDB$RELATIONS WHERE RDB$SYSTEM_FLAG=0 ORDER BY 1");
			foreach (DataRow r in t.Rows) Tablice.Items.Add(r[0].ToString());
		}

		/// <summary>
		/// Svi redovi tablice; ime dolazi iz sistemskih tablica, pa ide u navodnike kao identifikator.
		/// </summary>
		public void Prikazi(string tablica) {
			// A new table for each choice, so the previous table's columns don't carry over.
			Podaci = new DataTable(tablica);
			// A quoted identifier is case-sensitive and takes the exact stored name. Doubling any
			// '"' keeps the name inside one identifier.
			FbDataAdapter da = new FbDataAdapter("SELECT * FROM \"" + tablica.Replace("\"", "\"\"") + "\"", Data.Connection);
			da.Fill(Podaci);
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
			lTablica = new Label();
			Tablice = new ComboBox();
			Grid = new myGridView();
			Exit = new ExitBtn();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// lTablica
			// 
			lTablica.Location = new Point(10, 14);
			lTablica.Name = "lTablica";
			lTablica.Size = new Size(70, 26);
			lTablica.Text = "Tablica";
			// 
			// Tablice
			// 
			Tablice.DropDownStyle = ComboBoxStyle.DropDownList;
			Tablice.Location = new Point(90, 10);
			Tablice.Name = "Tablice";
			Tablice.Size = new Size(260, 26);
			Tablice.TabIndex = 0;
			Tablice.SelectedIndexChanged += new EventHandler(Tablice_SelectedIndexChanged);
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
			// DataBws
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(lTablica);
			Controls.Add(Tablice);
			Controls.Add(Grid);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "DataBws";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			DataBws bws = new DataBws();
			return bws.ShowDialog();
		}

		private void Tablice_SelectedIndexChanged(object sender, EventArgs e) {
			Prikazi(Tablice.SelectedItem.ToString());
		}
	}
}
