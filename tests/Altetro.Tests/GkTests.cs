using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Altetro.Tests
{
	/// <summary>
	/// Finansije: each job through its form on rows put into GK/IFA/URA/KONTO; each test keeps to
	/// its own year and partner codes.
	/// </summary>
	public class GkTests : IDisposable
	{
		public GkTests()
		{
			Dlg.Baza();
			User.Datum = new DateTime(2031, 3, 10);
			User.ReadOnly = false;
			User.Kpl[1] = "324102";
			User.Kpl[2] = "121102";
			User.Kpl[6] = "132102";
			User.Kpl[7] = "132505";
		}

		public void Dispose()
		{
			Dlg.Kraj();
		}

		static object Sql(string sql, params object[] p)
		{
			FbCommand cmd = new FbCommand(sql, Data.Connection);
			for (int i = 0; i < p.Length; i++) cmd.Parameters.AddWithValue("@p" + i, p[i]);
			return cmd.ExecuteScalar();
		}

		static void Godina(int g)
		{
			Sql("DELETE FROM GK WHERE EXTRACT(YEAR FROM DATUM) = @p0", g);
		}

		static void Konto(params string[] sifre)
		{
			foreach (string s in sifre)
				Sql("UPDATE OR INSERT INTO KONTO (SIFRA, OPIS) VALUES (@p0, @p1) MATCHING (SIFRA)", s, "Konto " + s);
		}

		static void Knjizi(DateTime d, string dug, string pot, double iznos)
		{
			Sql("INSERT INTO GK (SZK, SIFRA, DATUM, SIFRAD, SIFRAP, IZNOS) VALUES ('00', 'TM', @p0, @p1, @p2, @p3)", d, dug, pot, iznos);
		}

		static double Iznos(string where, params object[] p)
		{
			return Convert.ToDouble(Sql("SELECT COALESCE(SUM(IZNOS), 0) FROM GK WHERE " + where, p));
		}

		/// <summary>Types into a grid cell as the user does and leaves the cell.</summary>
		static void Upisi(Form f, int col, int row, string text)
		{
			myGridView g = Dlg.C<myGridView>(f, "Grid");
			g.Focus();
			g.CurrentCell = g[col, row];
			// Entering the new row adds a row first and may move the cell (Mono): set it again.
			if (g.CurrentCell.ColumnIndex != col || g.CurrentCell.RowIndex != row) g.CurrentCell = g[col, row];
			g.BeginEdit(true);
			g.EditingControl.Text = text;
			g.EndEdit();
			Application.DoEvents();
		}

		static DataRowView Red(DataView v, string col, string text)
		{
			return v.Cast<DataRowView>().First(r => r[col].ToString() == text);
		}

		/// <summary>Closes the message boxes the form shows while the step runs.</summary>
		static void Poruke(Action step)
		{
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += (s, e) =>
			{
				foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList())
					m.Close();
			};
			t.Start();
			try { step(); }
			finally { t.Stop(); t.Dispose(); }
		}

		[Fact]
		public void ZiroStatementLineFindsTheInvoicePostsAndClosesIt()
		{
			Godina(2031);
			Konto("324102901");
			Sql("DELETE FROM IFA WHERE KUPAC = '901'");
			Sql("INSERT INTO IFA (BROJ, KUPAC, DATUM, IZNOS, PLACENO, ZATVOREN) VALUES ('15', '901', @p0, 500, 200, 0)", new DateTime(2031, 2, 1));
			using (GkZiro f = new GkZiro())
			{
				f.Show();
				// the user cancels the invoice list for a number that is not open, then types the right one
				Dlg.When<IfaTrazi>(d => d.Close());
				Upisi(f, 1, 0, "901+99");
				Upisi(f, 1, 0, "901+15");
				DataRowView r = Red(Dlg.C<DataView>(f, "Gk"), "primici", "901+15");
				Assert.Equal(300.0, Convert.ToDouble(r["iznos"]));
				Assert.Equal("324102901", r["konto"]);
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			Assert.Equal(300.0, Iznos("DATUM = @p0 AND SIFRAD = '132505' AND SIFRAP = '324102901'", new DateTime(2031, 3, 10)));
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT ZATVOREN FROM IFA WHERE KUPAC = '901'")));
			Assert.Equal(500.0, Convert.ToDouble(Sql("SELECT PLACENO FROM IFA WHERE KUPAC = '901'")));
		}

		[Fact]
		public void BankaReferenceFindsTheInvoicePostsAndClosesIt()
		{
			Godina(2032);
			User.Datum = new DateTime(2032, 2, 12);
			Sql("DELETE FROM IFA WHERE KUPAC = '902'");
			Sql("INSERT INTO IFA (BROJ, KUPAC, DATUM, VALUTA, IZNOS, ZATVOREN) VALUES ('456', '902', @p0, @p1, 100, 0)", new DateTime(2032, 1, 10), new DateTime(2032, 2, 15));
			using (GkBanka f = new GkBanka())
			{
				f.Show();
				Upisi(f, 0, 0, "05902-456");
				DataRowView r = Red(Dlg.C<DataView>(f, "Gk"), "ODOBRENJE", "05902-456");
				Assert.Equal("324102902", r["RBR"]);
				Assert.Equal("902", r["KNJIGENZ"]);
				r["IZNOS"] = 100.0;
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			Assert.Equal(100.0, Iznos("DATUM = @p0 AND SIFRAD = '132505' AND SIFRAP = '324102902'", new DateTime(2032, 2, 12)));
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT ZATVOREN FROM IFA WHERE KUPAC = '902'")));
		}

		[Fact]
		public void BankaF2PickedInvoiceIsClosedByThePayment()
		{
			Godina(2032);
			User.Datum = new DateTime(2032, 3, 14);
			Sql("DELETE FROM IFA WHERE KUPAC = '903'");
			Sql("INSERT INTO IFA (BROJ, KUPAC, DATUM, VALUTA, IZNOS, ZATVOREN) VALUES ('457', '903', @p0, @p1, 100, 0)", new DateTime(2032, 1, 10), new DateTime(2032, 2, 20));
			Sql("INSERT INTO IFA (BROJ, KUPAC, DATUM, VALUTA, IZNOS, ZATVOREN) VALUES ('458', '903', @p0, @p1, 100, 0)", new DateTime(2032, 3, 1), new DateTime(2032, 3, 31));
			using (GkBanka f = new GkBanka())
			{
				f.Show();
				Upisi(f, 0, 0, "99");
				DataRowView r = Red(Dlg.C<DataView>(f, "Gk"), "ODOBRENJE", "99");
				r["RBR"] = "HR-903-OD-";
				r["IZNOS"] = 100.0;
				myGridView g = Dlg.C<myGridView>(f, "Grid");
				g.CurrentCell = g[4, 0];
				g.BeginEdit(true);
				// the user picks the older invoice (457, due 20.2.) in the list
				Dlg.When<IfaTrazi>(d => { DataGridView l = Dlg.C<DataGridView>(d, "Grid"); l.CurrentCell = l.Rows.Cast<DataGridViewRow>().First(x => x.Cells.Cast<DataGridViewCell>().Any(c => c.Value != null && c.Value.ToString().Contains("457"))).Cells[0]; Dlg.Call(d, "Izaberi"); });
				Dlg.Call(f, "Grid_ColKeyDown", g, new KeyEventArgs(Keys.F2));
				Assert.Equal("903", r["KNJIGENZ"]);
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT ZATVOREN FROM IFA WHERE KUPAC = '903' AND BROJ = 457")));
			Assert.Equal(0, Convert.ToInt32(Sql("SELECT ZATVOREN FROM IFA WHERE KUPAC = '903' AND BROJ = 458")));
		}

		[Fact]
		public void BlagajnaPostsOnTheCashAccountAndTheCashReportShowsIt()
		{
			Godina(2033);
			User.Datum = new DateTime(2033, 5, 5);
			Konto("4101", "4102");
			using (GkBlagajna f = new GkBlagajna())
			{
				f.Show();
				Upisi(f, 0, 0, "4101");
				Upisi(f, 1, 1, "4102");
				DataView gk = Dlg.C<DataView>(f, "Gk");
				Red(gk, "izdaci", "4101")["iznosd"] = 40.0;
				Red(gk, "primici", "4102")["iznos"] = 100.0;
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			Assert.Equal(40.0, Iznos("DATUM = @p0 AND SIFRAD = '4101' AND SIFRAP = '132102'", User.Datum));
			Assert.Equal(100.0, Iznos("DATUM = @p0 AND SIFRAD = '132102' AND SIFRAP = '4102'", User.Datum));

			using (GkBlagIzvest r = new GkBlagIzvest())
			{
				r.Show();
				r.PoDat.Value = new DateTime(2033, 1, 1);
				r.ZaDat.Value = new DateTime(2033, 12, 31);
				r.Glava_Leave(r, EventArgs.Empty);
				Assert.Equal(100.0, r.Primitak.Value);
				Assert.Equal(40.0, r.Izdatak.Value);
			}
		}

		[Fact]
		public void TemeljnicaWritesItsLinesToTheLedger()
		{
			Godina(2034);
			User.Datum = new DateTime(2034, 6, 30);
			using (GkTem f = new GkTem())
			{
				f.Show();
				Upisi(f, 0, 0, "9201");
				Upisi(f, 1, 0, "9202");
				Upisi(f, 2, 0, "Test");
				Upisi(f, 3, 0, "75");
				// the user tabs onto the new-row line and types nothing there: it is neither printed nor saved
				myGridView g = Dlg.C<myGridView>(f, "Grid");
				g.CurrentCell = g[0, g.NewRowIndex];
				Dlg.When<PrintPreviewDialog>(d => d.Close());
				Dlg.Press(Dlg.C<PrintBtn>(f, "bIspis"));
				Assert.Equal(1, Dlg.C<DataView>(f, "Gk").Count);
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM GK WHERE DATUM = @p0", User.Datum)));
			Assert.Equal(75.0, Iznos("DATUM = @p0 AND SIFRA = 'TM' AND SIFRAD = '9201' AND SIFRAP = '9202'", User.Datum));
		}

		[Fact]
		public void PrijebojClosesBothInvoicesWithTheSmallerOpenAmount()
		{
			Sql("DELETE FROM GK WHERE SIFRA = 'PR' AND SIFRAP = '324102905'");
			Sql("DELETE FROM IFA WHERE KUPAC = '905'");
			Sql("DELETE FROM URA WHERE DOBID = '905'");
			Sql("INSERT INTO IFA (BROJ, KUPAC, DATUM, IZNOS, ZATVOREN) VALUES ('7', '905', @p0, 80, 0)", new DateTime(2031, 1, 5));
			Sql("INSERT INTO URA (BROJ, DOBID, DATUM, IZNOS, ZATVOREN) VALUES ('9', '905', @p0, 50, 0)", new DateTime(2031, 1, 6));
			using (GkPrijeboj f = new GkPrijeboj())
			{
				f.Show();
				DataView ifa = Dlg.C<DataView>(f, "Ifa");
				DataView ura = Dlg.C<DataView>(f, "Ura");
				Dlg.Set(f, "rIfa", ifa.Cast<DataRowView>().First(r => r["KUPAC"].ToString() == "905"));
				Dlg.Set(f, "rUra", ura.Cast<DataRowView>().First(r => r["DOBID"].ToString() == "905"));
				Dlg.Call(f, "Predlozi");
				Assert.Equal(50.0, Dlg.C<NumEdit>(f, "Iznos").Value);
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			Assert.Equal(50.0, Convert.ToDouble(Sql("SELECT PLACENO FROM IFA WHERE KUPAC = '905'")));
			Assert.Equal(0, Convert.ToInt32(Sql("SELECT ZATVOREN FROM IFA WHERE KUPAC = '905'")));
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT ZATVOREN FROM URA WHERE DOBID = '905'")));
			Assert.Equal(50.0, Iznos("SIFRA = 'PR' AND SIFRAD = '121102905' AND SIFRAP = '324102905'"));
		}

		[Fact]
		public void BilancaSumsEachAccountOfThePeriodByClass()
		{
			Godina(2035);
			Knjizi(new DateTime(2035, 2, 1), "1001", "6001", 200);
			Knjizi(new DateTime(2035, 3, 1), "4001", "1001", 50);
			User.Godina = 2035;
			using (GkBil f = new GkBil())
			{
				f.Show();
				f.Ucitaj();
				DataRowView r = f.Bilanca.Cast<DataRowView>().First(x => x["KONTO"].ToString() == "1001");
				Assert.Equal("1", r["KLASA"]);
				Assert.Equal(200.0, Convert.ToDouble(r["DUGUJE"]));
				Assert.Equal(50.0, Convert.ToDouble(r["POTRAZUJE"]));
				Assert.Equal(150.0, Convert.ToDouble(r["SALDO"]));
				Assert.Equal(-200.0, Convert.ToDouble(f.Bilanca.Cast<DataRowView>().First(x => x["KONTO"].ToString() == "6001")["SALDO"]));
			}
		}

		[Fact]
		public void KontoCardShowsDebitCreditAndBalanceOfTheAccount()
		{
			Godina(2036);
			Konto("1002");
			Knjizi(new DateTime(2036, 2, 1), "1002", "6002", 300);
			Knjizi(new DateTime(2036, 3, 1), "4002", "1002", 120);
			User.Godina = 2036;
			using (GkKonto f = new GkKonto())
			{
				f.Show();
				f.PoDat.Value = new DateTime(2036, 1, 1);
				f.ZaDat.Value = new DateTime(2036, 12, 31);
				Dlg.C<TextBox>(f, "KontoId").Text = "1002";
				Dlg.Call(f, "KontoId_Leave", f, EventArgs.Empty);
				f.Glava_Leave(f, EventArgs.Empty);
				Assert.Equal(2, f.Gk.Count);
				Assert.Equal(300.0, f.Duguje.Value);
				Assert.Equal(120.0, f.Potrazuje.Value);
				Assert.Equal(180.0, f.Saldo.Value);
			}
		}

		[Fact]
		public void PrenosCarriesLastYearsBalancesIntoOpeningEntries()
		{
			Godina(2037);
			Godina(2038);
			// only accounts at or above "6_<year>" in text order are carried
			Knjizi(new DateTime(2037, 4, 1), "7003", "9003", 150);
			Knjizi(new DateTime(2037, 5, 1), "9003", "7003", 100);
			Knjizi(new DateTime(2037, 5, 1), "1003", "5003", 100);
			User.Godina = 2038;
			using (GkPrenos f = new GkPrenos())
			{
				f.Show();
				Dlg.Call(f, "pTop_Leave", f, EventArgs.Empty);
				string[] konta = f.Bilanca.Cast<DataRowView>().Select(r => r["SIFRA"].ToString().Trim()).ToArray();
				Assert.Contains("7003", konta);
				Assert.Contains("9003", konta);
				Assert.DoesNotContain("1003", konta);
				Dlg.Call(f, "bSpremi_Click", f, EventArgs.Empty);
			}
			DateTime otv = new DateTime(2038, 1, 1);
			Assert.Equal(50.0, Iznos("DATUM = @p0 AND SIFRA = 'PT' AND SIFRAD = '7003'", otv));
			Assert.Equal(50.0, Iznos("DATUM = @p0 AND SIFRA = 'PT' AND SIFRAP = '9003'", otv));
		}

		[Fact]
		public void PreviewLeavesSaveOffForAUserWithoutRights()
		{
			Godina(2043);
			Godina(2044);
			Knjizi(new DateTime(2043, 4, 1), "7043", "9043", 150);
			User.Godina = 2044;
			User.Valid = false;
			using (GkPrenos f = new GkPrenos())
			{
				f.Show();
				Dlg.Call(f, "pTop_Leave", f, EventArgs.Empty);
				Dlg.When<PrintPreviewDialog>(d => d.Close());
				Dlg.Press(Dlg.C<PrintBtn>(f, "bIspis"));
				Assert.False(Dlg.C<SaveBtn>(f, "bSpremi").Enabled);
			}
			// Print pressed before the closing order is loaded does nothing
			using (GkZatKlasa f = new GkZatKlasa())
			{
				f.Show();
				Dlg.Press(Dlg.C<PrintBtn>(f, "CmdPrint"));
				Assert.False(Dlg.C<SaveBtn>(f, "CmdSave").Enabled);
			}
		}

		[Fact]
		public void KarticeBuildOneCardPerAccountWithRunningTotals()
		{
			Godina(2039);
			Godina(2040);
			Konto("1004", "6004", "1040", "6040");
			Knjizi(new DateTime(2040, 3, 1), "1040", "6040", 7);
			Knjizi(new DateTime(2039, 1, 10), "1004", "6004", 10);
			Knjizi(new DateTime(2039, 1, 20), "1004", "6004", 20);
			Knjizi(new DateTime(2039, 2, 1), "6004", "1004", 5);
			using (GkKartice f = new GkKartice())
			{
				f.Show();
				f.lGodina.Text = "2039";
				Poruke(() =>
				{
					Dlg.Call(f, "YearControl_Validate", f, EventArgs.Empty);
					f.Pocetak.Text = "1004";
					f.Kraj.Text = "1004";
					Dlg.Call(f, "Panel1_Validate", f, EventArgs.Empty);
				});
				Assert.Equal(3, f.Kartice.Count);
				DataRowView last = f.Kartice[2];
				Assert.Equal(30.0, Convert.ToDouble(last["SvotaUkupno"]));
				Assert.Equal(5.0, Convert.ToDouble(last["SvotaUkupnoProslo"]));
				// another year after a range: the range boxes take that year's first and last account
				f.lGodina.Text = "2040";
				Poruke(() => Dlg.Call(f, "YearControl_Validate", f, EventArgs.Empty));
				Assert.Equal("1040", f.Pocetak.Text);
				Assert.Equal("6040", f.Kraj.Text);
			}
		}

		[Fact]
		public void DnevnikListsAndNumbersThePostingsOfThePeriod()
		{
			Godina(2030);
			// the journal runs from Pocetak up to Kraj
			Knjizi(new DateTime(2030, 1, 1), "1005", "6005", 5);
			Knjizi(new DateTime(2030, 1, 2), "1005", "6005", 10);
			Knjizi(new DateTime(2030, 12, 31), "1005", "6005", 20);
			using (GkDnevnik f = new GkDnevnik())
			{
				f.Show();
				f.Pocetak.Value = new DateTime(2030, 1, 1);
				f.Kraj.Value = new DateTime(2030, 12, 31);
				Poruke(() => Dlg.Call(f, "glava_Validated", f, EventArgs.Empty));
				Poruke(() => Dlg.Call(f, "glava_Validated", f, EventArgs.Empty));
				Assert.Equal(3, f.Gk.Count);
				Assert.Equal(new DateTime(2030, 1, 1), Convert.ToDateTime(f.Gk[0]["Datum"]));
				Assert.Equal("3", f.Gk[2]["Redni"].ToString());
			}
		}

		static System.Collections.Generic.IEnumerable<ToolStripMenuItem> Stavke(ToolStripMenuItem m)
		{
			foreach (ToolStripMenuItem i in m.DropDownItems.OfType<ToolStripMenuItem>())
			{
				yield return i;
				foreach (ToolStripMenuItem j in Stavke(i)) yield return j;
			}
		}

		static Control Izlaz(Control c)
		{
			foreach (Control x in c.Controls)
			{
				if (x is ExitBtn) return x;
				Control y = Izlaz(x);
				if (y != null) return y;
			}
			return null;
		}

		/// <summary>
		/// Each item of Finansije opens its form as the menu does, and the form's Izlaz closes it
		/// with no exception.
		/// </summary>
		[Fact]
		public void EveryFinansijeItemOpensItsFormAndIzlazClosesIt()
		{
			System.Collections.Generic.List<string> greske = new System.Collections.Generic.List<string>();
			System.Threading.ThreadExceptionEventHandler h = (s, e) => greske.Add(e.Exception.ToString());
			Application.ThreadException += h;
			using (MMenu m = new MMenu())
			{
				m.Show();
				Application.DoEvents();
				ToolStripMenuItem gk = m.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First();
				System.Collections.Generic.List<string> otvoreno = new System.Collections.Generic.List<string>();
				Timer t = new Timer();
				t.Interval = 100;
				t.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != m && x.Visible).ToList())
					{
						Control b = Izlaz(f);
						if (b == null) { f.Close(); continue; }
						otvoreno.Add(f.GetType().Name);
						((Button)b).PerformClick();
					}
				};
				t.Start();
				try
				{
					// Prekontiranje (Aktivnost/ Sustav) runs MySQL statements on open: not a ledger form here.
					foreach (ToolStripMenuItem i in Stavke(gk).Where(x => x.Text != "Prekontiranje").ToList())
						i.PerformClick();
				}
				finally { t.Stop(); t.Dispose(); }
				foreach (string f in new[] { "GkZiro", "GkBanka", "GkBlagajna", "GkBlagIzvest", "GkTem", "GkPrijeboj", "GkKonto", "GkBil", "KontoId", "KontoList", "GkPrenos", "GkZatKlasa", "GkKartice", "GkDnevnik" })
					Assert.Contains(f, otvoreno);
				m.Close();
			}
			Application.ThreadException -= h;
			Assert.Empty(greske);
		}

		[Fact]
		public void KamataIsSimpleInterestOverTheDays()
		{
			using (Kamata f = new Kamata())
			{
				f.Show();
				Dlg.C<NumEdit>(f, "materijalnaOsnova").Value = 1000;
				Dlg.C<DateEdit>(f, "datumOd").Value = new DateTime(2023, 1, 1);
				Dlg.C<DateEdit>(f, "datumDo").Value = new DateTime(2023, 3, 15);
				Dlg.C<NumEdit>(f, "stopaKamata").Value = 8;
				Dlg.Call(f, "panel1_Leave", f, EventArgs.Empty);
				Assert.Equal(16.0, Dlg.C<NumEdit>(f, "iznos").Value);
				Assert.Equal(1016.0, Dlg.C<NumEdit>(f, "konacanIznos").Value);
			}
		}
	}
}
