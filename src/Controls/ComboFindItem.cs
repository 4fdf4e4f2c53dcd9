using System.Windows.Forms;

namespace Altetro {
	/// <summary>Izbor partnera (0 = svi); puni ga Data.FillComboFindBox.</summary>
	public class ComboFindItem : ComboBox {
	}
}
