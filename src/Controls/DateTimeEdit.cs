namespace Altetro {
	/// <summary>
	/// Datum u zadanom formatu (npr. "ddd dd-MM-yyyy"); upis se cita kao u DateEdit.
	/// </summary>
	public class DateTimeEdit : DateEdit {
		public string Format {
			get { return format; }
			set { format = value; Value = Value; }
		}
	}
}
