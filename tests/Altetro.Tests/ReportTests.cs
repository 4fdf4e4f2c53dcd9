using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Altetro.Tests
{
	/// <summary>
	/// The report engine, rendered without a printer through CreatePdfFile (the page settings still
	/// come from the default CUPS queue).
	/// </summary>
	public class ReportTests
	{
		static readonly string Dir = Path.Combine(TestUser.Dir, "reports");

		/// <summary>
		/// Records what each page shows and can draw a band into a bitmap.
		/// </summary>
		class TestReport : StandardReport
		{
			public List<string> Strane = new List<string>();
			public List<List<int>> Redovi = new List<List<int>>();

			public TestReport(DataView v, string ime, params string[] kol)
			{
				Directory.CreateDirectory(Dir);
				PdfFilePath = Path.Combine(Dir, ime);
				dataView = v;
				Naslov.Text = "Test";
				Columns = kol.Length > 0 ? kol : new string[] { "Sifra", "Naziv", "Iznos=1@IZNOS KN@120@R" };
			}

			/// <summary>
			/// A new row list is opened before the base draws the page, so that DrawRow lands in
			/// it. The page label is read only after drawing.
			/// </summary>
			protected override void printDoc_PrintPage(object Sender, PrintPageEventArgs ev)
			{
				Redovi.Add(new List<int>());
				base.printDoc_PrintPage(Sender, ev);
				Strane.Add(Strana.Text);
			}

			protected override void DrawRow(PrintPageEventArgs ev)
			{
				// rowPos is recorded before the row is drawn, so it is the row's index in the
				// view.
				Redovi[Redovi.Count - 1].Add(rowPos);
				base.DrawRow(ev);
			}

			public ReportBand Zbroj { get { return SumaryBand; } }
			public ReportBand Red { get { return DetailBand; } }

			/// <summary>
			/// The summary band as printed after the last row.
			/// </summary>
			public Bitmap CrtajZbroj()
			{
				return Crtaj(SumaryBand);
			}

			/// <summary>
			/// A band as printed at the last row.
			/// </summary>
			public Bitmap Crtaj(ReportBand band)
			{
				Bitmap bmp = new Bitmap(900, 60);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					// The band is drawn as at the last row, so data labels read their values
					// there. bandY 10 keeps it inside the 60-pixel bitmap.
					rowPos = dataView.Count - 1;
					bandY = 10;
					DrawBand(band, new PrintPageEventArgs(g, new Rectangle(50, 0, 800, 60), new Rectangle(0, 0, 900, 60), printDoc.DefaultPageSettings));
				}
				return bmp;
			}
		}

		static DataView Stavke(int n)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Sifra");
			t.Columns.Add("Naziv");
			t.Columns.Add("Iznos", typeof(double));
			// Iznos is i × 1.5, so n rows sum to 1.5 × n(n-1)/2, and 60 rows give 2655.
			for (int i = 0; i < n; i++) t.Rows.Add("S" + i, "Stavka " + i, i * 1.5);
			return new DataView(t);
		}

		static int PdfStranica(string put)
		{
			string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(put));
			Assert.StartsWith("%PDF-", pdf);
			Assert.Contains("%%EOF", pdf);
			return Regex.Matches(pdf, "/Type/Page/").Count;
		}

		static bool Isto(Bitmap a, Bitmap b)
		{
			for (int x = 0; x < a.Width; x++)
				for (int y = 0; y < a.Height; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
			return true;
		}

		[Fact]
		public void RowsRunOverTwoPagesAndThePdfHasThem()
		{
			TestReport rep = new TestReport(Stavke(60), "dvije");
			string put = rep.CreatePdfFile();

			Assert.Equal(Path.Combine(Dir, "dvije.pdf"), put);
			Assert.Equal(new[] { "Strana 1", "Strana 2" }, rep.Strane.ToArray());
			// The first page starts at row 0 and holds over 30 rows. The second ends at row 59, so
			// all 60 are printed once.
			Assert.Equal(0, rep.Redovi[0][0]);
			Assert.True(rep.Redovi[0].Count > 30);
			Assert.Equal(60, rep.Redovi[0].Count + rep.Redovi[1].Count);
			Assert.Equal(59, rep.Redovi[1][rep.Redovi[1].Count - 1]);
			Assert.Equal(2, PdfStranica(put));
		}

		[Fact]
		public void SecondRunStartsAgainFromTheFirstRow()
		{
			TestReport rep = new TestReport(Stavke(60), "dvaput");
			rep.CreatePdfFile();
			// The lists are cleared so that only the second run is recorded, and it must begin at
			// row 0 again.
			rep.Strane.Clear();
			rep.Redovi.Clear();
			string put = rep.CreatePdfFile();

			Assert.Equal(new[] { "Strana 1", "Strana 2" }, rep.Strane.ToArray());
			Assert.Equal(0, rep.Redovi[0][0]);
			Assert.Equal(2, PdfStranica(put));
		}

		[Fact]
		public void SummaryPrintsTheColumnTotal()
		{
			TestReport rep = new TestReport(Stavke(60), "zbroj");
			Bitmap zbroj = rep.CrtajZbroj();
			// The same band with the expected total as plain text must look the same.
			ReportLabel l = rep.Zbroj.Labels[1];
			l.IsData = 0;
			l.Text = 2655.0.ToString(Udf.NumFormat);
			Bitmap ocekivano = rep.CrtajZbroj();
			// One less than the true total must look different, which shows the comparison can
			// tell the two apart.
			l.Text = 2654.0.ToString(Udf.NumFormat);
			Bitmap krivo = rep.CrtajZbroj();

			Assert.True(Isto(zbroj, ocekivano));
			Assert.False(Isto(zbroj, krivo));
		}

		[Fact]
		public void AWideAmountInANarrowColumnPrintsWhole()
		{
			string[] kol = { "A", "B", "C", "D", "E", "F", "G", "Iznos" };
			DataTable t = new DataTable();
			foreach (string k in kol) t.Columns.Add(k);
			t.Columns["Iznos"].DataType = typeof(double);
			t.Rows.Add("a", "b", "c", "d", "e", "f", "g", 1234567.89);
			TestReport rep = new TestReport(new DataView(t), "siroko", kol);
			Bitmap red = rep.Crtaj(rep.Red);
			// The same amount with room to its left must look the same.
			ReportLabel l = rep.Red.Labels[7];
			// The label is widened to the left to give the amount room. Identical pixels mean the
			// narrow column printed the amount whole.
			l.Left -= 300;
			l.Width += 300;

			Assert.True(Isto(red, rep.Crtaj(rep.Red)));
		}

		class TestBook : BookReport
		{
			public TestBook(DataView v)
			{
				PdfFilePath = Path.Combine(Dir, "knjiga");
				dataView = v;
				ttlPage = true;
				prvaStranica = NaslovRep.Naslovnica("Knjiga", "2024", Landscape);
				Columns = new string[] { "Sifra", "Naziv", "Iznos" };
			}
		}

		[Fact]
		public void BookPrintsItsTitlePageFirstOnEveryRun()
		{
			TestBook rep = new TestBook(Stavke(10));
			// The title page plus one page of 10 rows. The second run must print the title page
			// again.
			Assert.Equal(2, PdfStranica(rep.CreatePdfFile()));
			Assert.Equal(2, PdfStranica(rep.CreatePdfFile()));
		}
	}
}
