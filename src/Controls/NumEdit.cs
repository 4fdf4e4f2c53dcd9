using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Polje za iznos: Value je double, Text je Value u hrvatskom zapisu (1.234,56) po DisplayMask.
	/// </summary>
	public class NumEdit : TextBox {
		public static readonly CultureInfo Hr = new CultureInfo("hr-HR");
		private double vrijednost;
		private string displayMask = "n";
		public event EventHandler ValueChanged;

		public NumEdit() {
			TextAlign = HorizontalAlignment.Right;
			base.Text = Prikaz();
		}

		// Binding iz praznog polja baze (DBNull) u Value daje 0 (datum: danas) umjesto iznimke.
		static NumEdit() {
			TypeDescriptor.AddAttributes(typeof(DBNull), new TypeConverterAttribute(typeof(NullUNulu)));
		}

		public string DisplayMask {
			get { return displayMask; }
			set { displayMask = value; base.Text = Prikaz(); }
		}

		public double Value {
			get { return vrijednost; }
			set {
				bool promjena = vrijednost != value;
				vrijednost = value;
				base.Text = Prikaz();
				if (promjena && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

		// Maske iz dizajnera ("###,###,##0.00", "999,999,999.99", "#.##0,00", "n") daju samo broj decimala:
		// decimale su znamenke iza zadnje tocke ili zareza.
		private string Prikaz() {
			string m = (displayMask ?? "").Trim();
			if (m.Length > 0 && "nNfF".IndexOf(m[0]) >= 0 && m.Length <= 3) return vrijednost.ToString(m, Hr);
			int i = m.LastIndexOfAny(new char[] { '.', ',' });
			return vrijednost.ToString("N" + (i < 0 ? 2 : m.Length - i - 1), Hr);
		}

		// Upisani tekst: sa zarezom je hrvatski zapis, bez zareza tocka je decimalna.
		protected override void OnValidating(CancelEventArgs e) {
			if (Text != Prikaz()) {
				double d;
				string t = Text.Trim();
				if (t.IndexOf(',') >= 0) double.TryParse(t, NumberStyles.Number, Hr, out d);
				else double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
				Value = d;
			}
			base.OnValidating(e);
		}
	}

	/// <summary>Pretvara DBNull u zadanu vrijednost tipa (0, false; datum je danas).</summary>
	public class NullUNulu : TypeConverter {
		public override bool CanConvertTo(ITypeDescriptorContext c, Type t) {
			return t.IsValueType || base.CanConvertTo(c, t);
		}

		public override object ConvertTo(ITypeDescriptorContext c, CultureInfo k, object v, Type t) {
			if (t == typeof(DateTime)) return DateTime.Today;
			return t.IsValueType ? Activator.CreateInstance(t) : base.ConvertTo(c, k, v, t);
		}
	}
}
