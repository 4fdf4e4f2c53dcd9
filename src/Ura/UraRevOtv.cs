using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// "Revizor - obavljeno": the incoming invoices already paid and closed up to the chosen
	/// date, by partner, with totals and print (the screen of UraOtv over the closed ones).
	/// </summary>
	public class UraRevOtv : RacOtv
	{
		TUra tmpUra;

		public UraRevOtv()
		{
			Vrsta = "URA";
			this.Text = "Plaćeni ulazni računi na dan " + User.Naziv;
			Help.HelpNamespace = User.WebHelp + "Otvorenestavkeprema...p.htm";
			tmpUra = new TUra();
			string[] kolone = new string[] { "TJDANA", "OSOBA", "BRDOK", "OPIS", "DATUM", "PREDUZETNIK", "SALDO", "SUMIZNOS", "SUMPLACENO", "SUMSALDO" };
			Data.AddTableColumns(tmpUra.Table, kolone);
			Racuni = new DataView(tmpUra.Table);
		}

		[STAThread]
		public static DialogResult Run()
		{
			UraRevOtv form = new UraRevOtv();
			return form.ShowDialog();
		}

		protected override void Datum_Validated(object sender, EventArgs e)
		{
			FbCommand cmd = new FbCommand("SELECT DANA as TJDANA, PARTNER as PREDUZETNIK, OSOBA as OSOBA, "
				+ "BRFAKT as BRDOK, NAZPOT as OPIS, DATRACUNA as DATUM, IZNOS as IZNOS, PLACENO as PLACENO "
				+ "FROM UR WHERE ZATVOREN = 1 AND DATPLA <= @Datum "
				+ "ORDER BY OPIS, DATRACUNA ASC, BRFAKT ASC", Data.Connection);
			cmd.Parameters.AddWithValue("@Datum", Datum.Value);
			tmpUra.Table.Clear();
			new FbDataAdapter(cmd).Fill(tmpUra.Table);
			SumaryFieldFill();
			CBoxItems("SVI PARTNERI");
		}

		/// <summary>
		/// The invoices here are closed already; the payment panel only closes.
		/// </summary>
		protected override void Zatvorit_Click(object sender, EventArgs e)
		{
			PnZat.Visible = false;
		}
	}
}
