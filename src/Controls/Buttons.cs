using System;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>Zajednicka osnova gumba; ButtonColor i ButtonSize postavlja dizajner.</summary>
	public class BaseBtn : Button {
		public int ButtonColor { get; set; }
		public int ButtonSize { get; set; }
	}

	/// <summary>PrintBtn.Mod vrijednosti.</summary>
	public class PrinterModEnum {
		public const int Preview = 1;
	}

	/// <summary>
	/// Gumb za ispis: Mod 1 = pregled, 0 = ispis. Desni klik mijenja nacin (osim kad je Simplex)
	/// i pokazuje PreviewText ili PrintText.
	/// </summary>
	public class PrintBtn : BaseBtn {
		private int mod;
		public string PreviewText { get; set; }
		public string PrintText { get; set; }
		public bool Simplex { get; set; }

		public int Mod {
			get { return mod; }
			set {
				mod = value;
				string t = mod == PrinterModEnum.Preview ? PreviewText : PrintText;
				if (!string.IsNullOrEmpty(t)) Text = t;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			if (e.Button == MouseButtons.Right && !Simplex) Mod = mod == PrinterModEnum.Preview ? 0 : PrinterModEnum.Preview;
			base.OnMouseUp(e);
		}
	}

	/// <summary>Izlaz: zatvara svoju formu bez provjere polja.</summary>
	public class ExitBtn : BaseBtn {
		public ExitBtn() {
			CausesValidation = false;
			DialogResult = DialogResult.Cancel;
		}

		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			Form f = FindForm();
			if (f != null) f.Close();
		}
	}

	public class SaveBtn : BaseBtn {
	}

	public class ProcesBtn : BaseBtn {
	}

	/// <summary>Mali gumb za trazenje ("...").</summary>
	public class FindBtn : BaseBtn {
		public FindBtn() {
			Text = "...";
			Size = new Size(24, 23);
		}
	}
}
