using System;
using System.Data;
using System.IO;
using Xunit;

namespace Altetro.Tests
{
	/// <summary>
	/// The data layer against a real Firebird database that TFdb makes from schema.sql.
	/// </summary>
	public class DataTests
	{
		public DataTests()
		{
			TestUser.Set();
			User.Godina = 2024;
			User.Op = "1";
			TFdb.OnDiskTable();
		}

		static DataRow NoviRacun(TIfa ifa, int broj, double iznos)
		{
			DataRow r = ifa.Table.NewRow();
			r["BROJ"] = broj;
			r["TIPRACUNA"] = 3;
			r["DATUM"] = new DateTime(2024, 3, 1);
			r["KUPAC"] = "T" + broj;
			r["IZNOS"] = iznos;
			ifa.Table.Rows.Add(r);
			ifa.Da.Update(ifa.Table);
			return r;
		}

		[Fact]
		public void RbGivesTheNextNumber()
		{
			int broj = Data.Rb("Ifa", "TipRacuna=3");
			NoviRacun(new TIfa(), broj, 10);
			Assert.Equal(broj + 1, Data.Rb("Ifa", "TipRacuna=3"));

			int rb = Data.Rb("RB6", "SYS");
			Assert.Equal(rb + 1, Data.Rb("RB6", "SYS"));

			Assert.Equal(broj + 1, Data.Rb("GKPars", "SELECT MAX(BROJ) FROM IFA WHERE TIPRACUNA=3"));
		}

		[Fact]
		public void ZatRacClosesTheInvoiceWhenPaidInFull()
		{
			TIfa ifa = new TIfa();
			int id = Convert.ToInt32(NoviRacun(ifa, Data.Rb("Ifa", "TipRacuna=3"), 100)["IFAID"]);
			string otvoren = "SELECT COUNT(*) FROM IFA Tifa WHERE IFAID=" + id + " AND COALESCE(Tifa.ZATVOREN,0)=0";

			TIfa otvoreni = new TIfa();
			otvoreni.Da.Fill(otvoreni.Table);
			DataView v = new DataView(otvoreni.Table, "IFAID=" + id, "", DataViewRowState.CurrentRows);
			Data.ZatRac(v[0], 60, new DateTime(2024, 4, 1));
			otvoreni.Da.Update(otvoreni.Table);
			Assert.Equal("1", Data.ReadStringValue(otvoren));

			Data.ZatRac(v[0], 39.995, new DateTime(2024, 4, 2));
			otvoreni.Da.Update(otvoreni.Table);
			Assert.Equal("0", Data.ReadStringValue(otvoren));
			Assert.Equal("1", Data.ReadStringValue("SELECT ZATVOREN FROM FA WHERE BRDOK='" + v[0]["BROJ"] + "' AND DATUM='01.03.2024'"));
		}
	}
}
