namespace MojReport
{
	// IfaList.cs ima using-alijase na ova imena; unutar namespace Altetro vrijede Altetro tipovi.
	public class myReport : Altetro.myReport
	{
	}

	public class NaslovRep : Altetro.NaslovRep
	{
	}

	public class BookReport : Altetro.BookReport
	{
	}

	public class ReportLabel : Altetro.ReportLabel
	{
		public ReportLabel(string text, int alignment) : base(text, alignment)
		{
		}
	}
}
