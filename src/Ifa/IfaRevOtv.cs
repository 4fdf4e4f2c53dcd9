using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// "Popis ulaznih i izlaznih računa": incoming (UR) and outgoing (FA) invoices up to the
	/// chosen date in one list by partner, the kind in OSOBA.
	/// </summary>
	public class IfaRevOtv : RacOtv
	{
		TIfa tmpIFA;

		public IfaRevOtv()
		{
			Vrsta = "IFA";
			this.Text = "Ulazni i izlazni računi na dan " + User.Naziv;
			tmpIFA = new TIfa();
			string[] stupci = new string[] { "TJDANA", "OSOBA", "BRDOK", "OPIS", "DATUM", "PREDUZETNIK", "SALDO", "SUMIZNOS", "SUMPLACENO", "SUMSALDO" };
			Data.AddTableColumns(tmpIFA.Table, stupci);
			Racuni = new DataView(tmpIFA.Table);
		}

		[STAThread]
		public static DialogResult Run()
		{
			IfaRevOtv forma = new IfaRevOtv();
			return forma.ShowDialog();
		}

		protected override void Datum_Validated(object sender, EventArgs e)
		{
			FbCommand cmd = new FbCommand("SELECT DANA as TJDANA, PARTNER as PREDUZETNIK, CAST('ULAZNI' AS VARCHAR(10)) as OSOBA, "
				+ "BRFAKT as BRDOK, NAZPOT as OPIS, DATRACUNA as DATUM, IZNOS as IZNOS, PLACENO as PLACENO "
				+ "FROM UR WHERE DATRACUNA <= @Datum "
				+ "UNION ALL SELECT DANA, PARTNER, 'IZLAZNI', BROJ, NAZPOT, DATUMRAC, IZNOS, PLACENO "
				+ "FROM FA WHERE DATUMRAC <= @Datum "
				+ "ORDER BY 5, 6, 4", Data.Connection);
			cmd.Parameters.AddWithValue("@Datum", Datum.Value);
			tmpIFA.Table.Clear();
			new FbDataAdapter(cmd).Fill(tmpIFA.Table);
			SumaryFieldFill();
			CBoxItems("SVI PARTNERI");
		}

		/// <summary>
		/// A review list: payments are entered in UraOtv and IfaOtv, the panel only closes.
		/// </summary>
		protected override void Zatvorit_Click(object sender, EventArgs e)
		{
			PnZat.Visible = false;
		}
	}
}
