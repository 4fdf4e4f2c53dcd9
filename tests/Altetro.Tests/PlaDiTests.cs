using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Altetro.Tests
{
	/// <summary>
	/// Payroll (PlaMenu) and fixed assets (DiMenu): each job through its form on rows put into the
	/// database, and the rules of the monthly payroll and of posting write-offs.
	/// </summary>
	public class PlaDiTests
	{
		public PlaDiTests()
		{
			TestUser.Set();
			// The program's users run it in Croatian (DiOtpisTem parses its posting date from text).
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("hr-HR");
			TFdb.OnDiskTable();
			// MMenu fills the account table User.Kpl that the postings use.
			new MMenu().Dispose();
			User.Godina = 2031;
			User.Op = "1";
		}

		static object Polje(Form f, string ime)
		{
			// Private fields are reached by name, so renaming one in the form breaks these tests
			// at run time, not at compile time.
			return f.GetType().GetField(ime, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		static void Zovi(Form f, string ime)
		{
			// The private handler is called as an event would call it: the form as sender and
			// empty args.
			f.GetType().GetMethod(ime, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
		}

		[Fact]
		public void PayrollMenuHoldsBothForms()
		{
			using (var m = new MMenu())
			{
				PlaMenu pla = m.MainMenuStrip.Items.OfType<PlaMenu>().Single();
				Assert.Equal(new[] { "Obrazac Bl6-a", "Potvrda prihoda fiz.osoba" }, pla.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
			}
		}

		[Fact]
		public void PayrollOfAMonthGivesTotalsPaymentOrdersAndLedgerRows()
		{
			Data.ExecuteCommand("DELETE FROM PLADEF");
			Data.ExecuteCommand("DELETE FROM ISPLATA WHERE DC = '3103'");
			string vir = new TVir().Table.TableName;
			Data.ExecuteCommand("DELETE FROM " + vir + " WHERE DATUM = '2031-04-10'");
			Data.ExecuteCommand("DELETE FROM VIR WHERE SVR IN ('R1', 'R2')");
			Data.ExecuteCommand("DELETE FROM GK WHERE DATUM = '2031-03-31'");
			Data.ExecuteCommand("INSERT INTO PLADEF (MJESEC, ISPLATA, DATUM) VALUES ('0331', '2031-04-10', '2031-03-31')");
			Data.ExecuteCommand("INSERT INTO ISPLATA (GKOD, NSVR, DC, VAL, FIZO, STAT, OBRPL, MIO, MIO2, IZNOS, ZOST2, ZDRA, ZAPB1, ZAPO, ZAPOINV, DOPZAP, NECT, PORP) "
				+ "VALUES ('R1', 'Ana', '3103', '00', 0, '0001', 1000, 150, 50, 80, 20, 165, 0, 0, 0, 'Da', 30, 0)");
			Data.ExecuteCommand("INSERT INTO ISPLATA (GKOD, NSVR, DC, VAL, FIZO, STAT, OBRPL, MIO, MIO2, IZNOS, ZOST2, ZDRA, ZAPB1, ZAPO, ZAPOINV, DOPZAP, NECT, PORP) "
				+ "VALUES ('R2', 'Ivo', '3103', '00', 0, '0001', 2000, 300, 100, 160, 40, 330, 0, 0, 0, 'Ne', 20, 0)");
			// the payees' accounts that the month's query joins by Gkod = Svr
			Data.ExecuteCommand("INSERT INTO VIR (SVR, ZIRO) VALUES ('R1', 'HR1210010051863000160')");
			Data.ExecuteCommand("INSERT INTO VIR (SVR, ZIRO) VALUES ('R2', 'HR1210010051863000160')");

			PlaPod f = new PlaPod();
			f.Show();
			Assert.Equal("0331", f.Mjesec.Text);
			Zovi(f, "Mjesec_Leave");
			// Gross is 1000 + 2000 = 3000.
			Assert.Equal(3000, f.SBRUTO.Value);
			// The deductions are MIO 150 + 300 = 450, MIO II 50 + 100 = 150, and IZNOS plus ZOST2
			// of both rows, 80 + 20 + 160 + 40 = 300.
			Assert.Equal(3000 - 450 - 150 - 300, f.NETO.Value);
			Assert.Equal(30, f.SPRIJEVOZ.Value);
			Assert.Equal(20, f.SREFUND.Value);
			// ZDRA 165 + 330 = 495, added to the gross with 30 and 20.
			Assert.Equal(3000 + 495 + 30 + 20, f.ISPLATA.Value);

			((Button)Polje(f, "saveBtn1")).PerformClick();
			DataTable orders = new DataTable();
			Data.FillTable(orders, "SELECT * FROM " + vir + " WHERE DATUM = '2031-04-10'");
			// MIO, MIO II, prirez (ZDRA) and one net-pay order for each person
			Assert.Equal(new double[] { 80, 150, 160, 450, 495 }, orders.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["IZNOS"])).OrderBy(x => x));
			// reference: OIB, "00", year and day of the payment date (10.4.2031 is day 100)
			Assert.All(orders.Rows.Cast<DataRow>(), r => Assert.EndsWith(User.Oib + "0031100", r["PNB2"].ToString()));
			DataTable gkRows = new DataTable();
			Data.FillTable(gkRows, "SELECT * FROM GK WHERE DATUM = '2031-03-31' ORDER BY RBK");
			// net pay, MIO, MIO II, tax, prirez, transport, refunds: each from its account pair in User.Kpl
			Assert.Equal(User.Kpl[10], gkRows.Rows[0]["SIFRAD"]);
			Assert.Equal(User.Kpl[11], gkRows.Rows[0]["SIFRAP"]);
			// Net pay 2100 = 3000 - 450 - 150 - 300, and prirez 495 = 165 + 330.
			Assert.Equal(new double[] { 2100, 450, 150, 300, 495, 30, 20 }, gkRows.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["IZNOS"])));
			// Saving ends the form, so it is either disposed or hidden.
			Assert.True(f.IsDisposed || !f.Visible);

			// a month typed short loads nothing; a month with no net pay (FIZO 1) saves its levies alone
			Data.ExecuteCommand("DELETE FROM ISPLATA WHERE DC = '3104'");
			Data.ExecuteCommand("DELETE FROM " + vir + " WHERE DATUM = '2031-05-10'");
			Data.ExecuteCommand("INSERT INTO PLADEF (MJESEC, ISPLATA, DATUM) VALUES ('0431', '2031-05-10', '2031-04-30')");
			Data.ExecuteCommand("INSERT INTO ISPLATA (GKOD, NSVR, DC, VAL, FIZO, STAT, OBRPL, MIO, MIO2, IZNOS, ZOST2, ZDRA, ZAPB1, ZAPO, ZAPOINV, DOPZAP, NECT, PORP) "
				+ "VALUES ('R1', 'Ana', '3104', '00', 1, '0001', 1000, 150, 50, 80, 20, 165, 0, 0, 0, 'Da', 30, 0)");
			PlaPod g = new PlaPod();
			g.Show();
			// A one-character month has to load nothing before the full four-character code is
			// typed.
			g.Mjesec.Text = "4";
			Zovi(g, "Mjesec_Leave");
			g.Mjesec.Text = "0431";
			Zovi(g, "Mjesec_Leave");
			((Button)Polje(g, "saveBtn1")).PerformClick();
			orders = new DataTable();
			Data.FillTable(orders, "SELECT * FROM " + vir + " WHERE DATUM = '2031-05-10'");
			// Only the levies of the FIZO 1 row are left: MIO II 50, MIO 150 and ZDRA 165.
			Assert.Equal(new double[] { 50, 150, 165 }, orders.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["IZNOS"])).OrderBy(x => x));
		}

		[Fact]
		public void AssetRegisterSavesNewAssetsAtTheirCost()
		{
			Data.ExecuteCommand("DELETE FROM IMOVINA WHERE SIFRAOS = 'T1'");
			using (Dimovina f = new Dimovina())
			{
				f.Show();
				DataRow r = f.tImovina.Table.NewRow();
				r["SIFRAOS"] = "T1";
				r["NAZIV"] = "Stroj";
				r["DATUM"] = new DateTime(2031, 2, 1);
				r["NABAVNA"] = 1200.0;
				r["STOPAAMOR"] = 25.0;
				r["KONTO"] = "0221";
				f.tImovina.Table.Rows.Add(r);
				f.Save.PerformClick();
			}
			DataTable t = new DataTable();
			Data.FillTable(t, "SELECT * FROM IMOVINA WHERE SIFRAOS = 'T1'");
			Assert.Equal("Stroj", t.Rows[0]["NAZIV"]);
			// Saving copies the cost into POCETNI and the acquisition date into DATOTPISA, and
			// marks the asset POKRENUT.
			Assert.Equal(1200.0, Convert.ToDouble(t.Rows[0]["POCETNI"]));
			Assert.Equal(new DateTime(2031, 2, 1), t.Rows[0]["DATOTPISA"]);
			Assert.Equal(1, Convert.ToInt32(t.Rows[0]["POKRENUT"]));
		}

		[Fact]
		public void AssetsTypedIntoTheNewRowAreSavedWithoutTheEmptyLine()
		{
			Data.ExecuteCommand("DELETE FROM IMOVINA WHERE SIFRAOS = 'T2'");
			using (Dimovina f = new Dimovina())
			{
				f.Show();
				Application.DoEvents();
				f.Grid.CurrentCell = f.Grid[0, f.Grid.NewRowIndex];
				f.Grid.BeginEdit(true);
				f.Grid.EditingControl.Text = "T2";
				f.Grid.EndEdit();
				// the new row entered once more and left empty
				f.Grid.CurrentCell = f.Grid[0, f.Grid.NewRowIndex];
				f.Spremi();
			}
			DataTable t = new DataTable();
			Data.FillTable(t, "SELECT * FROM IMOVINA WHERE SIFRAOS = 'T2'");
			// Only the typed asset is saved; the empty new row that was entered again is not.
			Assert.Single(t.Rows);
		}

		[Fact]
		public void TheMainWindowOutlivesADialogWhoseLoadFails()
		{
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += (s, e) =>
			{
				// This closes the certificate dialog and any message box from its failed load, so
				// that Run returns to the main window.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && (x is DrdPotvrda4 || x.GetType().Name.Contains("MessageBox"))).ToList()) f.Close();
			};
			t.Start();
			using (MMenu m = new MMenu())
			{
				m.Show();
				Application.DoEvents();
				DrdPotvrda4.Run();
				t.Stop();
				Assert.False(m.IsDisposed);
			}
		}

		[Fact]
		public void CertificateHeaderShowsPayerAndRecipientUnderTheirLabels()
		{
			using (DrdPotvrda4 f = new DrdPotvrda4())
			{
				DataTable t = new DataTable();
				foreach (string c in new[] { "PRIMATELJ", "STANOVANJA", "TEL", "RODJENJE", "OIB" }) t.Columns.Add(c);
				t.Rows.Add("Horvat Ana", "Ilica 2, Zagreb", "01 2345", "05.05.1980", "11111111111");
				// row is set directly, and the report's header takes its fields from it.
				f.row = t.DefaultView[0];
				var labels = ((ReportBand)Dlg.Get(new DrdPotvrda4Rep(f), "PageHeader")).Labels.Select(l => l.Text.Trim()).ToList();
				Assert.Equal(User.Naziv, labels[labels.IndexOf("ISPLATITELJ:") + 1]);
				Assert.Equal("Horvat Ana", labels[labels.IndexOf("PRIMATELJ:") + 1]);
				// StartsWith is used because the label goes on past the address with the phone and
				// birth date.
				Assert.StartsWith("Ilica 2, Zagreb", labels[labels.IndexOf("STANOVANJE:\r\nTEL/DATUM ROĐENJA:") + 1]);
			}
		}

		static void Imovina(string sifra, string konto, params double[] otpisi)
		{
			// The code and account go into the SQL as text, so a test code must not hold an
			// apostrophe.
			Data.ExecuteCommand("DELETE FROM OTPIS WHERE SIFRAOS = '" + sifra + "'");
			Data.ExecuteCommand("DELETE FROM IMOVINA WHERE SIFRAOS = '" + sifra + "'");
			Data.ExecuteCommand("INSERT INTO IMOVINA (SIFRAOS, NAZIV, DATUM, NABAVNA, POKRENUT, STOPAAMOR, DATOTPISA, KONTO, POCETNI) "
				+ "VALUES ('" + sifra + "', 'Imovina " + sifra + "', '2030-01-01', 1200, 1, 25, '2031-12-31', '" + konto + "', 600)");
			// Each write-off period starts 1 January 2031 and ends 6 months later than the one
			// before it. The first ends 30 June, the second 31 December.
			int mj = 0;
			foreach (double o in otpisi)
			{
				mj += 6;
				// o is formatted with the current culture (hr-HR), so only whole amounts keep this
				// SQL valid.
				Data.ExecuteCommand("INSERT INTO OTPIS (SIFRAOS, NAZIV, DATOD, DATDO, OTPIS, OSTATAK) VALUES ('" + sifra + "', 'Imovina " + sifra
					+ "', '2031-01-01', '" + new DateTime(2031, 1, 1).AddMonths(mj).AddDays(-1).ToString("yyyy-MM-dd") + "', " + o + ", 0)");
			}
		}

		[Fact]
		public void AssetCardShowsTheWriteOffsOfOneAsset()
		{
			Imovina("K1", "0221", 150, 150);
			Imovina("K2", "0222", 99);
			User.Valid = true;
			using (DiKartica f = new DiKartica())
			{
				f.Show();
				Application.DoEvents();
				TextBox sifra = (TextBox)Polje(f, "vArtikl");
				sifra.Text = "K1";
				Zovi(f, "VArtiklLeave");
				// The grid's new row is not counted. K1's two write-offs are shown, and none of
				// K2's.
				Assert.Equal(2, f.Otpis.Cast<DataRowView>().Count(r => !r.IsNew));
				Assert.Equal("Imovina K1", ((TextBox)Polje(f, "vNaziv")).Text);
				Assert.True(System.IO.File.Exists(new DiKarticaRep(f).CreatePdfFile()));
				// a code typed with an apostrophe finds no asset
				sifra.Text = "K'1";
				Zovi(f, "VArtiklLeave");
				Assert.Equal(0, f.Otpis.Cast<DataRowView>().Count(r => !r.IsNew));
			}
		}

		[Fact]
		public void WriteOffsOfTheYearBecomeOneLedgerLinePerAsset()
		{
			Imovina("T2", "0222", 150, 150);
			Imovina("T3", "0223", 100);
			Data.ExecuteCommand("DELETE FROM GK WHERE SIFRAD IN ('0222', '0223')");
			Data.ExecuteCommand("DELETE FROM GKPARS WHERE NAZIV = 'Temeljnica'");
			User.Valid = true;
			using (DiOtpisTem f = new DiOtpisTem())
			{
				f.Show();
				Application.DoEvents();
				// Leaving the filter twice builds the journal twice, and the checks below must
				// still find it single.
				Zovi(f, "PFilterLeave");
				Zovi(f, "PFilterLeave");
				DataView gk = (DataView)Polje(f, "viewGk");
				DataRowView[] t2 = gk.Cast<DataRowView>().Where(r => r["SIFRAD"].ToString() == "0222").ToArray();
				Assert.Single(t2);
				// T2's write-offs, 150 + 150, are merged into one line of 300.
				Assert.Equal(300.0, Convert.ToDouble(t2[0]["IZNOS"]));
				Assert.Equal(2031, ((DateTime)t2[0]["DATUM"]).Year);
				// the journal built twice keeps its one posting number
				Assert.Equal("1", t2[0]["BROJ"].ToString().Trim());
				Assert.Single(gk.Cast<DataRowView>().Where(r => r["SIFRAD"].ToString() == "0223"));
				PrintBtn print = (PrintBtn)Polje(f, "bPrint");
				print.Mod = 0;
				print.PerformClick();
			}
			DataTable saved = new DataTable();
			Data.FillTable(saved, "SELECT SIFRAD, IZNOS FROM GK WHERE SIFRAD IN ('0222', '0223') ORDER BY SIFRAD");
			// Printing with Mod 0 saves the journal to GK: 300 for 0222 and 100 for 0223.
			Assert.Equal(new double[] { 300, 100 }, saved.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["IZNOS"])));
		}
	}
}
