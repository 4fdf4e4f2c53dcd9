using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Tablica s kolonama iz ColArray. Ispod numerickih kolona u traci (Panel) stoje NumEdit polja sa zbrojevima.
	/// Esc (izvan uredjivanja) salje fokus na ExitTo; ColKeyDown dolazi iz polja za uredjivanje celije.
	/// </summary>
	public class myGridView : DataGridView {
		private string[] colArray;
		private int adjustWidth;
		private Panel sumaPanel;
		public Control ExitTo;
		public event KeyEventHandler ColKeyDown;

		public myGridView() {
			AutoGenerateColumns = false;
		}

		// 0 = kolone zadane sirine, ostalo = kolone popunjavaju sirinu tablice.
		public int AdjustWidth {
			get { return adjustWidth; }
			set {
				adjustWidth = value;
				AutoSizeColumnsMode = value == 0 ? DataGridViewAutoSizeColumnsMode.None : DataGridViewAutoSizeColumnsMode.Fill;
			}
		}

		// Kolone redom iz imena; naslov je Caption kolone, iznosi i datumi u hrvatskom zapisu.
		public string[] ColArray {
			get { return colArray; }
			set {
				colArray = value;
				if (value == null) return;
				AutoGenerateColumns = false;
				Columns.Clear();
				DataTable t = Tablica();
				foreach (string ime in value) {
					DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
					c.Name = ime;
					c.DataPropertyName = ime;
					c.HeaderText = ime;
					if (t != null && t.Columns.Contains(ime)) {
						DataColumn dc = t.Columns[ime];
						c.HeaderText = dc.Caption;
						c.DefaultCellStyle.FormatProvider = NumEdit.Hr;
						if (Iznos(dc)) {
							c.DefaultCellStyle.Format = "N2";
							c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
						}
						if (dc.DataType == typeof(DateTime)) c.DefaultCellStyle.Format = "dd.MM.yyyy";
					}
					Columns.Add(c);
				}
			}
		}

		private DataTable Tablica() {
			if (DataSource is DataView) return ((DataView)DataSource).Table;
			return DataSource as DataTable;
		}

		private static bool Iznos(DataColumn dc) {
			return dc.DataType == typeof(double) || dc.DataType == typeof(decimal) || dc.DataType == typeof(float);
		}

		// Za svaku kolonu iznosa NumEdit istog imena u traci sa zbrojem kolone, pa ih poravna.
		public void SumEditBox(Panel panel) {
			DataTable t = Tablica();
			foreach (DataGridViewColumn c in Columns) {
				if (t == null || !t.Columns.Contains(c.DataPropertyName) || !Iznos(t.Columns[c.DataPropertyName])) continue;
				NumEdit n = new NumEdit();
				n.Name = c.Name;
				n.ReadOnly = true;
				n.TabStop = false;
				panel.Controls.Add(n);
			}
			ArageSumary(panel);
			if (DataSource is DataView) SumaryFieldFill((DataView)DataSource);
		}

		// NumEdit polja u traci stavi tocno ispod kolone istog imena.
		public void ArageSumary(Panel panel) {
			sumaPanel = panel;
			List<Control> slobodni = new List<Control>();
			foreach (Control k in panel.Controls) if (k is NumEdit) slobodni.Add(k);
			int x = Left - panel.Left + (RowHeadersVisible ? RowHeadersWidth : 0) - HorizontalScrollingOffset;
			foreach (DataGridViewColumn c in Columns) {
				if (!c.Visible) continue;
				Control k = slobodni.Find(n => n.Name == c.Name);
				if (k != null) {
					slobodni.Remove(k);
					k.Left = x;
					k.Width = c.Width;
				}
				x += c.Width;
			}
		}

		// Zbrojevi kolona iz pogleda u polja trake.
		public void SumaryFieldFill(DataView dv) {
			if (sumaPanel == null) return;
			foreach (Control k in sumaPanel.Controls) {
				NumEdit n = k as NumEdit;
				if (n == null || !dv.Table.Columns.Contains(n.Name)) continue;
				double s = 0;
				foreach (DataRowView r in dv) if (r[n.Name] != DBNull.Value) s += Convert.ToDouble(r[n.Name]);
				n.Value = s;
			}
		}

		// Mono keeps the new-row line of a read-only grid in its data; a read-only grid adds no rows,
		// one made editable again does
		protected override void OnReadOnlyChanged(EventArgs e) {
			base.OnReadOnlyChanged(e);
			AllowUserToAddRows = !ReadOnly;
		}

		// Mono adds the new row of a bound grid through the currency manager, whose position change
		// re-enters here and adds a second row: the row is added here, before the new row is entered.
		// A move the list asks for before the grid has its row is left out. When the list drops the row above
		// the new-row line (an empty line deleted), Mono moves the cell onto that line: it goes to the row above.
		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick) {
			if (rowIndex >= 0 && rowIndex == NewRowIndex && DataSource != null) {
				if (Redovi.Count > rowIndex) return false;
				if (Redovi.Count < rowIndex) {
					base.SetCurrentCellAddressCore(Redovi.Count > 0 ? columnIndex : -1, Redovi.Count - 1, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
					return false;
				}
				((System.ComponentModel.IBindingList)Redovi.List).AddNew();
				Redovi.Position = Redovi.Count - 1;
			}
			return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
		}

		private CurrencyManager Redovi {
			get { return (CurrencyManager)BindingContext[DataSource, DataMember]; }
		}

		// The view reports an added row again when it is committed, and Mono adds a grid row for each report.
		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e) {
			base.OnDataBindingComplete(e);
			Redovi.ListChanged -= Visak;
			Redovi.ListChanged += Visak;
		}

		private void Visak(object sender, System.ComponentModel.ListChangedEventArgs e) {
			if (sender == Redovi && e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded && Rows.Count > Redovi.Count + 1)
				Rows.Remove(Rows[Rows.Count - 2]);
		}

		// Mono removes the editing control while the form still holds it as its active control, and the
		// form then selects its first control (whose Leave runs): the grid takes the focus first.
		protected override void OnCellValidated(DataGridViewCellEventArgs e) {
			base.OnCellValidated(e);
			ContainerControl forma = GetContainerControl() as ContainerControl;
			if (EditingControl != null && forma != null && forma.ActiveControl == EditingControl) Focus();
		}

		// Mono ne povisuje retke za veci font celija (kao .NET) i tada ne ispisuje tekst celija.
		protected override void OnDefaultCellStyleChanged(EventArgs e) {
			base.OnDefaultCellStyleChanged(e);
			if (DefaultCellStyle.Font != null) RowTemplate.Height = Math.Max(RowTemplate.Height, DefaultCellStyle.Font.Height + 9);
		}

		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e) {
			base.OnColumnWidthChanged(e);
			if (sumaPanel != null) ArageSumary(sumaPanel);
		}

		protected override void OnScroll(ScrollEventArgs e) {
			base.OnScroll(e);
			if (sumaPanel != null) ArageSumary(sumaPanel);
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e) {
			base.OnEditingControlShowing(e);
			e.Control.KeyDown -= EditKeyDown;
			e.Control.KeyDown += EditKeyDown;
		}

		private void EditKeyDown(object sender, KeyEventArgs e) {
			if (ColKeyDown != null) ColKeyDown(sender, e);
		}

		protected override bool ProcessDialogKey(Keys keyData) {
			if (keyData == Keys.Escape && !IsCurrentCellInEditMode && ExitTo != null) {
				ExitTo.Focus();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
