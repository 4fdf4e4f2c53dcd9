using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Search dialog over Dv: the rows are sorted by the ColArray column SortIndex, typing in
	/// Trazi moves to the first row that starts with the text, Enter or a double-click returns
	/// that row's code in RetValue. An unknown code goes to AddNewId when Novi is set.
	/// </summary>
	public class BaseTrazi : Form
	{
		protected Label Naslov;
		protected myGridView Grid;
		protected TextBox Trazi;
		protected SaveBtn Izbor;
		protected Button NoviBtn;
		protected ExitBtn Izlaz;

		protected DataView Dv { get; set; }
		protected int SortIndex = 0;
		protected int StartPos = 0;
		/// <summary>
		/// This also decides at load whether the Novi button shows.
		/// </summary>
		public bool Novi = true;
		public string RetValue { get; set; }
		string staraSort;

		public BaseTrazi()
		{
			RetValue = "";
			InitializeComponent();
			this.Closed += new EventHandler(this.BaseTrazi_Closed);
		}

		private void InitializeComponent()
		{
			this.Naslov = new Label();
			this.Grid = new myGridView();
			this.Trazi = new TextBox();
			this.Izbor = new SaveBtn();
			this.NoviBtn = new Button();
			this.Izlaz = new ExitBtn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			//
			// Naslov
			//
			this.Naslov.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.Naslov.BorderStyle = BorderStyle.Fixed3D;
			this.Naslov.Font = new Font("Arial Narrow", 16F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Naslov.ForeColor = SystemColors.HotTrack;
			this.Naslov.Location = new Point(0, 0);
			this.Naslov.Name = "Naslov";
			this.Naslov.Size = new Size(560, 40);
			this.Naslov.TextAlign = ContentAlignment.MiddleCenter;
			//
			// Trazi
			//
			this.Trazi.Location = new Point(10, 48);
			this.Trazi.Name = "Trazi";
			this.Trazi.Size = new Size(200, 26);
			this.Trazi.TabIndex = 0;
			this.Trazi.TextChanged += new EventHandler(this.Trazi_TextChanged);
			this.Trazi.KeyDown += new KeyEventHandler(this.Trazi_KeyDown);
			//
			// Grid
			//
			this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Grid.AdjustWidth = 0;
			this.Grid.AllowUserToAddRows = false;
			this.Grid.BackgroundColor = SystemColors.ControlLight;
			this.Grid.ColArray = null;
			this.Grid.Location = new Point(0, 82);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.Grid.Size = new Size(560, 380);
			this.Grid.TabIndex = 1;
			this.Grid.CellDoubleClick += new DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
			this.Grid.KeyDown += new KeyEventHandler(this.Grid_KeyDown);
			//
			// Izbor
			//
			this.Izbor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.Izbor.Location = new Point(10, 472);
			this.Izbor.Name = "Izbor";
			this.Izbor.Size = new Size(120, 30);
			this.Izbor.TabIndex = 2;
			this.Izbor.Text = "Izbor";
			this.Izbor.Click += new EventHandler(this.Izbor_Click);
			//
			// NoviBtn
			//
			this.NoviBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.NoviBtn.Location = new Point(140, 472);
			this.NoviBtn.Name = "NoviBtn";
			this.NoviBtn.Size = new Size(120, 30);
			this.NoviBtn.TabIndex = 3;
			this.NoviBtn.Text = "Novi";
			this.NoviBtn.Click += new EventHandler(this.NoviBtn_Click);
			//
			// Izlaz
			//
			this.Izlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Izlaz.DialogResult = DialogResult.Cancel;
			this.Izlaz.Location = new Point(430, 472);
			this.Izlaz.Name = "Izlaz";
			this.Izlaz.Size = new Size(120, 30);
			this.Izlaz.TabIndex = 4;
			this.Izlaz.Text = "Izlaz";
			//
			// BaseTrazi
			//
			this.AutoScaleBaseSize = new Size(7, 19);
			this.CancelButton = this.Izlaz;
			this.ClientSize = new Size(560, 512);
			this.Controls.Add(this.Naslov);
			this.Controls.Add(this.Trazi);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Izbor);
			this.Controls.Add(this.NoviBtn);
			this.Controls.Add(this.Izlaz);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Name = "BaseTrazi";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.BaseTrazi_Load);
			this.Shown += new EventHandler(this.BaseTrazi_Shown);
			this.FormClosing += new FormClosingEventHandler(this.BaseTrazi_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The column the view is sorted and searched by.
		/// </summary>
		protected string SortCol
		{
			// SortIndex must index a column of ColArray.
			get { return Grid.ColArray[SortIndex]; }
		}

		private void BaseTrazi_Load(object sender, EventArgs e)
		{
			// Subclasses set Dv after construction, so the grid is bound here.
			string[] kolone = Grid.ColArray;
			// Kept for OnClosed, which gives the caller's view this sort back.
			staraSort = Dv.Sort;
			Dv.Sort = kolone[SortIndex];
			Grid.DataSource = Dv;
			// Set again after binding, so the column list applies to the bound view.
			Grid.ColArray = kolone;
			NoviBtn.Visible = Novi;
			// Clamps to the view. An empty view gives -1 and then 0, which Pozicija ignores while
			// the grid has no rows.
			if (StartPos >= Dv.Count) StartPos = Dv.Count - 1;
			if (StartPos < 0) StartPos = 0;
		}

		private void BaseTrazi_Shown(object sender, EventArgs e)
		{
			Pozicija(StartPos);
			Trazi.Focus();
		}

		private void Pozicija(int i)
		{
			// Out-of-range moves are ignored, so Up on the first row and Down on the last do
			// nothing. Down with no current row (-1) goes to row 0.
			if (i < 0 || i >= Grid.Rows.Count) return;
			Grid.CurrentCell = Grid.Rows[i].Cells[0];
		}

		private int Tekuci()
		{
			if (Grid.CurrentRow == null) return -1;
			return Grid.CurrentRow.Index;
		}

		/// <summary>
		/// First row whose code starts with the text, or -1.
		/// </summary>
		protected int Nadji(string s)
		{
			// The view is sorted by SortCol, so the first match comes lowest in that order. The
			// value is trimmed and compared ignoring case.
			for (int i = 0; i < Dv.Count; i++)
				if (Dv[i][SortCol].ToString().Trim().StartsWith(s, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		private void Trazi_TextChanged(object sender, EventArgs e)
		{
			// With no match the current row stays where it is.
			int i = Nadji(Trazi.Text.Trim());
			if (i > -1) Pozicija(i);
		}

		private void Trazi_KeyDown(object sender, KeyEventArgs e)
		{
			int i = Tekuci();
			switch (e.KeyCode)
			{
				case Keys.Enter:
					e.Handled = true;
					Izaberi();
					break;
				case Keys.Down:
					Pozicija(i + 1);
					e.Handled = true;
					break;
				case Keys.Up:
					Pozicija(i - 1);
					e.Handled = true;
					break;
			}
		}

		private void Grid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				// Cleared so that Izaberi returns this row and does not take the text as a new
				// code.
				Trazi.Text = "";
				Izaberi();
			}
		}

		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			Trazi.Text = "";
			Pozicija(e.RowIndex);
			Izaberi();
		}

		private void Izbor_Click(object sender, EventArgs e)
		{
			Izaberi();
		}

		/// <summary>
		/// Returns the current row's code; a typed code that is not in the list is added
		/// through AddNewId (Novi) or returned as typed.
		/// </summary>
		protected void Izaberi()
		{
			string s = Trazi.Text.Trim();
			int i = Tekuci();
			// Text that matches some row falls through to the current row's code.
			if (s != "" && Nadji(s) < 0)
			{
				if (Novi) RetValue = AddNewId(s);
				else RetValue = s;
			}
			else if (i > -1)
			{
				StartPos = i;
				RetValue = Dv[i][SortCol].ToString().Trim();
			}
			// With no text and no current row, RetValue keeps its value and the dialog still ends
			// with OK.
			DialogResult = DialogResult.OK;
		}

		private void NoviBtn_Click(object sender, EventArgs e)
		{
			string s = Trazi.Text.Trim();
			if (s == "")
			{
				Javi.Poruka("Šifra ne smije biti prazna !");
				Trazi.Focus();
				return;
			}
			RetValue = AddNewId(s);
			DialogResult = DialogResult.OK;
		}

		private void BaseTrazi_FormClosing(object sender, FormClosingEventArgs e)
		{
			int i = Tekuci();
			// Runs on every close, Izlaz included, so the next StartPos is the row last shown.
			if (i > -1) StartPos = i;
		}

		protected override void OnClosed(EventArgs e)
		{
			// This raises Closed, so BaseTrazi_Closed overrides still see Dv in the search sort.
			base.OnClosed(e);
			// The caller's view gets its own sort back.
			if (Dv != null) Dv.Sort = staraSort;
		}

		protected virtual void BaseTrazi_Closed(object sender, EventArgs e)
		{
		}

		protected virtual string AddNewId(string NewId)
		{
			return NewId;
		}
	}
}
