using System;
using System.Data;
using System.Drawing;

namespace Altetro
{
	/// <summary>
	/// Uplatnice HUB-3 za naloge iz TVir, tri na stranici; nakon ispisa nalozi se spremaju.
	/// </summary>
	public class Hub3 : StandardReport
	{
		public static void Run(TVir vir, DataView dv, int mod)
		{
			Hub3 rep = new Hub3(dv);
			// The orders are saved only after the preview or print and the PDF, so a failure there
			// saves nothing.
			if (mod == PrinterModEnum.Preview) rep.Preview();
			else rep.Print();
			rep.CreatePdfFile();
			vir.Da.Update(vir.Table);
		}

		public Hub3(DataView dv)
		{
			// Nalozi iz UraUpis i PlaPod pišu u različite stupce TVir, pa se uzima prvi popunjeni.
			DataTable t = new DataTable("Hub3");
			t.Columns.Add("Primatelj");
			t.Columns.Add("Iban");
			t.Columns.Add("Pnb1");
			t.Columns.Add("Pnb2");
			t.Columns.Add("Opis");
			t.Columns.Add("Iznos", typeof(double));
			t.Columns.Add("Datum");
			foreach (DataRowView r in dv)
			{
				// Rows without a DateTime in Datum fall back to Valuta. A date in neither prints
				// empty.
				object datum = r["Datum"] is DateTime ? r["Datum"] : r["Valuta"];
				string model = Polje(r, "Model");
				// Model "99" makes both references start with "HR99 ". With no model there is no
				// prefix.
				if (model != "") model = "HR" + model + " ";
				// Iznos is converted directly, so it must not be null.
				t.Rows.Add(Polje(r, "NAZPARTNERA", "PrzNaz1", "PARTNER"), Polje(r, "IZESD", "Gkod", "Ziro"),
					model + Polje(r, "Pnb1"), model + Polje(r, "UKORIST", "Pnb2"),
					Polje(r, "Osvr", "Opis"), Convert.ToDouble(r["Iznos"]),
					datum is DateTime ? ((DateTime)datum).ToString("dd.MM.yyyy") : "");
			}
			dataView = new DataView(t);
			// The timestamped name gives each batch its own file. CreatePdfFile appends .pdf.
			PdfFilePath = Udf.GetArhivaDir("Virmani") + "Hub3_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");

			PageHeader.Labels.Clear();
			PageHeader.Height = 0;
			ColumnHeader.Height = 0;
			ColumnHeader.DrawBotton = false;
			PageFooter.Height = 0;
			SumaryBand.Height = 0;
			// Each slip is 330 high. On A4 paper (1169 high) the 50 and 50 margins leave 1069,
			// room for three slips. The header, footer and sum bands are zeroed so only the slips
			// print.
			DetailBand.Height = 330;
			DetailBand.DrawBotton = true;
			DetailBand.DrawFrame(0, 10, bandW, 300);
			Tekst("HUB-3A  NALOG ZA PLAĆANJE", 390, 15, 0, font10b);
			Tekst("PLATITELJ (naziv/ime i adresa)", 10, 20, 0, font8);
			Tekst(User.Naziv + "\n" + User.Ulica + "\n" + User.Posta + " " + User.Grad, 10, 35, 0, font10);
			Tekst("PRIMATELJ (naziv/ime i adresa)", 10, 110, 0, font8);
			Tekst("Primatelj", 10, 125, 1, font10);
			Tekst("Opis plaćanja", 10, 200, 0, font8);
			Tekst("Opis", 10, 215, 1, font10);
			Tekst("Iznos (EUR)", 390, 45, 0, font8);
			Tekst("Iznos", 390, 60, 1, font12b).Alignment = ContentAlignment.TopRight;
			Tekst("IBAN platitelja", 390, 90, 0, font8);
			Tekst(User.Iban, 390, 105, 0, font10);
			Tekst("Model i poziv na broj platitelja", 390, 130, 0, font8);
			Tekst("Pnb1", 390, 145, 1, font10);
			Tekst("IBAN primatelja", 390, 170, 0, font8);
			Tekst("Iban", 390, 185, 1, font10);
			Tekst("Model i poziv na broj primatelja", 390, 210, 0, font8);
			Tekst("Pnb2", 390, 225, 1, font10);
			Tekst("Datum izvršenja", 390, 250, 0, font8);
			Tekst("Datum", 390, 265, 1, font10);
		}

		ReportLabel Tekst(string tekst, int x, int y, int podatak, Font f)
		{
			ReportLabel l = new ReportLabel(tekst, 0);
			l.Left = x;
			l.Top = y;
			// Left-half labels are 360 wide. Right-half labels run to 10 before the band's right
			// edge.
			l.Width = x < 390 ? 360 : bandW - x - 10;
			l.IsData = podatak;
			l.Font = f;
			DetailBand.Labels.Add(l);
			return l;
		}

		static string Polje(DataRowView r, params string[] imena)
		{
			foreach (string ime in imena)
				if (r.DataView.Table.Columns.Contains(ime) && r[ime].ToString().Trim() != "") return r[ime].ToString().Trim();
			return "";
		}
	}
}
