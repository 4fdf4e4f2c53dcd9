using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Altetro.Tests
{
	public class UraIfaTests : IDisposable
	{
		Timer poruke;

		/// <summary>
		/// Kpl[2] prefixes the supplier account (121102 + code) and Kpl[1] the customer account
		/// (324102 + code). Both Kpl[33] and Kpl[35] are 2499292, and 13 % tax goes from Kpl[32].
		/// </summary>
		public UraIfaTests()
		{
			Dlg.Baza();
			User.Kpl[1] = "324102";
			User.Kpl[2] = "121102";
			User.Kpl[9] = "1401";
			User.Kpl[32] = "153502";
			User.Kpl[33] = "2499292";
			User.Kpl[35] = "2499292";
			User.IspisVirmana = 0;
			User.PdvObracun = 1;
			// Message boxes (Javi.Poruka) are answered as the user closes them.
			poruke = new Timer();
			poruke.Interval = 100;
			poruke.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
					if (f.GetType().Name.Contains("MessageBox")) f.Close();
			};
			poruke.Start();
		}

		public void Dispose()
		{
			// xUnit disposes the instance after every test, so each test's timer is stopped and
			// freed.
			poruke.Stop();
			poruke.Dispose();
			Dlg.Kraj();
		}

		static DataTable Upit(string sql, params object[] p)
		{
			FbCommand cmd = new FbCommand(sql, Data.Connection);
			for (int i = 0; i < p.Length; i++) cmd.Parameters.AddWithValue("@p" + i, p[i]);
			DataTable t = new DataTable();
			new FbDataAdapter(cmd).Fill(t);
			return t;
		}

		static string NoviDobavljac()
		{
			// Every test makes its own supplier with a fresh code, so rows left by other tests
			// never match.
			string k = Dlg.Kod("D");
			TDobav t = new TDobav();
			DataRow r = t.Table.NewRow();
			r["DOBID"] = k; r["NAZPARTNERA"] = "Dobavljač " + k; r["TKOEVI"] = "2";
			r["IZESD"] = "HR1723600001101234565"; r["PBODANA"] = "00 " + k; r["PARTNER"] = "98765432106";
			t.Table.Rows.Add(r);
			t.Da.Update(t.Table);
			return k;
		}

		/// <summary>
		/// Enters one incoming invoice in UraUpis as the user does; returns its number.
		/// </summary>
		static string UpisiUru(string dob, double osnova, int stopa, int vrsta, bool ppo, double bezOdbit, bool placen = false)
		{
			string broj = "";
			Dlg.When<UraUpis>(f =>
			{
				TextBox d = Dlg.C<TextBox>(f, "DobId");
				d.Text = dob;
				// Leaving the field runs its lookup, as tabbing out of it would.
				Dlg.Leave(d);
				Dlg.C<TextBox>(f, "ExBroj").Text = "R-" + dob;
				Dlg.C<TextBox>(f, "Opis").Text = "Materijal";
				Dlg.C<ComboBox>(f, "cBox").SelectedIndex = stopa;
				NumEdit o = Dlg.C<NumEdit>(f, stopa == 1 ? "OSNOVA5" : stopa == 2 ? "OSNOVA13" : "OSNOVA");
				o.Value = osnova;
				Dlg.Leave(o);
				NumEdit b = Dlg.C<NumEdit>(f, "BezOdbit");
				b.Value = bezOdbit;
				Dlg.Leave(b);
				Dlg.C<CheckBox>(f, "Ppo").Checked = ppo;
				Dlg.C<CheckBox>(f, "Zatvorit").Checked = placen;
				Dlg.C<ComboBox>(f, "Vrsta").SelectedIndex = vrsta;
				Dlg.C<TextBox>(f, "Konto1").Text = "4000";
				Dlg.C<TextBox>(f, "Konto2").Text = "4100";
				// The number is read before Upisat, which saves the invoice under it.
				broj = Dlg.C<BrojEdit>(f, "Broj").Text;
				Dlg.Press(Dlg.C<Control>(f, "Upisat"));
				f.Close();
			});
			UraUpis.Run();
			return broj;
		}

		static DataTable Gk(string broj)
		{
			return Upit("SELECT SIFRAD AS KONTO1, SIFRAP AS PROTUSTR, IZNOS, OPIS FROM GK WHERE DOK='URA' AND BROJ=@p0 ORDER BY GKID", broj);
		}

		[Fact]
		public void UraUpisSavesTheInvoicePostsItAndMakesAPaymentOrder()
		{
			string dob = NoviDobavljac();
			string broj = UpisiUru(dob, 1000, 3, 0, false, 0);
			DataTable u = Upit("SELECT * FROM URA WHERE DOBID=@p0", dob);
			Assert.Equal(1, u.Rows.Count);
			Assert.Equal(broj, u.Rows[0]["BROJ"].ToString());
			// 25 % on 1000 gives tax 250 and a total of 1250, and the due date defaults to today.
			Assert.Equal(1250.0, Convert.ToDouble(u.Rows[0]["IZNOS"]));
			Assert.Equal(250.0, Convert.ToDouble(u.Rows[0]["PDPOREZ"]));
			Assert.Equal(DateTime.Today, Convert.ToDateTime(u.Rows[0]["VALUTA"]));

			DataTable g = Gk(broj);
			Assert.Equal(2, g.Rows.Count);
			Assert.Equal("4000", g.Rows[0]["KONTO1"]);
			// The supplier's account is Kpl[2] followed by the supplier code.
			Assert.Equal("121102" + dob, g.Rows[0]["PROTUSTR"]);
			Assert.Equal(1250.0, Convert.ToDouble(g.Rows[0]["IZNOS"]));
			// The tax line moves 250 from 2499292 against the cost account 4000.
			Assert.Equal("2499292", g.Rows[1]["KONTO1"]);
			Assert.Equal("4000", g.Rows[1]["PROTUSTR"]);
			Assert.Equal(250.0, Convert.ToDouble(g.Rows[1]["IZNOS"]));

			// The payment order is found by UKORIST, which carries the external number, and the
			// IBAN comes from the supplier.
			DataTable v = Upit("SELECT * FROM " + new TVir().Table.TableName + " WHERE UKORIST=@p0", "R-" + dob);
			Assert.Equal(1, v.Rows.Count);
			Assert.Equal(1250.0, Convert.ToDouble(v.Rows[0]["IZNOS"]));
			Assert.Equal("HR1723600001101234565", v.Rows[0]["IZESD"]);
			using (HubPeriodic h = new HubPeriodic())
				Assert.Contains(h.Vir.Cast<DataRowView>(), r => r["UKORIST"].ToString() == "R-" + dob);
		}

		[Fact]
		public void UraUpisPostingRulesByKind()
		{
			// 13 %: the tax goes between Kpl[32] and Kpl[33].
			DataTable g = Gk(UpisiUru(NoviDobavljac(), 1000, 2, 0, false, 0));
			Assert.Equal(2, g.Rows.Count);
			Assert.Equal("153502", g.Rows[1]["KONTO1"]);
			Assert.Equal("2499292", g.Rows[1]["PROTUSTR"]);
			Assert.Equal(130.0, Convert.ToDouble(g.Rows[1]["IZNOS"]));

			// Kind 1 (paid): the full amount moves from the supplier to 11900.
			string dob = NoviDobavljac();
			// 100 at 25 % is 125 paid, so a third line clears the supplier against 11900.
			g = Gk(UpisiUru(dob, 100, 3, 1, false, 0));
			Assert.Equal(3, g.Rows.Count);
			Assert.Equal("121102" + dob, g.Rows[2]["KONTO1"]);
			Assert.Equal("11900", g.Rows[2]["PROTUSTR"]);
			Assert.Equal(125.0, Convert.ToDouble(g.Rows[2]["IZNOS"]));

			// Kind 2 (split): Postotak 50 of the amount from Konto1 to Konto2.
			g = Gk(UpisiUru(NoviDobavljac(), 1000, 3, 2, false, 0));
			Assert.Equal(3, g.Rows.Count);
			Assert.Equal("4100", g.Rows[2]["KONTO1"]);
			Assert.Equal("4000", g.Rows[2]["PROTUSTR"]);
			// 1000 at 25 % is 1250, and half of it is 625.
			Assert.Equal(625.0, Convert.ToDouble(g.Rows[2]["IZNOS"]));

			// Kind 4: the tax without deduction from Konto1 to Konto2.
			g = Gk(UpisiUru(NoviDobavljac(), 1000, 3, 4, false, 50));
			Assert.Equal(3, g.Rows.Count);
			// Of the 250 tax, 50 has no deduction: 200 stays on the tax line and 50 moves from
			// Konto1 to Konto2.
			Assert.Equal(200.0, Convert.ToDouble(g.Rows[1]["IZNOS"]));
			Assert.Equal(50.0, Convert.ToDouble(g.Rows[2]["IZNOS"]));

			// Reverse charge (PPO): the tax is stored in PPO and no tax line is posted.
			dob = NoviDobavljac();
			g = Gk(UpisiUru(dob, 1000, 3, 0, true, 0));
			Assert.Equal(1, g.Rows.Count);
			// 1000 at 25 % puts 250 into PPO, and only the cost line is posted.
			Assert.Equal(250.0, Convert.ToDouble(Upit("SELECT PPO FROM URA WHERE DOBID=@p0", dob).Rows[0][0]));
		}

		[Fact]
		public void DobavljacFromTheMenuSavesTheSupplierAndDobListPrintsIt()
		{
			string k = Dlg.Kod("S");
			Dlg.When<Dobavljac>(f =>
			{
				TextBox s = Dlg.C<TextBox>(f, "tbxSifra");
				s.Text = k;
				Dlg.Leave(s);
				Dlg.C<TextBox>(f, "tbxNaziv").Text = "Opskrba d.o.o.";
				Dlg.C<TextBox>(f, "tbxIban").Text = "HR1723600001101234565";
				Dlg.C<ComboBox>(f, "cbxVrsta").SelectedIndex = 1;
				Dlg.Press(Dlg.C<Control>(f, "CmdOk"));
			});
			Assert.Equal(DialogResult.OK, Dobavljac.Run());
			DataTable d = Upit("SELECT * FROM DOBAV WHERE DOBID=@p0", k);
			Assert.Equal("Opskrba d.o.o.", d.Rows[0]["NAZPARTNERA"]);
			// Vrsta index 1 is stored as TKOEVI "2".
			Assert.Equal("2", d.Rows[0]["TKOEVI"]);

			using (DobList f = new DobList())
			{
				f.Show();
				Assert.Contains(f.Dobav.Cast<DataRowView>(), r => r["DOBID"].ToString() == k);
				string pdf = new DobListRep(f).CreatePdfFile();
				Assert.True(File.Exists(pdf), pdf);
				f.Close();
			}
		}

		[Fact]
		public void DobTraziAddsAnUnknownSupplierThroughDobavljac()
		{
			string n = Dlg.Kod("Y");
			TDobav t = new TDobav();
			t.Da.Fill(t.Table);
			Dlg.When<DobTrazi>(f =>
			{
				Dlg.When<Dobavljac>(g =>
				{
					// tbxSifra is only left, never typed, so the new supplier's code must come
					// over from the search text n.
					Dlg.Leave(Dlg.C<TextBox>(g, "tbxSifra"));
					Dlg.C<TextBox>(g, "tbxNaziv").Text = "Novi dobavljač";
					Dlg.Press(Dlg.C<Control>(g, "CmdOk"));
				});
				Dlg.C<TextBox>(f, "Trazi").Text = n;
				Dlg.Call(f, "Izaberi");
			});
			Assert.Equal(n, DobTrazi.Run(t));
			Assert.Equal(1, Upit("SELECT * FROM DOBAV WHERE DOBID=@p0", n).Rows.Count);
		}

		[Fact]
		public void UraOtvClosesAPaidInvoiceAndUraRevOtvListsIt()
		{
			string dob = NoviDobavljac();
			string broj = UpisiUru(dob, 100, 3, 0, false, 0);
			using (UraOtv f = new UraOtv())
			{
				f.Show();
				Application.DoEvents();
				// PREDUZETNIK holds the supplier code and OPIS the supplier's name.
				int i = f.Racuni.Cast<DataRowView>().ToList().FindIndex(r => r["PREDUZETNIK"].ToString() == dob);
				Assert.Equal("Dobavljač " + dob, f.Racuni[i]["OPIS"]);
				// the rows are tall enough for the grid's 12 pt font, or Mono paints the cells empty
				myGridView g = Dlg.C<myGridView>(f, "Grid");
				Assert.True(g.Rows[i].Height > g.DefaultCellStyle.Font.Height + 4);
				Dlg.Set(f, "row", f.Racuni[i]);
				// 125 is the full amount of 100 at 25 %, so the invoice closes.
				Dlg.C<NumEdit>(f, "PLACENO").Value = 125;
				Dlg.C<DateEdit>(f, "DATPLA").Value = DateTime.Today;
				Dlg.Call(f, "Zatvorit_Click", f, EventArgs.Empty);
				Assert.DoesNotContain(f.Racuni.Cast<DataRowView>(), r => r["PREDUZETNIK"].ToString() == dob);
				string pdf = new RacOtvRep(f).CreatePdfFile();
				Assert.True(File.Exists(pdf), pdf);
				f.Close();
			}
			DataTable u = Upit("SELECT * FROM URA WHERE DOBID=@p0", dob);
			Assert.Equal(1, Convert.ToInt32(u.Rows[0]["ZATVOREN"]));
			Assert.Equal(125.0, Convert.ToDouble(u.Rows[0]["PLACENO"]));
			Assert.Equal(125.0, Pregled(dob, "IPLACENO"));

			using (UraRevOtv f = new UraRevOtv())
			{
				f.Show();
				Application.DoEvents();
				Assert.Contains(f.Racuni.Cast<DataRowView>(), r => r["PREDUZETNIK"].ToString() == dob && r["BRDOK"].ToString() == broj);
				f.Close();
			}
		}

		/// <summary>Value of field polje in Pregled (UraEkran) on the invoice of supplier dob.</summary>
		static double Pregled(string dob, string polje)
		{
			using (UraEkran f = new UraEkran())
			{
				f.Show();
				Application.DoEvents();
				// The bound position is moved to the supplier's invoice so the fields show that
				// row.
				f.BindingContext[f.Ura].Position = f.Ura.Cast<DataRowView>().ToList().FindIndex(r => r["DOBID"].ToString() == dob);
				return Dlg.C<NumEdit>(f, polje).Value;
			}
		}

		[Fact]
		public void UraEkranShowsTheInvoiceOfTheCurrentRowWithTheTaxOfItsRate()
		{
			string dob = NoviDobavljac();
			UpisiUru(dob, 200, 2, 0, false, 0);
			// 200 at 13 % gives tax 26 and a total of 226.
			Assert.Equal(226.0, Pregled(dob, "IZNOS"));
			Assert.Equal(26.0, Pregled(dob, "PDPOREZ"));
		}

		[Fact]
		public void AnInvoicePaidAtEntryIsClosed()
		{
			string dob = NoviDobavljac();
			UpisiUru(dob, 100, 3, 0, false, 0, true);
			using (UraOtv f = new UraOtv())
			{
				f.Show();
				Application.DoEvents();
				Assert.DoesNotContain(f.Racuni.Cast<DataRowView>(), r => r["PREDUZETNIK"].ToString() == dob);
			}
			using (UraRevOtv f = new UraRevOtv())
			{
				f.Show();
				Application.DoEvents();
				Assert.Contains(f.Racuni.Cast<DataRowView>(), r => r["PREDUZETNIK"].ToString() == dob);
			}
		}

		[Fact]
		public void UraStornoWritesTheNegativeCopyAndItsLedgerLines()
		{
			string dob = NoviDobavljac();
			string broj = UpisiUru(dob, 400, 3, 0, false, 0);
			string novi;
			using (UraStorno f = new UraStorno())
			{
				f.Show();
				DataRow r = f.tUra.Table.Select("DOBID='" + dob + "'")[0];
				novi = f.Storniraj(r).ToString();
				f.Close();
			}
			DataTable u = Upit("SELECT * FROM URA WHERE BROJ=@p0", novi);
			// The storno of 400 at 25 % is -500 with -100 tax. Both the original and its copy end
			// up closed.
			Assert.Equal(-500.0, Convert.ToDouble(u.Rows[0]["IZNOS"]));
			Assert.Equal(-100.0, Convert.ToDouble(u.Rows[0]["PDPOREZ"]));
			DataTable g = Gk(novi);
			Assert.Equal(2, g.Rows.Count);
			Assert.Equal(-500.0, Convert.ToDouble(g.Rows[0]["IZNOS"]));
			Assert.Equal("4000", g.Rows[0]["KONTO1"]);
			Assert.Equal(new[] { 1, 1 }, Upit("SELECT ZATVOREN FROM URA WHERE DOBID=@p0", dob).Rows.Cast<DataRow>().Select(x => Convert.ToInt32(x[0])));
		}

		[Fact]
		public void UraEracunReadsTheUblInvoiceIntoTheEntry()
		{
			string dob = NoviDobavljac();
			string xml = Path.Combine(TestUser.Dir, "eracun.xml");
			File.WriteAllText(xml, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Invoice xmlns=""urn:oasis:names:specification:ubl:schema:xsd:Invoice-2"" xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2"" xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2"">
 <cbc:ID>77-1-1</cbc:ID><cbc:IssueDate>2024-05-10</cbc:IssueDate><cbc:DueDate>2024-06-09</cbc:DueDate>
 <cac:AccountingSupplierParty><cac:Party><cac:PartyName><cbc:Name>Opskrba</cbc:Name></cac:PartyName>
  <cac:PartyTaxScheme><cbc:CompanyID>HR98765432106</cbc:CompanyID></cac:PartyTaxScheme></cac:Party></cac:AccountingSupplierParty>
 <cac:TaxTotal><cbc:TaxAmount currencyID=""EUR"">13.00</cbc:TaxAmount><cac:TaxSubtotal><cac:TaxCategory><cbc:Percent>13</cbc:Percent></cac:TaxCategory></cac:TaxSubtotal></cac:TaxTotal>
 <cac:LegalMonetaryTotal><cbc:TaxExclusiveAmount currencyID=""EUR"">100.00</cbc:TaxExclusiveAmount><cbc:PayableAmount currencyID=""EUR"">113.00</cbc:PayableAmount></cac:LegalMonetaryTotal>
</Invoice>");
			using (UraEracun f = new UraEracun())
			{
				f.Ucitaj(xml);
				Assert.Equal("77-1-1", Dlg.C<TextBox>(f, "ExBroj").Text);
				Assert.Equal(new DateTime(2024, 5, 10), Dlg.C<DateEdit>(f, "Datum").Value);
				Assert.Equal("09.06.2024", Dlg.C<TextBox>(f, "Valuta").Text);
				// Percent 13 selects combo index 2 and fills OSNOVA13. DueDate is shown as
				// dd.MM.yyyy.
				Assert.Equal(2, Dlg.C<ComboBox>(f, "cBox").SelectedIndex);
				Assert.Equal(100.0, Dlg.C<NumEdit>(f, "OSNOVA13").Value);
				Assert.Equal(13.0, Dlg.C<NumEdit>(f, "PdPorez").Value);
				Assert.Equal(113.0, Dlg.C<NumEdit>(f, "Iznos").Value);
				// The supplier made above has the OIB of the CompanyID without HR, and DobId must
				// come out filled.
				Assert.False(string.IsNullOrEmpty(Dlg.C<TextBox>(f, "DobId").Text));
			}
		}

		/// <summary>
		/// The due-date check below relies on GRACE 15. tipDostave 2 with ADRESADOSTAVE is the
		/// mailed case.
		/// </summary>
		static string NoviKupac(int tipDostave)
		{
			string k = Dlg.Kod("");
			TKupci t = new TKupci();
			DataRow r = t.Table.NewRow();
			r["KUPAC"] = k; r["NAZIV"] = "Kupac " + k; r["ULICA"] = "Ilica 2"; r["POSTA"] = "10000"; r["GRAD"] = "Zagreb";
			r["OIB"] = "12345678903"; r["TIPDOSTAVE"] = tipDostave; r["ADRESADOSTAVE"] = "kupac@example.com"; r["GRACE"] = 15; r["ROKPLA"] = 30;
			t.Table.Rows.Add(r);
			t.Da.Update(t.Table);
			return k;
		}

		/// <summary>
		/// Fills an invoice in IfaUpis/IfaFak as the user does: customer, two lines (25 % and
		/// 13 %), the revenue account, then the grid is left so the totals are made.
		/// </summary>
		static void Racun(IfaUpis f, string kup)
		{
			TextBox k = f.Kup;
			k.Text = kup;
			Dlg.Leave(k);
			// The date is 10 March of this year, so the invoice falls in this year's book and due
			// dates.
			f.DATUM.Value = new DateTime(DateTime.Today.Year, 3, 10);
			Dlg.Leave(f.DATUM);
			Dlg.Leave(f.VALUTA);
			Dlg.Call(f, "PnRacun_Validated", f, EventArgs.Empty);
			DataTable l = f.Racline.Table;
			// Line one is 2 × 50 = 100 at PDV (25 %), and line two is 200 at PDV13.
			DataRow r = l.NewRow(); r["RbStavke"] = 1; r["Naziv"] = "Usluga"; r["Kolicina"] = 2; r["Cijena"] = 50; r["Popust"] = 0; r["Porez"] = "PDV"; r["Iznos"] = 100; l.Rows.Add(r);
			r = l.NewRow(); r["RbStavke"] = 2; r["Naziv"] = "Knjiga"; r["Kolicina"] = 1; r["Cijena"] = 200; r["Popust"] = 0; r["Porez"] = "PDV13"; r["Iznos"] = 200; l.Rows.Add(r);
			// Leaving the grid makes the totals: 100 + 25 + 200 + 26 = 351, with tax 51.
			Dlg.Call(f, "Grid_Leave", f, EventArgs.Empty);
			TextBox bk = Dlg.C<TextBox>(f, "BrojKonta");
			bk.Text = "7500";
		}

		[Fact]
		public void IfaUpisTotalsTaxByRateAndPostsTheInvoice()
		{
			TKonto tk = new TKonto();
			DataRow kr = tk.Table.NewRow(); kr["KONTO"] = "7500"; kr["OPIS"] = "Prihodi"; tk.Table.Rows.Add(kr); tk.Da.Update(tk.Table);
			User.Kpl[34] = "2400";
			string kup = NoviKupac(0);
			string broj = "";
			Dlg.When<IfaUpis>(f =>
			{
				// The offered number is the next one for invoices of TipRacuna 0.
				Assert.Equal(Data.Rb("Ifa", "TipRacuna=0").ToString(), f.Broj.Text);
				// an empty or non-numeric code opens the search; cancelled, no customer is taken
				foreach (string s in new[] { "", "x" })
				{
					f.Kup.Text = s;
					Dlg.When<KupTrazi>(d => d.Close());
					Dlg.Leave(f.Kup);
					Assert.Equal("", f.Naziv.Text);
				}
				Racun(f, kup);
				Assert.Equal(351.0, f.IZNOS.Value);
				Assert.Equal(51.0, f.SavPorez);
				// The due date is 10 March plus GRACE 15.
				Assert.Equal(DateTime.Today.Year + "-03-25", f.VALUTA.Value.ToString("yyyy-MM-dd"));
				// a line with a tax code that has no rate leaves the invoice without a total
				f.Racline[1]["Porez"] = "PDV99";
				Dlg.Call(f, "Grid_Leave", f, EventArgs.Empty);
				Assert.Equal(0.0, f.IZNOS.Value);
				f.Racline[1]["Porez"] = "PDV13";
				Dlg.Call(f, "Grid_Leave", f, EventArgs.Empty);
				Assert.Equal(351.0, f.IZNOS.Value);
				broj = f.Broj.Text;
				Dlg.Press(f.Knjizit);
				// Posting moves the offered number on by one.
				Assert.Equal((int.Parse(broj) + 1).ToString(), f.Broj.Text);
				f.DialogResult = DialogResult.Cancel;
			});
			IfaUpis.Run();
			DataTable u = Upit("SELECT * FROM IFA WHERE KUPAC=@p0", kup);
			Assert.Equal(1, u.Rows.Count);
			Assert.Equal(broj, u.Rows[0]["BROJ"].ToString());
			Assert.Equal(351.0, Convert.ToDouble(u.Rows[0]["IZNOS"]));
			Assert.Equal(25.0, Convert.ToDouble(u.Rows[0]["PDV"]));
			Assert.Equal(26.0, Convert.ToDouble(u.Rows[0]["PDV13"]));
			DataTable g = Upit("SELECT SIFRAD AS GKKONTO, SIFRAP AS PRIJENOSKONTO, IZNOS FROM GK WHERE TIPDOK='IFA' AND BROJ=@p0 AND GKPART=@p1 ORDER BY GKID", broj, kup);
			Assert.Equal(2, g.Rows.Count);
			// The customer account, Kpl[1] + code, takes 351 against revenue 7500. The tax of 51
			// goes from 7500 to Kpl[34].
			Assert.Equal("324102" + kup, g.Rows[0]["GKKONTO"]);
			Assert.Equal("7500", g.Rows[0]["PRIJENOSKONTO"]);
			Assert.Equal(351.0, Convert.ToDouble(g.Rows[0]["IZNOS"]));
			Assert.Equal("7500", g.Rows[1]["GKKONTO"]);
			Assert.Equal("2400", g.Rows[1]["PRIJENOSKONTO"]);
			Assert.Equal(51.0, Convert.ToDouble(g.Rows[1]["IZNOS"]));
		}

		[Fact]
		public void IfaUpisOffersANewRowForTheLines()
		{
			int nova = -1;
			Dlg.When<IfaUpis>(f => { nova = Dlg.C<myGridView>(f, "Grid").NewRowIndex; f.DialogResult = DialogResult.Cancel; });
			IfaUpis.Run();
			// With no lines, the grid's new row is at index 0.
			Assert.Equal(0, nova);
		}

		[Fact]
		public void IfaUpisFindsTheAccountItHasJustAdded()
		{
			string k = Dlg.Kod("7");
			bool prihvacen = false;
			Dlg.When<IfaUpis>(f =>
			{
				TextBox konto = Dlg.C<TextBox>(f, "BrojKonta");
				konto.Text = k;
				Dlg.When<KontoId>(g => { Dlg.Leave(Dlg.C<TextBox>(g, "tbxSifra")); Dlg.C<TextBox>(g, "tbxOpis").Text = "Novi prihod"; Dlg.Press(Dlg.C<Control>(g, "CmdOk")); });
				Dlg.Call(f, "BrojKonta_Validating", konto, new System.ComponentModel.CancelEventArgs());
				// the next Validating accepts the code when the sorted view finds it
				prihvacen = Dlg.C<DataView>(f, "Konto").Find(k) >= 0;
				f.DialogResult = DialogResult.Cancel;
			});
			IfaUpis.Run();
			Assert.True(prihvacen);
		}

		[Fact]
		public void IfaUpisKeepsANewLineWhileItsRateIsPicked()
		{
			string kup = NoviKupac(0);
			int redova = -1;
			Dlg.When<IfaUpis>(f =>
			{
				f.Kup.Text = kup;
				Dlg.Leave(f.Kup);
				myGridView g = Dlg.C<myGridView>(f, "Grid");
				g.Focus();
				// Column 4 is the rate cell. Moving to the combo from the new row must keep the
				// row just started, so one row remains.
				g.CurrentCell = g[4, g.NewRowIndex];
				Dlg.C<ComboBox>(f, "porezCombo").Focus();
				redova = f.Racline.Count;
				f.DialogResult = DialogResult.Cancel;
			});
			IfaUpis.Run();
			Assert.Equal(1, redova);
		}

		[Fact]
		public void IfaUpisTakesTheRatePickedAfterTheGridWasLeft()
		{
			string kup = NoviKupac(0);
			string porez = null;
			Dlg.When<IfaUpis>(f =>
			{
				Racun(f, kup);
				myGridView g = Dlg.C<myGridView>(f, "Grid");
				g.CurrentCell = g[4, 0];
				Dlg.C<ComboBox>(f, "porezCombo").SelectedIndex = 3;
				porez = f.Racline[0]["Porez"].ToString();
				f.DialogResult = DialogResult.Cancel;
			});
			IfaUpis.Run();
			// Index 3 of porezCombo is PDV5. Once the grid was left, the pick must still reach the
			// current line.
			Assert.Equal("PDV5", porez);
		}

		[Fact]
		public void IfaFakPrintsPostsAndDeliversTheInvoiceByMail()
		{
			TKonto tk = new TKonto();
			DataRow kr = tk.Table.NewRow(); kr["KONTO"] = "7500"; kr["OPIS"] = "Prihodi"; tk.Table.Rows.Add(kr); tk.Da.Update(tk.Table);
			User.Kpl[34] = "2400";
			User.MailServer = "";
			string posta = Udf.GetArhivaDir("Posta");
			// The folder is emptied first so that exactly one .eml can be found afterwards.
			foreach (string e in Directory.GetFiles(posta)) File.Delete(e);
			string kup = NoviKupac(2);
			string broj = "", pdf = "";
			Dlg.When<IfaFak>(f =>
			{
				Racun(f, kup);
				broj = f.Broj.Text;
				PrintBtn p = Dlg.C<PrintBtn>(f, "Stampat");
				// Mod 1 opens a preview, which the callback closes.
				p.Mod = 1;
				Dlg.When<PrintPreviewDialog>(d => d.Close());
				Dlg.Press(p);
				Assert.True(f.Knjizit.Enabled);
				Assert.True(File.Exists(f.xRac.PdfPath), f.xRac.PdfPath);
				pdf = f.xRac.PdfPath;
				// Every report column, cut at '@', must be a column of the line table.
				Assert.All(new IfaFakRep(f).Columns, c => Assert.True(f.Racline.Table.Columns.Contains(c.Split('@')[0]), c));
				Dlg.Press(f.Knjizit);
				// Closing (Odustat) starts no customer or account lookup.
				Dlg.Press(Dlg.C<Control>(f, "Odustat"));
			});
			Assert.Equal(DialogResult.Cancel, IfaFak.Run());
			DataTable u = Upit("SELECT * FROM IFA WHERE KUP=@p0", kup);
			Assert.Equal(1, u.Rows.Count);
			Assert.Equal(broj, u.Rows[0]["FAK"].ToString());
			Assert.Equal(351.0, Convert.ToDouble(u.Rows[0]["IZNOS"]));
			// IfaFak posts under TIPDOK 'U' and keeps its number in FAK, where IfaUpis uses 'IFA'
			// and BROJ.
			Assert.Equal(2, Upit("SELECT * FROM GK WHERE TIPDOK='U' AND BROJ=@p0 AND GKPART=@p1", broj, kup).Rows.Count);
			string[] mail = Directory.GetFiles(posta, "*.eml");
			Assert.Single(mail);
			string eml = File.ReadAllText(mail[0]);
			Assert.Contains("kupac@example.com", eml);
			Assert.Contains("application/pdf", eml);
			// the mailed PDF is let go, so the invoice can be printed again
			new FileStream(pdf, FileMode.Create).Dispose();
		}

		/// <summary>
		/// The invoice report, noting the height its rows take, the header's texts, its pages and
		/// how far below the bottom margin the summary of the last page reaches.
		/// </summary>
		class FakRep : IfaFakRep
		{
			public int Redovi, Preko;
			public FakRep(IfaUpis f) : base(f) { }
			public string Zaglavlje { get { return string.Join("\n", PageHeader.Labels.Select(l => l.Text)); } }
			public int Red { get { return DetailBand.Labels[0].Height; } }
			public int Stranica { get { return pageNo; } }
			protected override void DrawRasterLine(System.Drawing.Printing.PrintPageEventArgs ev)
			{
				// The height the rows take is the band position minus the top line and the column
				// header.
				Redovi = bandY - lineY - ColumnHeader.Height;
				// A positive value means the summary would run past the bottom margin.
				Preko = bandY + SumaryBand.Height - ev.MarginBounds.Bottom;
			}
		}

		[Fact]
		public void IfaFakPrintsEachLineOnItsRowWithTheInvoiceDateAndModel()
		{
			string kup = NoviKupac(0);
			Dlg.When<IfaFak>(f =>
			{
				f.cBox.SelectedIndex = 1;
				Racun(f, kup);
				DataRow r = f.Racline.Table.NewRow(); r["RbStavke"] = 3; r["Naziv"] = "Prijevoz"; r["Iznos"] = 10; f.Racline.Table.Rows.Add(r);
				PrintBtn p = Dlg.C<PrintBtn>(f, "Stampat");
				p.Mod = 1;
				Dlg.When<PrintPreviewDialog>(d => d.Close());
				Dlg.Press(p);
				FakRep rep = new FakRep(f);
				rep.CreatePdfFile();
				Assert.True(rep.Red > 0);
				// Three lines (two from Racun plus Prijevoz) must take exactly one row height
				// each.
				Assert.Equal(3 * rep.Red, rep.Redovi);
				Assert.Contains(", " + f.DATUM.Value.ToString("dd.MM.yyyy") + "\n", rep.Zaglavlje);
				Assert.Contains("model " + Txt.model + ",", rep.Zaglavlje);
				// rows that end near the bottom leave the totals and signature to a page of their own
				for (int n = 4; rep.Stranica < 2; n++)
				{
					// Lines are added until the report reaches a second page, and every layout
					// must keep the summary inside the margin.
					r = f.Racline.Table.NewRow(); r["RbStavke"] = n; r["Naziv"] = "Prijevoz"; r["Iznos"] = 10; f.Racline.Table.Rows.Add(r);
					rep = new FakRep(f);
					rep.CreatePdfFile();
					Assert.True(rep.Preko <= 0, n + " rows: " + rep.Preko);
				}
				f.DialogResult = DialogResult.Cancel;
			});
			IfaFak.Run();
		}

		[Fact]
		public void IfaFakAutoMakesPrintsAndPostsAnInvoiceForEachTickedRow()
		{
			User.Kpl[46] = "7500";
			User.Kpl[34] = "2400";
			string k1 = NoviKupac(0), k2 = NoviKupac(0);
			// dan.xml holds the rows IfaFakAuto offers, with Kup matched by customer name.
			File.WriteAllText(Path.Combine(Data.Dir, "dan.xml"), @"<?xml version=""1.0"" standalone=""yes""?>
<NewDataSet>
 <Table1><Kup>Kupac " + k1 + @"</Kup><Postotak>0</Postotak><Popust>Najam</Popust><Zbroji>true</Zbroji><Kto>7500</Kto><SK>1</SK><Iznos>100</Iznos><OPIS>Najam prostora</OPIS></Table1>
 <Table1><Kup>Kupac " + k2 + @"</Kup><Postotak>0</Postotak><Popust>Najam</Popust><Zbroji>true</Zbroji><Kto>7500</Kto><SK>1</SK><Iznos>200</Iznos><OPIS>Najam garaže</OPIS></Table1>
</NewDataSet>");
			Dlg.When<IfaFakAuto>(f =>
			{
				DataView v = (DataView)Dlg.Get(f, "dataView");
				Assert.Equal(2, v.Count);
				myGridView g = Dlg.C<myGridView>(f, "dataGrid");
				// Only the first customer is invoiced: 100 at 25 % = 125. The second gets nothing.
				g.CurrentCell = g[3, 1];
				Application.DoEvents();
				Control b = Dlg.C<Control>(f, "procesBtn");
				b.Focus();
				Dlg.Press(b);
			});
			IfaFakAuto.Run();
			DataTable u = Upit("SELECT * FROM IFA WHERE KUPAC=@p0", k1);
			Assert.Equal(1, u.Rows.Count);
			Assert.Equal(125.0, Convert.ToDouble(u.Rows[0]["IZNOS"]));
			string broj = u.Rows[0]["BROJ"].ToString();
			// The printed invoice is archived as ifa0_ followed by its number.
			Assert.True(File.Exists(Udf.GetArhivaDir("MojiRacuni\\") + "ifa0_" + broj + ".pdf"));
			DataTable g = Upit("SELECT * FROM GK WHERE TIPDOK='U' AND BROJ=@p0 AND GKPART=@p1", broj, k1);
			Assert.Equal(2, g.Rows.Count);
			Assert.Equal(Convert.ToDateTime(u.Rows[0]["DATUM"]).Date, Convert.ToDateTime(g.Rows[0]["DATUM"]).Date);
			Assert.Equal(0, Upit("SELECT * FROM IFA WHERE KUPAC=@p0", k2).Rows.Count);
		}

		[Fact]
		public void IfaFakAutoRunTwiceNumbersOnAndPricesTheLineForAKupacFormCustomer()
		{
			User.Kpl[46] = "7500";
			User.Kpl[34] = "2400";
			string k = Dlg.Kod("N");
			Dlg.When<Kupac>(f =>
			{
				TextBox s = Dlg.C<TextBox>(f, "tbxSifra");
				s.Text = k;
				Dlg.Leave(s);
				Dlg.C<TextBox>(f, "tbxNaziv").Text = "Najmoprimac " + k;
				Dlg.C<IntEdit>(f, "Grace").Value = 20;
				Dlg.Press(Dlg.C<Control>(f, "CmdOk"));
			});
			Kupac.Run();
			File.WriteAllText(Path.Combine(Data.Dir, "dan.xml"), @"<?xml version=""1.0"" standalone=""yes""?>
<NewDataSet><Table1><Kup>Najmoprimac " + k + @"</Kup><Popust>Najam</Popust><Zbroji>true</Zbroji><Iznos>200</Iznos><OPIS>Najam</OPIS></Table1></NewDataSet>");
			DataRowView stavka = null;
			// Both runs use the same dan.xml, and each must give a new invoice number.
			for (int i = 0; i < 2; i++)
			{
				Dlg.When<IfaFakAuto>(f =>
				{
					Dlg.Press(Dlg.C<Control>(f, "procesBtn"));
					stavka = Dlg.C<IfaFak>(f, "fIfa").Racline[0];
				});
				IfaFakAuto.Run();
			}
			Assert.Equal(200.0, Convert.ToDouble(stavka["Cijena"]));
			DataTable u = Upit("SELECT BROJ, DATUM, DATPLA FROM IFA WHERE KUPAC=@p0 ORDER BY BROJ", k);
			Assert.Equal(2, u.Rows.Count);
			Assert.NotEqual(u.Rows[0]["BROJ"], u.Rows[1]["BROJ"]);
			// The due date is the invoice date plus the Grace of 20 set in Kupac.
			Assert.Equal(Convert.ToDateTime(u.Rows[0]["DATUM"]).AddDays(20), Convert.ToDateTime(u.Rows[0]["DATPLA"]));
		}

		[Fact]
		public void IfaUpisSavesARegularSupplierEntryAsPaidAndClosed()
		{
			TKonto tk = new TKonto();
			DataRow kr = tk.Table.NewRow(); kr["KONTO"] = "7500"; kr["OPIS"] = "Prihodi"; tk.Table.Rows.Add(kr); tk.Da.Update(tk.Table);
			string broj = "";
			Dlg.When<IfaUpis>(f =>
			{
				f.Kup.Text = "1";
				Dlg.Leave(f.Kup);
				f.IZNOS.Focus();
				f.IZNOS.Text = "124";
				Dlg.Leave(f.IZNOS);
				Dlg.C<TextBox>(f, "BrojKonta").Text = "7500";
				broj = f.Broj.Text;
				f.Knjizit.Focus();
				Dlg.Press(f.Knjizit);
				f.DialogResult = DialogResult.Cancel;
			});
			IfaUpis.Run();
			DataTable u = Upit("SELECT IZNOS, PLACENO, ZATVOREN FROM IFA WHERE KUPAC='1' AND BROJ=@p0", broj);
			Assert.Equal(124.0, Convert.ToDouble(u.Rows[0]["PLACENO"]));
			// Customer "1" is saved as paid in full (124) and closed.
			Assert.Equal(1, Convert.ToInt32(u.Rows[0]["ZATVOREN"]));
		}

		/// <summary>
		/// Saves one invoice through IfaUpis for customer kup; returns its number.
		/// </summary>
		static string UpisiIfu(string kup)
		{
			TKonto tk = new TKonto();
			DataRow kr = tk.Table.NewRow(); kr["KONTO"] = "7500"; kr["OPIS"] = "Prihodi"; tk.Table.Rows.Add(kr); tk.Da.Update(tk.Table);
			User.Kpl[34] = "2400";
			string broj = "";
			Dlg.When<IfaUpis>(f =>
			{
				Racun(f, kup);
				broj = f.Broj.Text;
				Dlg.Press(f.Knjizit);
				f.DialogResult = DialogResult.Cancel;
			});
			IfaUpis.Run();
			return broj;
		}

		[Fact]
		public void IfaListShowsTheBookOfInvoicesWithSumsAndIfaEkranOneInvoice()
		{
			string kup = NoviKupac(0);
			string broj = UpisiIfu(kup);
			using (IfaList f = new IfaList())
			{
				f.Show();
				Application.DoEvents();
				f.PoDat.Value = new DateTime(DateTime.Today.Year, 1, 1);
				f.ZaDat.Value = new DateTime(DateTime.Today.Year, 12, 31);
				Dlg.Call(f, "ReloadTable", f, EventArgs.Empty);
				int i = f.Ifa.Cast<DataRowView>().ToList().FindIndex(r => r["DVBROJ"].ToString() == broj && r["KPNAZIV"].ToString() == "Kupac " + kup);
				Assert.True(i >= 0);
				Assert.Equal(351.0, Convert.ToDouble(f.Ifa[i]["DVBL"]));
				Assert.Equal("1", f.Ifa[i]["_IDVRD"].ToString());
				// Tax of all rates (25 + 26), base, date and the sums under the columns.
				Assert.Equal(51.0, Convert.ToDouble(f.Ifa[i]["KIPOR"]));
				Assert.Equal(300.0, Convert.ToDouble(f.Ifa[i]["KIOSN"]));
				Assert.Equal(new DateTime(DateTime.Today.Year, 3, 10), f.Ifa[i]["DVdat"]);
				Panel trak = Dlg.C<Panel>(f, "sumaPanel");
				Assert.Equal(f.Ifa.Cast<DataRowView>().Sum(r => Convert.ToDouble(r["KIPOR"])), ((NumEdit)trak.Controls["KIPOR"]).Value, 2);
				string pdf = new IfaListRep(f).CreatePdfFile();
				Assert.True(File.Exists(pdf), pdf);
				Dlg.When<IfaEkran>(e =>
				{
					Assert.Equal(broj, e.BROJ.Text.Trim());
					Assert.Equal(351.0, e.IZNOS.Value);
					Assert.Equal("Kupac " + kup, e.Naziv.Text);
					Assert.Equal(0, e.cBox.SelectedIndex);
					// IfaEkran splits tax by rate, and the 13 % base is the 200 line.
					Assert.Equal(200.0, Convert.ToDouble(e.Porez.Cast<DataRowView>().First(r => Convert.ToDouble(r["Porez"]) == 13)["Osnovica"]), 2);
					e.DialogResult = DialogResult.Cancel;
				});
				Dlg.Call(f, "GridView_DoubleClick", f, new DataGridViewCellEventArgs(0, i));
				f.Close();
			}
			// the menu item that opens the list is named as it
			Dlg.When<IfaList>(l => l.Close());
			new IfaMenu().DropDownItems.OfType<ToolStripMenuItem>().First(m => m.Text == "Popis primljenih i izdanih računa").PerformClick();
			Assert.Contains(Dlg.Forme, l => l is IfaList);
		}

		[Fact]
		public void IfaOtvClosesAPaidInvoiceAndIfaRevOtvListsBothKinds()
		{
			string kup = NoviKupac(0);
			string broj = UpisiIfu(kup);
			string dob = NoviDobavljac();
			string ura = UpisiUru(dob, 100, 3, 0, false, 0);
			using (IfaOtv f = new IfaOtv())
			{
				f.Show();
				Application.DoEvents();
				f.CBox.SelectedItem = "Kupac " + kup;
				int i = f.Racuni.Cast<DataRowView>().ToList().FindIndex(r => r["PREDUZETNIK"].ToString() == kup);
				Assert.Equal("Kupac " + kup, f.Racuni[i]["OPIS"]);
				Assert.Equal(351.0, Convert.ToDouble(f.Racuni[i]["IZNOS"]));
				// Before closing, the totals show the one open invoice of 351.
				Assert.Equal(351.0, f.TotIZNOS.Value);
				Dlg.Set(f, "row", f.Racuni[i]);
				Dlg.C<NumEdit>(f, "PLACENO").Value = 351;
				Dlg.C<DateEdit>(f, "DATPLA").Value = DateTime.Today;
				Dlg.Call(f, "Zatvorit_Click", f, EventArgs.Empty);
				// the partner's last open invoice closed: no sums stay in the totals
				Assert.Equal(0.0, f.TotIZNOS.Value);
				string pdf = new RacOtvRep(f).CreatePdfFile();
				Assert.True(File.Exists(pdf), pdf);
				f.Close();
			}
			DataTable u = Upit("SELECT * FROM IFA WHERE KUPAC=@p0", kup);
			Assert.Equal(1, Convert.ToInt32(u.Rows[0]["ZATVOREN"]));
			Assert.Equal(351.0, Convert.ToDouble(u.Rows[0]["PLACENO"]));

			using (IfaRevOtv f = new IfaRevOtv())
			{
				f.Show();
				Application.DoEvents();
				Assert.Contains(f.Racuni.Cast<DataRowView>(), r => r["OSOBA"].ToString().Trim() == "IZLAZNI" && r["BRDOK"].ToString() == broj && r["PREDUZETNIK"].ToString() == kup);
				Assert.Contains(f.Racuni.Cast<DataRowView>(), r => r["OSOBA"].ToString().Trim() == "ULAZNI" && r["BRDOK"].ToString() == ura && r["PREDUZETNIK"].ToString() == dob);
				f.Close();
			}
		}

		[Fact]
		public void IfaKupStopsAtItsHiddenColumns()
		{
			// Its SQL, columns and texts are hidden strings: the list is sorted by a column it lacks.
			Assert.IsType<IndexOutOfRangeException>(Record.Exception(() => IfaKup.Run()));
		}

		[Fact]
		public void DocumentSearchesReturnTheChosenRow()
		{
			DataTable t = new DataTable();
			t.Columns.Add("K1TOK"); t.Columns.Add("IZNOS", typeof(double));
			t.Rows.Add("A", 1.0); t.Rows.Add("B", 2.0);
			DataView v = new DataView(t);
			Dlg.When<IfaTrazi>(f => { Dlg.C<DataGridView>(f, "Grid").CurrentCell = Dlg.C<DataGridView>(f, "Grid").Rows[1].Cells[0]; Dlg.Call(f, "Izaberi"); });
			// Run returns the index of the chosen row, 1 for B, and -1 when cancelled.
			Assert.Equal(1, IfaTrazi.Run(v, "K1TOK=B"));
			Dlg.When<UraTrazi>(f => f.DialogResult = DialogResult.Cancel);
			Assert.Equal(-1, UraTrazi.Run(v, "x"));

			string id = Dlg.Kod("OS");
			TImovina im = new TImovina();
			// The row is only added to the table, not saved, and the search works on the table
			// passed in.
			DataRow r = im.Table.NewRow(); r["SIFRAOS"] = id; r["NAZIV"] = "Računalo"; im.Table.Rows.Add(r);
			Dlg.When<ImovinaTrazi>(f => { Dlg.C<TextBox>(f, "Trazi").Text = id; Dlg.Call(f, "Izaberi"); });
			Assert.Equal(id, ImovinaTrazi.Run(im));
		}
	}
}
