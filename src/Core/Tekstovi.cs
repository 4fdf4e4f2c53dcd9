namespace Altetro
{
	/// <summary>
	/// Natpisi izbornika Ostalo i zajednički tekstovi.
	/// </summary>
	public static class Cmn
	{
		/// <summary>
		/// These are static fields, not const, so any code can overwrite them at run time and later
		/// reads see the new text.
		/// </summary>
		public static string Ostalo = "Ostalo";
		public static string Prijavni = "Prijavni";
		public static string Periodni = "Periodni";
		public static string JednostavnaKamata = "Jednostavna kamata";
		public static string ObracunRazlike = "Obračun razlike";
		public static string PrimjerKalendar = "Primjer kalendara";
		public static string ExcelData = "Excel podaci";
		public static string Natjecaji = "Natječaji";
		public static string PrintTest = "Test ispisa";
		public static string NatjecajiIzvori = "Natječaji - izvori";
		public static string SplitDb = "Podjela baze";
		/// <summary>
		/// The trailing space is kept so the text can be joined directly to what follows.
		/// </summary>
		public static string Kamata = "Kamata ";
		/// <summary>
		/// The leading space is kept so the text can be appended directly after a name.
		/// </summary>
		public static string Posrednik = " - posrednik";
		public static string DefaultFontName = "Microsoft Sans Serif";
	}

	public static class GT
	{
		/// <summary>
		/// The trailing space is part of the title prefix.
		/// </summary>
		public static string Module = "IFA ";
		public static string Edit = " - uređivanje";
	}

	public static class Ime
	{
		public static string Blank = "";
		public static string BlankText = "";
		public static string Firma = "Firma: ";
	}

	public static class Txt
	{
		public static string ifa1 = "ifa1.html";
		public static string ifaAut = "ifaAut.html";
		public static string model = "HR00";
	}

	public static class CommandStrings
	{
		/// <summary>
		/// The trailing space lets a column list be appended directly.
		/// </summary>
		public static string Select = "SELECT ";
	}

	/// <summary>
	/// Stupci tablice KUPCI i natpisi popisa kupaca.
	/// </summary>
	public static class m
	{
		/// <summary>
		/// These are column names, not captions: Adresa maps to ULICA and Mjesto to GRAD.
		/// </summary>
		public static string Sifra = "KUPAC";
		public static string Naziv = "NAZIV";
		public static string Adresa = "ULICA";
		public static string Mjesto = "GRAD";
		public static string KOIB = "OIB";
		public static string Kupci = "Kupci";
		public static string Kupci2 = "kupci.html";
		public static string Popis = " - popis kupaca";
		public static string Abecedni = "Abecedni ";
	}
}
