using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Polje za datum: Value je DateTime, Text je uvijek dd.MM.yyyy.
	/// Prima i slobodan upis ("1.1.2024", "1/1/24", "010124", "01012024", "1.1." = godina iz Value).
	/// Datum izvan RangeMin..RangeMax se ne prihvaca.
	/// </summary>
	public class DateEdit : TextBox {
		/// <summary>
		/// The format is used for both display and the Value setter, so Text always takes this
		/// shape once a date is accepted.
		/// </summary>
		protected string format = "dd.MM.yyyy";
		private DateTime vrijednost = DateTime.Today;
		public event EventHandler ValueChanged;

		public DateTime RangeMin { get; set; }
		public DateTime RangeMax { get; set; }
		public int Flags { get; set; }

		public DateEdit() {
			RangeMin = new DateTime(1900, 1, 1);
			RangeMax = new DateTime(9998, 12, 31);
			TextAlign = HorizontalAlignment.Center;
			base.Text = vrijednost.ToString(format, NumEdit.Hr);
		}

		public DateTime Value {
			get { return vrijednost; }
			set {
				// ValueChanged fires only on a real change, but Text is rewritten every time, so
				// an untidy entry such as "1.1.24" becomes "01.01.2024".
				bool promjena = vrijednost != value;
				vrijednost = value;
				base.Text = value.ToString(format, NumEdit.Hr);
				if (promjena && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

		public override string Text {
			get { return base.Text; }
			set {
				DateTime d;
				// Valid text goes through Value and so gets range-checked and normalised. Any
				// other text stays as typed until Leave or Validating replaces it with the last
				// valid date.
				if (Procitaj(value, out d)) Value = d;
				else base.Text = value;
			}
		}

		public int Day {
			get { return vrijednost.Day; }
			// The day is clamped to the month length, so Day = 31 in February 2023 gives 28.
			set { Value = new DateTime(Year, Month, Math.Min(value, DateTime.DaysInMonth(Year, Month))); }
		}
		public int Month {
			get { return vrijednost.Month; }
			set { Value = new DateTime(Year, value, Math.Min(Day, DateTime.DaysInMonth(Year, value))); }
		}
		public int Year {
			get { return vrijednost.Year; }
			set { Value = new DateTime(value, Month, Math.Min(Day, DateTime.DaysInMonth(value, Month))); }
		}

		// Upisani datum vrijedi vec u Leave (forme ga citaju tamo, i iz povezanog retka), i opet u Validating.
		protected override void OnLeave(EventArgs e) {
			Preuzmi();
			// Pushes the date into the bound row now, because forms read it on Leave before
			// Validating runs.
			foreach (Binding b in DataBindings) b.WriteValue();
			base.OnLeave(e);
		}

		protected override void OnValidating(CancelEventArgs e) {
			Preuzmi();
			base.OnValidating(e);
		}

		private void Preuzmi() {
			DateTime d;
			// Unreadable or out-of-range text falls back to the last valid date, so Value is never
			// left invalid.
			Value = Procitaj(Text, out d) ? d : vrijednost;
		}

		// Dan, mjesec, godina iz skupina znamenki; jedna skupina je ddMM, ddMMyy ili ddMMyyyy.
		private bool Procitaj(string tekst, out DateTime d) {
			d = vrijednost;
			// Each run of up to 8 digits is one group, so a 9-digit run splits into two groups.
			// int.Parse of at most 8 digits cannot overflow.
			MatchCollection m = Regex.Matches(tekst ?? "", @"\d{1,8}");
			string[] s;
			// A single group is split as dd, MM and the rest: "010124" gives 01, 01, 24, and
			// "0101" leaves the year empty.
			if (m.Count == 1 && (m[0].Value.Length == 4 || m[0].Value.Length == 6 || m[0].Value.Length == 8))
				s = new string[] { m[0].Value.Substring(0, 2), m[0].Value.Substring(2, 2), m[0].Value.Substring(4) };
			else if (m.Count == 2 || m.Count == 3)
				s = new string[] { m[0].Value, m[1].Value, m.Count == 3 ? m[2].Value : "" };
			else return false;
			int dan = int.Parse(s[0]), mj = int.Parse(s[1]), god = s[2] == "" ? vrijednost.Year : int.Parse(s[2]);
			// A one- or two-digit year means 20xx, so "1/1/24" is 2024; three- or four-digit years
			// are taken as typed.
			if (s[2].Length > 0 && s[2].Length <= 2) god += 2000;
			// Every part is checked before the DateTime is built, so the constructor never throws.
			// DaysInMonth is reached only when month and year are valid.
			if (mj < 1 || mj > 12 || god < 1 || god > 9999 || dan < 1 || dan > DateTime.DaysInMonth(god, mj)) return false;
			d = new DateTime(god, mj, dan);
			return d >= RangeMin && d <= RangeMax;
		}
	}

	/// <summary>DateEdit.Flags vrijednosti.</summary>
	public class DateTimeFormat {
		public static class Flags {
			public const int Numeric = 1;
		}
	}
}
