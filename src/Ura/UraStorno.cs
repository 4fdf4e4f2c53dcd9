using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Reverses an incoming invoice: the chosen invoice gets a copy under the next number with
	/// every amount negated, and its ledger lines are posted again with negated amounts.
	/// </summary>
	public class UraStorno : Form
	{
		protected myGridView Grid;
		protected ProcesBtn Storno;
		protected ExitBtn Izlaz;
		protected Label Naslov;
		public TUra tUra;
		public DataView Ura;
		/// <summary>
		/// These names must match URA columns. Each is negated in the copy.
		/// </summary>
		static string[] iznosi = { "iznos", "PPO", "PP5", "PP13", "PDPOREZ", "BEZODBITKE", "BEZODBITKE5", "BEZODBITKE13", "IPLACENO", "PLACENO" };

		public UraStorno()
		{
			tUra = new TUra();
			tUra.Da.SelectCommand.CommandText = "SELECT * FROM URA WHERE EXTRACT(YEAR FROM DATUM) = @Godina ORDER BY DATUM, ID";
			tUra.Da.SelectCommand.Parameters.AddWithValue("@Godina", User.Godina);
			tUra.Da.Fill(tUra.Table);
			Ura = new DataView(tUra.Table);
			InitializeComponent();
			this.Text = "Ulazni računi " + User.Naziv + " - storno";
			Grid.DataSource = Ura;
			Grid.ColArray = new string[] { "Broj", "DobId", "ExBroj", "Datum", "Opis", "iznos" };
		}

		private void InitializeComponent()
		{
			this.Naslov = new Label();
			this.Grid = new myGridView();
			this.Storno = new ProcesBtn();
			this.Izlaz = new ExitBtn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			//
			// Naslov
			//
			this.Naslov.BorderStyle = BorderStyle.Fixed3D;
			this.Naslov.Font = new Font("Arial Narrow", 16F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Naslov.ForeColor = SystemColors.HotTrack;
			this.Naslov.Location = new Point(0, 0);
			this.Naslov.Size = new Size(792, 40);
			this.Naslov.Text = "Storno ulaznog računa";
			this.Naslov.TextAlign = ContentAlignment.MiddleCenter;
			//
			// Grid
			//
			this.Grid.AdjustWidth = 0;
			this.Grid.AllowUserToAddRows = false;
			this.Grid.BackgroundColor = SystemColors.ControlLight;
			this.Grid.ColArray = null;
			this.Grid.Location = new Point(0, 40);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.Grid.Size = new Size(792, 470);
			this.Grid.TabIndex = 0;
			//
			// Storno
			//
			this.Storno.Location = new Point(100, 525);
			this.Storno.Name = "Storno";
			this.Storno.Size = new Size(120, 30);
			this.Storno.TabIndex = 1;
			this.Storno.Text = "Storno";
			this.Storno.Click += new EventHandler(this.Storno_Click);
			//
			// Izlaz
			//
			this.Izlaz.DialogResult = DialogResult.Cancel;
			this.Izlaz.Location = new Point(570, 525);
			this.Izlaz.Name = "Izlaz";
			this.Izlaz.Size = new Size(120, 30);
			this.Izlaz.TabIndex = 2;
			this.Izlaz.Text = "Izlaz";
			//
			// UraStorno
			//
			this.AutoScaleBaseSize = new Size(7, 19);
			this.ClientSize = new Size(792, 570);
			this.Controls.Add(this.Naslov);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Storno);
			this.Controls.Add(this.Izlaz);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Name = "UraStorno";
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
		}

		[STAThread]
		public static DialogResult Run()
		{
			UraStorno f = new UraStorno();
			return f.ShowDialog();
		}

		private void Storno_Click(object sender, EventArgs e)
		{
			if (Grid.CurrentRow == null) return;
			// The grid is bound to Ura, so the row index is also the view index.
			DataRowView r = Ura[Grid.CurrentRow.Index];
			if (Javi.Poruka(3, "Stornirati račun " + r["Broj"].ToString().Trim() + " ?") != DialogResult.Yes) return;
			Javi.Poruka("Storno " + Storniraj(r.Row).ToString());
		}

		/// <summary>
		/// Writes the negative copy of invoice stari and its ledger lines; returns the new
		/// number.
		/// </summary>
		public int Storniraj(DataRow stari)
		{
			// The number is taken before the copy is saved, under the same rule as new entries.
			int broj = UraBase.SljedeciBroj();
			// The reversed invoice is closed, and so is its copy, which takes its columns.
			stari["ZATVOREN"] = 1;
			DataRow n = tUra.Table.NewRow();
			// The key is the first column; the new row gets its own from the database.
			for (int i = 1; i < tUra.Table.Columns.Count; i++)
				n[i] = stari[i];
			foreach (string s in iznosi)
				if (n[s] != DBNull.Value) n[s] = -Convert.ToDouble(n[s]);
			n["Broj"] = broj;
			n["Datum"] = DateTime.Today;
			// Trimmed to 100 characters, the length Opis allows on entry.
			n["Opis"] = Udf.MaxLength("Storno " + stari["Broj"].ToString().Trim() + " " + stari["Opis"], 100);
			tUra.Table.Rows.Add(n);
			// One update writes both the ZATVOREN change on the old row and the new row.
			tUra.Da.Update(tUra.Table);

			TGk Gk = new TGk();
			FbCommand cmd = new FbCommand("SELECT * FROM GK WHERE DOK = @Dok AND BROJ = @Broj", Data.Connection);
			cmd.Parameters.AddWithValue("@Dok", "URA");
			// Ledger lines are matched by document type and the old number as text.
			cmd.Parameters.AddWithValue("@Broj", stari["Broj"].ToString());
			DataTable stavke = new DataTable();
			new FbDataAdapter(cmd).Fill(stavke);
			foreach (DataRow g in stavke.Rows)
			{
				DataRow ng = Gk.Table.NewRow();
				ng["DOK"] = "URA";
				ng["Broj"] = broj;
				ng["Datum"] = DateTime.Today;
				ng["Opis"] = Udf.MaxLength("Storno " + g["OPIS"], 100);
				ng["konto1"] = g["KONTO1"];
				// Each line keeps its accounts and is posted with the opposite sign: 1250.00
				// becomes -1250.00.
				ng["iznos"] = -Convert.ToDouble(g["IZNOS"]);
				ng["PROTUSTR"] = g["PROTUSTR"];
				ng["KUPAC"] = g["KUPAC"];
				ng["ID"] = User.Op;
				Gk.Table.Rows.Add(ng);
			}
			Gk.Da.Update(Gk.Table);
			return broj;
		}
	}
}
