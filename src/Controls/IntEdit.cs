using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Polje za cijeli broj (godina i sl.): Text su gole znamenke jer ide u nazive datoteka i SQL.
	/// </summary>
	public class IntEdit : TextBox {
		public string DisplayMask { get; set; }

		public IntEdit() {
			TextAlign = HorizontalAlignment.Right;
		}

		public int Value {
			get { int v; int.TryParse(Text.Trim(), out v); return v; }
			set { Text = value.ToString(); }
		}
	}
}
