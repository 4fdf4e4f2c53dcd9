using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Altetro.Tests
{
	/// <summary>
	/// Ostalo, Ineprofitne2 and Postavke: each job through its form on rows put into the database.
	/// </summary>
	public class OstaloTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so this setup runs before each one. Dates
		/// below follow the year 2031 set here, not the current year.
		/// </summary>
		public OstaloTests()
		{
			TestUser.Set();
			User.Godina = 2031;
			User.Op = "1";
			TFdb.OnDiskTable();
		}

		// the table of payment orders (TVir)
		static string Vir { get { return new TVir().Table.TableName; } }

		[Fact]
		public void HolidaysOfAYearFollowEasterAndTheLaw()
		{
			// Easter anchors the movable feasts. Easter Monday is Easter + 1 (20 April 2025 gives
			// 21 April). Corpus Christi is Easter + 60 (20 April + 60 = 19 June).
			Assert.Equal(new DateTime(2024, 3, 31), CroKalendar.Uskrs(2024));
			Assert.Equal(new DateTime(2025, 4, 20), CroKalendar.Uskrs(2025));
			DataTable t = CroKalendar.Blagdani(2025);
			DateTime[] dani = t.Rows.Cast<DataRow>().Select(r => (DateTime)r["Datum"]).ToArray();
			// Fourteen rows a year, and a day holding two holidays still gives two rows, as 2024
			// shows below.
			Assert.Equal(14, dani.Length);
			Assert.Contains(new DateTime(2025, 4, 21), dani);   // Uskrsni ponedjeljak
			Assert.Contains(new DateTime(2025, 6, 19), dani);   // Tijelovo
			Assert.Contains(new DateTime(2025, 5, 30), dani);
			Assert.Contains(new DateTime(2025, 11, 18), dani);
			// 2024: Tijelovo and Dan državnosti fall on the same day, both are listed
			Assert.Equal(2, CroKalendar.Blagdani(2024).Select("Datum = #2024-05-30#").Length);
		}

		[Fact]
		public void CalendarListsAndPrintsTheYear()
		{
			using (CroKalendar f = new CroKalendar())
			{
				f.Show();
				Application.DoEvents();
				// The calendar follows User.Godina (2031), whose 1 January is a Wednesday
				// (srijeda).
				Assert.Equal(14, f.Kalendar.Count);
				Assert.Equal(new DateTime(2031, 1, 1), f.Kalendar[0]["Datum"]);
				Assert.Equal("srijeda", f.Kalendar[0]["Dan"]);
				string pdf = new CroKalendarRep(f).CreatePdfFile();
				Assert.True(new FileInfo(pdf).Length > 0);
			}
		}

		[Fact]
		public void RemindersAreEditedAndTheDueOnesShown()
		{
			Data.ExecuteCommand("DELETE FROM ALARM");
			using (AlarmEdit f = new AlarmEdit())
			{
				f.Show();
				Application.DoEvents();
				// The values are ID, date, text and active flag. ID is left null, so saving must
				// fill it in.
				f.Alarm.Rows.Add(null, DateTime.Today.AddDays(-1), "Plati porez", 1);
				f.Alarm.Rows.Add(null, DateTime.Today.AddDays(5), "Kasnije", 1);
				f.Alarm.Rows.Add(null, DateTime.Today.AddDays(-3), "Ugašeno", 0);
				f.Save.PerformClick();
				Assert.Equal(3, f.Alarm.Rows.Count);
				Assert.All(f.Alarm.Rows.Cast<DataRow>(), r => Assert.NotEqual(DBNull.Value, r["ID"]));
			}
			// A reminder is due when it is active and dated today or earlier. The row from one day
			// back is due; the future row and the inactive one are not.
			string due = AlarmOn.Dospjeli();
			Assert.Contains("Plati porez", due);
			Assert.DoesNotContain("Kasnije", due);
			Assert.DoesNotContain("Ugašeno", due);
			// due reminders would stop the next main window at its start message
			Data.ExecuteCommand("DELETE FROM ALARM");
		}

		[Fact]
		public void RemindersTypedIntoTheNewRowAreSavedOnceEach()
		{
			Data.ExecuteCommand("DELETE FROM ALARM");
			using (AlarmEdit f = new AlarmEdit())
			{
				f.Show();
				Application.DoEvents();
				foreach (string opis in new[] { "Prvi", "Drugi", "Treci" })
				{
					// Each text goes into the grid's new row, which turns into a real row once
					// edited. After three entries the grid shows 3 rows plus the new row, which
					// makes 4.
					f.Grid.CurrentCell = f.Grid[1, f.Grid.NewRowIndex];
					f.Grid.BeginEdit(true);
					f.Grid.EditingControl.Text = opis;
					f.Grid.EndEdit();
				}
				Assert.Equal(4, f.Grid.Rows.Count);
				// the new row entered once more and left empty
				f.Grid.CurrentCell = f.Grid[1, f.Grid.NewRowIndex];
				f.Save.PerformClick();
			}
			DataTable t = new DataTable();
			Data.FillTable(t, "SELECT OPIS FROM ALARM ORDER BY OPIS");
			// The rows are sorted by text so save order does not matter. Exactly three rows means
			// the empty new row was not saved.
			Assert.Equal(new[] { "Drugi", "Prvi", "Treci" }, t.Rows.Cast<DataRow>().Select(r => r["OPIS"].ToString()));
			Data.ExecuteCommand("DELETE FROM ALARM");
		}

		[Fact]
		public void AMessageOverADialogIsNotLeftOwnedByIt()
		{
			// A WinForms timer ticks on the UI thread inside the dialog's modal loop. It closes
			// the message box so that Javi.Poruka returns.
			Timer poruke = new Timer();
			poruke.Interval = 50;
			poruke.Tick += (s, e) =>
			{
				foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox") && x.Visible).ToList()) m.Close();
			};
			poruke.Start();
			AlarmEdit f = null;
			Dlg.When<AlarmEdit>(a => { f = a; Javi.Poruka("Podsjetnik"); a.Close(); });
			AlarmEdit.Run();
			poruke.Stop();
			// f is captured inside the callback. After the dialog closes, the message box must not
			// be listed among its owned forms.
			Assert.Empty(f.OwnedForms);
		}

		[Fact]
		public void DataBrowserShowsATableOfTheDatabase()
		{
			Data.ExecuteCommand("DELETE FROM ALARM");
			Data.ExecuteCommand("INSERT INTO ALARM (DATUM, OPIS, AKTIVNO) VALUES ('2031-01-02', 'Test', 1)");
			using (DataBws f = new DataBws())
			{
				f.Show();
				Application.DoEvents();
				Assert.Contains("ALARM", f.Tablice.Items.Cast<string>());
				f.Tablice.SelectedItem = "ALARM";
				Assert.Single(f.Podaci.Rows);
				Assert.Equal("Test", f.Podaci.Rows[0]["OPIS"]);
				Assert.Contains(f.Grid.Columns.Cast<DataGridViewColumn>(), c => c.Name == "OPIS");
			}
		}

		[Fact]
		public void SpreadsheetBrowserReadsACsvFile()
		{
			string csv = Path.Combine(TestUser.Dir, "podaci.csv");
			// The blank line is skipped and the quotes around "Kupci" are dropped. That leaves 2
			// data rows under the 3-column header.
			File.WriteAllText(csv, "Konto;Naziv;Iznos\n1000;Blagajna;12,50\n\n1200;\"Kupci\";100\n");
			using (ExDataBws f = new ExDataBws())
			{
				f.Show();
				f.Prikazi(csv);
				Assert.Equal(new[] { "Konto", "Naziv", "Iznos" }, f.Podaci.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
				Assert.Equal(2, f.Podaci.Rows.Count);
				Assert.Equal("Kupci", f.Podaci.Rows[1]["Naziv"]);
				Assert.Equal(3, f.Grid.Columns.Count);
			}
		}

		[Fact]
		public void ArchivePdfsAreListed()
		{
			// The file name is appended directly, so GetArhivaDir has to return the folder with
			// its trailing separator.
			string pdf = Udf.GetArhivaDir("Test", "2031") + "dokument.pdf";
			File.WriteAllText(pdf, "%PDF-1.4\n");
			using (PdfDocs f = new PdfDocs())
			{
				DataRow r = f.Docs.Table.Rows.Cast<DataRow>().Single(x => x["Putanja"].ToString() == pdf);
				Assert.Equal("dokument.pdf", r["Datoteka"]);
				// Mapa is the folder relative to the archive, not the full path.
				Assert.Equal(Path.Combine("Test", "2031"), r["Mapa"]);
			}
		}

		/// <summary>Dark pixels on the one page of a PDF that CreatePdfFile wrote.</summary>
		static int Tinta(string pdf)
		{
			// This reads the JPEG stream (DCTDecode) whose length the PDF dictionary gives, and
			// samples every second column and row. The check relies on a PDF with one page and one
			// image.
			byte[] b = File.ReadAllBytes(pdf);
			string s = Encoding.ASCII.GetString(b);
			Assert.Single(Regex.Matches(s, "/Type/Page/"));
			Match m = Regex.Match(s, @"/DCTDecode/Length (\d+)>>stream\n");
			int n = 0;
			using (Bitmap bmp = new Bitmap(new MemoryStream(b, m.Index + m.Length, int.Parse(m.Groups[1].Value))))
				for (int x = 0; x < bmp.Width; x += 2)
					for (int y = 0; y < bmp.Height; y += 2)
						if (bmp.GetPixel(x, y).GetBrightness() < 0.5) n++;
			return n;
		}

		[Fact]
		public void TitlePageIsPrintedToPdf()
		{
			using (Naslov f = new Naslov())
			{
				// The empty title page gives the baseline, and any text typed in must add dark
				// pixels.
				int prazna = Tinta(new NaslovPrt(f).CreatePdfFile());
				f.tNaslov.Text = "Natječaj za dodjelu potpora";
				Assert.True(Tinta(new NaslovPrt(f).CreatePdfFile()) > prazna);
			}
		}

		[Fact]
		public void BackupAndRestoreTheDatabase()
		{
			Data.ExecuteCommand("DELETE FROM ALARM");
			Data.ExecuteCommand("INSERT INTO ALARM (DATUM, OPIS, AKTIVNO) VALUES ('2031-01-02', 'Prije', 1)");
			string fbk = FdbArhRestore.Backup(Udf.GetArhivaDir("Backup") + "test.fbk");
			Assert.True(new FileInfo(fbk).Length > 0);
			Data.ExecuteCommand("INSERT INTO ALARM (DATUM, OPIS, AKTIVNO) VALUES ('2031-01-03', 'Poslije', 1)");
			FdbArhRestore.Restore(fbk);
			// LIST joins every OPIS. Getting only "Prije" shows the row inserted after the backup
			// is gone.
			Assert.Equal("Prije", Data.ReadStringValue("SELECT LIST(OPIS) FROM ALARM"));
		}

		[Fact]
		public void Rad1gCountsEmployeesAndSumsWagesPerMonth()
		{
			// This clears the 2031 rows put in below: '3101' is January and '3102' is February.
			Data.ExecuteCommand("DELETE FROM ISPLATA WHERE DC STARTING WITH '31'");
			string ins = "INSERT INTO ISPLATA (GKOD, DC, OBRPL, MIO, MIO2, IZNOS, ZOST2) VALUES (@g, @dc, @b, 150, 50, 80, 20)";
			foreach (var v in new[] { Tuple.Create("A1", "3101", 1000.0), Tuple.Create("A2", "3101", 2000.0), Tuple.Create("A1", "3102", 1000.0) })
			{
				FbCommand cmd = new FbCommand(ins, Data.Connection);
				cmd.Parameters.AddWithValue("@g", v.Item1);
				cmd.Parameters.AddWithValue("@dc", v.Item2);
				cmd.Parameters.AddWithValue("@b", v.Item3);
				cmd.ExecuteNonQuery();
			}
			using (IpodRAD1G f = new IpodRAD1G())
			{
				f.Show();
				Application.DoEvents();
				Assert.Equal(2, f.Rad1gDV.Count);
				Assert.Equal("01", f.Rad1gDV[0]["MJESEC"]);
				Assert.Equal(2, Convert.ToInt32(f.Rad1gDV[0]["RADNIKA"]));
				Assert.Equal(3000.0, Convert.ToDouble(f.Rad1gDV[0]["BRUTO"]));
				// Each row gives up 150 + 50 + 80 + 20 = 300, so January nets 3000 - 2 × 300 =
				// 2400.
				Assert.Equal(3000.0 - 2 * 300, Convert.ToDouble(f.Rad1gDV[0]["NETO"]));
				// February holds only A1.
				Assert.Equal(1, Convert.ToInt32(f.Rad1gDV[1]["RADNIKA"]));
				Assert.True(File.Exists(new IpodRAD1GRep(f).CreatePdfFile()));
			}
		}

		[Fact]
		public void PaymentOrderIsEnteredAndItsSlipPrinted()
		{
			// The table name comes from TVir, so the test follows whatever table it maps to.
			Data.ExecuteCommand("DELETE FROM " + Vir + " WHERE DATUM = '2031-03-05'");
			using (HubVir f = new HubVir())
			{
				f.Show();
				f.Primatelj.Text = "Komunalac d.o.o.";
				f.Iban.Text = "HR12 1001 0051 8630 0016 0";
				f.Pnb2.Text = "123-45";
				f.Opis.Text = "Komunalna naknada";
				f.Iznos.Value = 45.6;
				f.Datum.Value = new DateTime(2031, 3, 5);
				f.Print.Mod = 0;
				f.Print.PerformClick();
			}
			DataTable t = new DataTable();
			Data.FillTable(t, "SELECT * FROM " + Vir + " WHERE DATUM = '2031-03-05'");
			Assert.Single(t.Rows);
			// The IBAN typed with spaces is stored without them.
			Assert.Equal("HR1210010051863000160", t.Rows[0]["IZESD"]);
			Assert.Equal(45.6, Convert.ToDouble(t.Rows[0]["IZNOS"]));
			Assert.Equal("Komunalac d.o.o.", t.Rows[0]["NAZPARTNERA"]);
		}

		[Fact]
		public void PaymentOrdersOfAMonthAreListedTogether()
		{
			// Two orders fall on the first and last day of April and one on 1 May, just outside.
			// The April range must give 2 orders and 10 + 20 = 30.
			Data.ExecuteCommand("DELETE FROM " + Vir + " WHERE DATUM BETWEEN '2031-04-01' AND '2031-05-31'");
			Data.ExecuteCommand("INSERT INTO " + Vir + " (DATUM, IZNOS, OSVR) VALUES ('2031-04-01', 10, 'a')");
			Data.ExecuteCommand("INSERT INTO " + Vir + " (DATUM, IZNOS, OSVR) VALUES ('2031-04-30', 20, 'b')");
			Data.ExecuteCommand("INSERT INTO " + Vir + " (DATUM, IZNOS, OSVR) VALUES ('2031-05-01', 40, 'c')");
			using (HubPeriodic f = new HubPeriodic())
			{
				f.PoDat.Value = new DateTime(2031, 4, 1);
				f.ZaDat.Value = new DateTime(2031, 4, 30);
				f.Fill();
				Assert.Equal(2, f.Vir.Count);
				Assert.Equal(30.0, f.Vir.Cast<DataRowView>().Sum(r => Convert.ToDouble(r["IZNOS"])));
				Assert.True(File.Exists(new Hub3(f.Vir).CreatePdfFile()));
			}
		}

		[Fact]
		public void DecisionDocumentsAreNumberedAndSaved()
		{
			Data.ExecuteCommand("DELETE FROM ZAKPOG");
			using (var m = new MMenu())
				Assert.Single(m.MainMenuStrip.Items.OfType<SetMenu>().Single().DropDownItems.Cast<ToolStripItem>(), i => i.Text.StartsWith("Zaključak"));
			using (ZakPog f = new ZakPog())
			{
				f.Show();
				// The next number is shown before saving and moves on after a save. A new form
				// reads 00002 back, so the counter comes from the table, not from the form.
				Assert.Equal("1-ZPOG00001", f.BrojDok());
				f.Controls["Opis"].Text = "Prvi zaključak";
				((Button)f.Controls["Spremi"]).PerformClick();
				Assert.Equal("1-ZPOG00002", f.BrojDok());
			}
			using (ZakPog f = new ZakPog())
				Assert.Equal("1-ZPOG00002", f.BrojDok());
			Assert.Equal("Prvi zaključak", Data.ReadStringValue("SELECT OPIS FROM ZAKPOG WHERE BROJ = '1-ZPOG00001'"));
		}
	}
}
