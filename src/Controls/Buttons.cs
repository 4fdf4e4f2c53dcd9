using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>Zajednicka osnova gumba; ButtonColor i ButtonSize postavlja dizajner.</summary>
	public class BaseBtn : Button {
		private bool bira;
		public int ButtonColor { get; set; }
		public int ButtonSize { get; set; }

		// Mono javlja Leave prethodnog polja prije nego gumb dobije fokus (klik, Tab);
		// forme tada pitaju "if (Izlaz.Focused) return;", pa je gumb vec Focused dok se bira.
		public new bool Focused {
			get { return base.Focused || bira; }
		}

		protected override void Select(bool directed, bool forward) {
			bira = true;
			base.Select(directed, forward);
			bira = false;
		}
	}

	/// <summary>PrintBtn.Mod vrijednosti.</summary>
	public class PrinterModEnum {
		public const int Preview = 1;
	}

	/// <summary>
	/// Gumb za ispis: Mod 1 = pregled, 0 = ispis. Desni klik mijenja nacin (osim kad je Simplex)
	/// i pokazuje PreviewText ili PrintText; bez njih "Pregled" ili "Ispis".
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
				Text = mod == PrinterModEnum.Preview ? PreviewText : PrintText;
			}
		}

		public override string Text {
			get { return base.Text != "" ? base.Text : mod == PrinterModEnum.Preview ? "Pregled" : "Ispis"; }
			set { base.Text = value; }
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

		// Mono na Close provjerava (Validating) sva polja forme: dok traje klik provjera je iskljucena.
		// Modalnu formu zatvara DialogResult, ostale Close.
		protected override void OnClick(EventArgs e) {
			Form f = FindForm();
			List<Control> polja = new List<Control>();
			if (f != null) BezProvjere(f, polja);
			base.OnClick(e);
			if (f != null && !f.Modal) f.Close();
			foreach (Control c in polja) c.CausesValidation = true;
		}

		private static void BezProvjere(Control roditelj, List<Control> polja) {
			foreach (Control c in roditelj.Controls) {
				if (c.CausesValidation) {
					c.CausesValidation = false;
					polja.Add(c);
				}
				BezProvjere(c, polja);
			}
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
