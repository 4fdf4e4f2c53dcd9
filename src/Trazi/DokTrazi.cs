using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Picks one document from the caller's view dv: the grid shows the repColumns the
	/// subclass sets in DokumentSet, Enter or a double-click returns the row index in Slog,
	/// Izlaz leaves Slog at -1.
	/// </summary>
	public class DokTrazi : Form
	{
		protected myGridView Grid;
		protected SaveBtn Izbor;
		protected ExitBtn Izlaz;
		public DataView dv;
		public int Slog = -1;
		protected string[] repColumns;

		public DokTrazi()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Grid = new myGridView();
			this.Izbor = new SaveBtn();
			this.Izlaz = new ExitBtn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			//
			// Grid
			//
			this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Grid.AdjustWidth = 0;
			this.Grid.AllowUserToAddRows = false;
			this.Grid.BackgroundColor = SystemColors.ControlLight;
			this.Grid.ColArray = null;
			this.Grid.Location = new Point(0, 0);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.Grid.Size = new Size(760, 420);
			this.Grid.TabIndex = 0;
			this.Grid.CellDoubleClick += new DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
			this.Grid.KeyDown += new KeyEventHandler(this.Grid_KeyDown);
			//
			// Izbor
			//
			this.Izbor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.Izbor.Location = new Point(10, 430);
			this.Izbor.Name = "Izbor";
			this.Izbor.Size = new Size(120, 30);
			this.Izbor.TabIndex = 1;
			this.Izbor.Text = "Izbor";
			this.Izbor.Click += new EventHandler(this.Izbor_Click);
			//
			// Izlaz
			//
			this.Izlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Izlaz.DialogResult = DialogResult.Cancel;
			this.Izlaz.Location = new Point(630, 430);
			this.Izlaz.Name = "Izlaz";
			this.Izlaz.Size = new Size(120, 30);
			this.Izlaz.TabIndex = 2;
			this.Izlaz.Text = "Izlaz";
			//
			// DokTrazi
			//
			this.AutoScaleBaseSize = new Size(7, 19);
			this.CancelButton = this.Izlaz;
			this.ClientSize = new Size(760, 470);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Izbor);
			this.Controls.Add(this.Izlaz);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Name = "DokTrazi";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.DokTrazi_Load);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
		}

		protected virtual void DokumentSet()
		{
		}

		private void DokTrazi_Load(object sender, EventArgs e)
		{
			// Runs first so that a subclass can set repColumns before the columns are chosen.
			DokumentSet();
			// Only the columns the view has are shown; with none of them, all columns are.
			List<string> kolone = new List<string>();
			if (repColumns != null)
				foreach (string s in repColumns)
					if (dv.Table.Columns.Contains(s)) kolone.Add(s);
			if (kolone.Count == 0)
				foreach (DataColumn c in dv.Table.Columns) kolone.Add(c.ColumnName);
			Grid.DataSource = dv;
			Grid.ColArray = kolone.ToArray();
		}

		private void Izaberi()
		{
			// With no current row the dialog stays open and Slog stays -1.
			if (Grid.CurrentRow == null) return;
			// A grid row index, counted in the order in which the grid shows dv.
			Slog = Grid.CurrentRow.Index;
			DialogResult = DialogResult.OK;
		}

		private void Grid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Izaberi();
			}
		}

		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click on the header (row -1) is ignored.
			if (e.RowIndex < 0) return;
			Izaberi();
		}

		private void Izbor_Click(object sender, EventArgs e)
		{
			Izaberi();
		}
	}
}
