using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Broj dokumenta: Value je broj iz Text, TrimText je Text bez razmaka.
	/// </summary>
	public class BrojEdit : TextBox {
		public string TrimText {
			get { return Text.Trim(); }
		}

		public int Value {
			get { int v; int.TryParse(TrimText, out v); return v; }
			set { Text = value.ToString(); }
		}
	}
}
