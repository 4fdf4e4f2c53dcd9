// Stand-in for Microsoft Excel's interop assembly: Excel is a host program that can't be had here;
// this holds only the members VkExcel calls. Opening a workbook fails with a message saying so,
// so the forms that use Excel open but cannot give their result.
namespace Microsoft.Office.Interop.Excel
{
	public class Application
	{
		public bool Visible;
		public Workbooks Workbooks = new Workbooks();

		public void Quit()
		{
		}
	}

	public class Workbooks
	{
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password)
		{
			throw new System.NotSupportedException("Microsoft Excel nije dostupan.");
		}
	}

	public class Workbook
	{
		public Sheets Worksheets;

		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
		}
	}

	public class Sheets
	{
		public Worksheet get__Default(object Index)
		{
			return null;
		}
	}

	public class Worksheet
	{
		public Range get_Range(object Cell1, object Cell2)
		{
			return null;
		}
	}

	public class Range
	{
		public object Value2;
	}
}
