using System;
using System.Data;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace Altetro
{
	/// <summary>
	/// Rad s Excel radnom knjigom (Microsoft Excel preko interopa) i zbrojevi bilance za nju.
	/// </summary>
	public class VkExcel
	{
		public bool vk_read_only = true;
		public bool vk_save_changes = false;
		public bool vk_route_workbook = false;
		public Sheets excelSheets;

		private Application excelApp;
		private Workbook excelWorkbook;
		private Worksheet excelWorksheet;

		public VkExcel(bool vidljiv)
		{
			excelApp = new Application();
			excelApp.Visible = vidljiv;
		}

		/// <summary>
		/// Otvara radnu knjigu; vraća tekst OK ili poruku greške.
		/// </summary>
		public string OpenFile(string datoteka, string lozinka)
		{
			try
			{
				excelWorkbook = excelApp.Workbooks.Open(datoteka, 0, vk_read_only, 5, lozinka);
			}
			catch (Exception e)
			{
				return e.Message;
			}
			return a.m.꼤꾉();
		}

		public void GetExcelSheets()
		{
			excelSheets = excelWorkbook.Worksheets;
		}

		public bool FindExcelWorksheet(string ime)
		{
			try
			{
				excelWorksheet = (Worksheet)excelSheets.get__Default(ime);
			}
			catch
			{
				return false;
			}
			return excelWorksheet != null;
		}

		public string GetCellValue(string celija)
		{
			object v = excelWorksheet.get_Range(celija, Type.Missing).Value2;
			return v == null ? "" : v.ToString();
		}

		public void SetCellValue(string celija, string vrijednost)
		{
			excelWorksheet.get_Range(celija, Type.Missing).Value2 = vrijednost;
		}

		/// <summary>
		/// Vrijednosti raspona (npr. "B10:B20") redom, po redovima.
		/// </summary>
		public string[] GetRange(string raspon)
		{
			object v = excelWorksheet.get_Range(raspon, Type.Missing).Value2;
			object[,] polje = v as object[,];
			if (polje == null) return new string[] { v == null ? "" : v.ToString() };
			string[] r = new string[polje.Length];
			int i = 0;
			foreach (object o in polje) r[i++] = o == null ? "" : o.ToString();
			return r;
		}

		public void CloseFile()
		{
			if (excelWorkbook == null) return;
			excelWorkbook.Close(vk_save_changes, Type.Missing, vk_route_workbook);
			excelWorkbook = null;
		}

		public void stopExcel()
		{
			excelApp.Quit();
		}

		/// <summary>
		/// Saldo svakog reda bilance (IZNOS): duguje - potražuje.
		/// </summary>
		public static void Saldo(DataView bilanca)
		{
			foreach (DataRowView r in bilanca)
				r["IZNOS"] = Broj(r["DUG"]) - Broj(r["POT"]);
		}

		/// <summary>
		/// Zbroj stupca za konta (SIFRA) koja počinju grupom.
		/// </summary>
		public static string GetSumGrupa(DataView bilanca, string grupa, string stupac)
		{
			double s = 0;
			foreach (DataRowView r in bilanca)
				if (r["SIFRA"].ToString().StartsWith(grupa)) s += Broj(r[stupac]);
			return s.ToString("0.00", CultureInfo.InvariantCulture);
		}

		static double Broj(object o)
		{
			return o == DBNull.Value ? 0 : Convert.ToDouble(o);
		}
	}
}
