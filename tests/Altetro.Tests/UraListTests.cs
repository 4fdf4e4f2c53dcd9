using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Altetro.Tests
{
	public class UraListTests : IDisposable
	{
		public UraListTests()
		{
			Dlg.Baza();
		}

		public void Dispose()
		{
			Dlg.Kraj();
		}

		static void Sql(string sql, params object[] p)
		{
			FbCommand cmd = new FbCommand(sql, Data.Connection);
			for (int i = 0; i < p.Length; i++) cmd.Parameters.AddWithValue("@p" + i, p[i]);
			cmd.ExecuteNonQuery();
		}

		static int Id()
		{
			// Ticks modulo 100000000 keeps the id below 10^8 so it fits an int and differs from
			// run to run, so rows left by earlier runs don't collide; callers take the next ids as
			// p + 1, p + 2.
			return (int)(DateTime.Now.Ticks % 100000000);
		}

		[Fact]
		public void UraDobShowsTheUnpaidItemsWithDaysOverdueAndSums()
		{
			int g = User.Godina, p = Id(), r = p + 1;
			string naziv = "Partner " + p;
			Sql("INSERT INTO PARTNER (ID, NAZIV) VALUES (@p0, @p1)", p, naziv);
			// The year is stored as text, and the form's Godina box must show that same text
			// (checked below).
			Sql("INSERT INTO PARTNERMINUS (SUBJEKTID, ANGODINA) VALUES (@p0, @p1)", p, g.ToString());
			// due on 1 January, dated 11 January: 10 days overdue
			Sql("INSERT INTO REBALANS (ID, DATUM, ROKPLACANJA) VALUES (@p0, @p1, @p2)", r, "11.01." + g, new DateTime(g, 1, 1));
			// Dated 3 January and due 5 January, so not overdue: DANACEK must be 0.
			Sql("INSERT INTO REBALANS (ID, DATUM, ROKPLACANJA) VALUES (@p0, @p1, @p2)", r + 1, "03.01." + g, new DateTime(g, 1, 5));
			Sql("INSERT INTO URA (DOKUMENTID, PARTNERID, IZNOS, PLACENO) VALUES (@p0, @p1, @p2, @p3)", r, p, 100.5, 40.25);
			Sql("INSERT INTO URA (DOKUMENTID, PARTNERID, IZNOS, PLACENO) VALUES (@p0, @p1, @p2, @p3)", r + 1, p, 200.0, 0.0);
			// Set inside the callback and checked only after Run returns, once the form has
			// closed.
			string pdf = "";
			// The handler is registered before Run so it acts on the form Run opens.
			Dlg.When<UraDob>(f =>
			{
				Assert.Equal(g.ToString(), f.Godina.Text);
				f.cBox.SelectedIndex = f.cBox.Items.IndexOf(naziv);
				Assert.Equal(2, f.Ura.Count);
				DataRowView prvi = f.Ura.Cast<DataRowView>().First(x => Convert.ToInt32(x["DOKUMENTID"]) == r);
				Assert.Equal(10, Convert.ToInt32(prvi["DANACEK"]));
				DataRowView drugi = f.Ura.Cast<DataRowView>().First(x => Convert.ToInt32(x["DOKUMENTID"]) == r + 1);
				Assert.Equal(0, Convert.ToInt32(drugi["DANACEK"]));
				// 100.5 + 200.0 = 300.5 owed, 40.25 paid, 300.5 - 40.25 = 260.25 left.
				Assert.Equal(300.5, f.SumIZNOS.Value);
				Assert.Equal(40.25, f.SumPLACENO.Value);
				Assert.Equal(260.25, f.SumRAZLIKA.Value);
				pdf = new UraDobRep(f).CreatePdfFile();
				f.Close();
			});
			// Closing the form from code yields Cancel.
			Assert.Equal(DialogResult.Cancel, UraDob.Run());
			Assert.True(File.Exists(pdf), pdf);
		}

		[Fact]
		public void UraListShowsTheRegisterOfTheRangeAndPrintsItWithATitlePage()
		{
			int g = User.Godina, d = Id(), u = d + 1, l = d + 2;
			// Type 0 goes with the first cBox entry; the outgoing test uses type 1 with the second
			// entry.
			Sql("INSERT INTO DOKRADBENIZAP (DOKRADBENIZAP_ID, DOKRB_ID, URBROJ, DATUM_DOK) VALUES (0, @p0, @p1, @p2)", d, "UR-" + d, new DateTime(g, 1, 15));
			Sql("INSERT INTO LIKVIDAC (UPRLI_ID, SALDO, KNJIGA, ZUP, ZUP13) VALUES (@p0, 120.0, 'K1', 5.0, 2.6)", l);
			Sql("INSERT INTO ULAZ (ULAZ_ID, ULAZ, LICE, KOLIC, UPRLI_ID) VALUES (@p0, 1.5, 'Ivo', 2, @p1)", u, l);
			Sql("INSERT INTO REDBROJ (DOKRB_ID, KLASA, RED_BROJ, DATSTVARIZDATKA, PREDMET, IZNOS_DOB, IZNOS_IZD, CIJE_ID) VALUES (@p0, 'KL-1', 1, @p1, 'Nabava', 100.0, 0.0, @p2)", d, new DateTime(g, 1, 16), u);
			string pdf = "";
			Dlg.When<UraList>(f =>
			{
				f.PoDat.Text = "01.01." + g;
				f.ZaDat.Text = "31.01." + g;
				f.cBox.SelectedIndex = 0;
				// Raised by hand because setting the fields from code moves no focus.
				Dlg.Call(Dlg.Get(f, "podloga"), "OnLeave", EventArgs.Empty);
				DataRowView red = f.Ura.Cast<DataRowView>().Single(x => Convert.ToInt32(x["DOKRB_ID"]) == d);
				// the grid and the printed register show the row number, class, subject and document date
				Assert.Equal(f.Ura.Count, f.Grid.Rows.Count);
				Assert.Equal("KL-1", red[f.Grid.ColArray[1]].ToString());
				Assert.Equal("UR-" + d, red[f.Grid.ColArray[2]].ToString());
				Assert.Equal(new DateTime(g, 1, 15), Convert.ToDateTime(red[f.Grid.ColArray[3]]));
				Assert.Equal("Nabava", red[f.Grid.ColArray[8]].ToString());
				Assert.All(f.Grid.ColArray, c => Assert.NotEqual("", red[c].ToString()));
				Assert.Equal(30.0, Convert.ToDouble(red["Price"]));
				Assert.Equal(20.0, Convert.ToDouble(red["Zup13"]));
				Assert.Equal(20.0, Convert.ToDouble(red["Zup25"]));
				UraListRep rep = new UraListRep(f);
				Assert.True((bool)Dlg.Get(rep, "ttlPage"));
				pdf = rep.CreatePdfFile();
				// a range to 31 December is the year's register, kept in the year's folder
				f.ZaDat.Text = "31.12." + g;
				UraListRep god = new UraListRep(f);
				Assert.Equal(f.cBox.Text + " razdoblje " + g + ".", god.pNaslov.Text);
				Assert.StartsWith(Udf.GetArhivaDir("DokRbz", g.ToString()), (string)Dlg.Get(god, "PdfFilePath"));
				f.Close();
			});
			UraList.Run();
			Assert.True(File.Exists(pdf), pdf);
		}

		[Fact]
		public void UraListShowsOutgoingDocumentsThatHaveNoIncomingItem()
		{
			int g = User.Godina, d = Id();
			Sql("INSERT INTO DOKRADBENIZAP (DOKRADBENIZAP_ID, DOKRB_ID, URBROJ, DATUM_DOK) VALUES (1, @p0, @p1, @p2)", d, "IZ-" + d, new DateTime(g, 1, 20));
			Sql("INSERT INTO REDBROJ (DOKRB_ID, KLASA, RED_BROJ, PREDMET, IZNOS_DOB, IZNOS_IZD) VALUES (@p0, 'KL-2', 1, 'Odgovor', 0.0, 50.0)", d);
			Dlg.When<UraList>(f =>
			{
				f.PoDat.Text = "01.01." + g;
				f.ZaDat.Text = "31.01." + g;
				f.cBox.SelectedIndex = 1;
				Dlg.Call(Dlg.Get(f, "podloga"), "OnLeave", EventArgs.Empty);
				Assert.Contains(f.Ura.Cast<DataRowView>(), x => Convert.ToInt32(x["DOKRB_ID"]) == d);
				f.Close();
			});
			UraList.Run();
		}

		[Fact]
		public void KontoListShowsTheAccountsAndPreviewsThem()
		{
			string k = Dlg.Kod("A");
			TKonto t = new TKonto();
			DataRow r = t.Table.NewRow(); r["SIFRA"] = k; r["OPIS"] = "Aktivnost " + k; t.Table.Rows.Add(r);
			t.Da.Update(t.Table);
			bool pregled = false;
			Dlg.When<KontoList>(f =>
			{
				DataView v = Dlg.C<DataView>(f, "tView");
				Assert.Contains(v.Cast<DataRowView>(), x => x["ID_D"].ToString() == k && x["NAZIV"].ToString() == "Aktivnost " + k);
				PrintBtn p = Dlg.C<PrintBtn>(f, "printBtn");
				// Mod 1 makes the button preview, so the PrintPreviewDialog handler must be
				// registered before the press.
				p.Mod = 1;
				Dlg.When<PrintPreviewDialog>(d => { pregled = d.Document != null; d.Close(); });
				Dlg.Press(p);
				f.Close();
			});
			KontoList.Run();
			Assert.True(pregled);
		}
	}
}
