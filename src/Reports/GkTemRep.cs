using System;
using System.Collections.Generic;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Temeljnica: stavke knjiženja iz pogleda (stupci koji u njemu imaju podatke) sa zbrojevima
	/// iznosa.
	/// </summary>
	public class GkTemRep : StandardReport
	{
		public GkTemRep(DataView view)
		{
			dataView = view;
			drawRaster = true;
			Naslov.Text = "TEMELJNICA";
			PdfFilePath = Udf.GetArhivaDir("Temeljnice") + "Temeljnica_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
			List<string> kol = new List<string>();
			foreach (DataColumn c in view.Table.Columns)
				foreach (DataRowView r in view)
					if (r[c.ColumnName].ToString().Trim() != "")
					{
						kol.Add(c.ColumnName);
						break;
					}
			Landscape = kol.Count > 7;
			Columns = kol.ToArray();
		}
	}
}
