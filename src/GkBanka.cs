/*
 * A bank-statement entry form that links each statement line to an invoice it settles and then
 * closes those invoices. The constructor loads the Ifa invoices and the buyers. DefPKonto derives
 * a row's account and invoice from the payment reference. Grid entry and F2 pickers fill in
 * missing invoice links, taking Ifa for SALDO 1 and Ura for SALDO 0. ZatvoriRacune then applies
 * each linked amount and saves both tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Management;

namespace Altetro
{
	public class GkBanka : GkBankaBase
	{
		protected TIfa							tIfa;
		protected DataView						Ifa					;
		TKupci									xKupci				;
		protected DataView						Kupci				;

		public GkBanka()
		{
			tIfa							= new TIfa			();
			// The Ifa view has no Sort, so it keeps this load order: after any filter, Ifa[0] is
			// the match with the latest due date.
			tIfa.Da.SelectCommand.CommandText = tIfa.Da.SelectCommand.CommandText + " ORDER BY DAT_DOSP DESC";
			tIfa.Da							.Fill				(tIfa.Table);
			Ifa								= new DataView		(tIfa.Table);

			xKupci							= new TKupci		();
			xKupci.Da						.Fill				(xKupci.Table);
			// Sorted by NAZIV for the buyer picker opened with F2 in column 3.
			Kupci							= new DataView		(xKupci.Table)
											{ Sort = "NAZIV"	};
		}

		[STAThread]
		public static DialogResult Run()
		{
			using (GkBanka form = new GkBanka())
				return form.ShowDialog();
		}

		/// <summary>
		/// Fills the row's account from the approval reference and, when possible, links it to an
		/// Ifa invoice.
		/// </summary>
		protected override void DefPKonto (DataRowView rw, string Odobrenje)
		{
			// Needs the two-character model plus at least one character of value.
			if (Odobrenje.Length < 3)
				return;

			string Model = Odobrenje.Substring(0, 2);
			string Pvalue = Odobrenje.Substring(2);
			if (Model == "05")
				mKonto = DeModel05 (Pvalue);
			else
				mKonto = Pvalue;

			string Broj    = "";
			string Partner = "";
			int n = Pvalue.IndexOf ("-");
			if (n > 0)
            {
				// For example, "00123-45" gives Pvalue "123-45" and a dash at index 3. Partner
				// becomes "123", Broj becomes Udf.LSN("45"), and the account becomes User.Kpl[1] +
				// "123".
				if (n == 3)
                {
					Partner = Pvalue.Substring (0, 3);
					Broj	= Udf.LSN(Pvalue.Substring(4));
					mKonto	= User.Kpl[1] + Partner;
                }

				// If the dash is not at index 3, Partner and Broj stay empty and the filter looks
				// for blank K1TOK and BRDIO.
				Ifa.RowFilter = "K1TOK='" + Partner + "'"
							  + " AND BRDIO='" + Broj + "'" ;

				if (Ifa.Count > 0)
				{
					rw["KNJIGENZ"]		= Ifa[0]["K1TOK"];
					rw["VRDOK"]			= "RT" + rw["KNJIGENZ"].ToString().Trim();
					rw["DATUMVAL"]		= Convert.ToDateTime(Ifa[0]["DAT_DOSP"]).ToString("MM/dd/yyyy");
					rw["SALDO"]			= 1;
				}
			}
			// Written whether or not an invoice matched.
			rw["RBR"]					= Udf.MaxLength (mKonto, 10);
		}

		protected override void Grid_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			switch (e.ColumnIndex)
			{
				// Fills the link only while DATUMVAL is still empty, so rows that are already
				// linked are not overwritten.
				case 5:
					if (row["DATUMVAL"].ToString() == "")
					{
						string Broj = Udf.LSN (row["KNJIGENZ"].ToString());
						if (row["KONTO"].ToString() == mIbanKonto)
						{
							// The IBAN part sits between the first "-" and "-OD-" in RBR.
							string IBn = Udf.BetwenString(row["RBR"].ToString(), "-", "-OD-");

							Ifa.RowFilter = "K1TOK='" + IBn + "'";

							if (Ifa.Count  > 0)
							{
								row["KNJIGENZ"]		= Broj;
								row["DATUMVAL"]		= Convert.ToDateTime(Ifa[0]["DAT_DOSP"]).ToString("MM/dd/yyyy");
								row["SALDO"]		= 1;
								row["K1TOK"]		= IBn;
							}
							else
							{
								row["KNJIGENZ"]		= "";
							}

							Ifa.RowFilter = "";
						}
						else
						{
							// Not the IBAN account: the IBAN comes from column 1 and is matched
							// against Ura (SALDO 0) instead of Ifa (SALDO 1).
							string IBn = Udf.BetwenString(Grid.Rows[Grid.CurrentRow.Index].Cells[1].Value.ToString(), "-", "-OD-");

							Ura.RowFilter = "iBanBanke='" + IBn + "'" ;

							if (Ura.Count  > 0)
							{
								row["KNJIGENZ"]		= Broj;
								row["DATUMVAL"]		= Convert.ToDateTime(Ura[0]["DAT_DOSP"]).ToString("MM/dd/yyyy");
								row["SALDO"]		= 0;
								row["K1TOK"]		= IBn;
							}
							else
							{
								row["KNJIGENZ"]		= "";
							}

							Ura.RowFilter = "";
						}
					}

					// Moves on past the column, and column 6 is skipped the same way.
					SendKeys.Send("{tab}");
				break;

				case 6:
					SendKeys.Send("{tab}");
				break;
			}
		}

		protected override void Grid_ColKeyDown(object sender, KeyEventArgs e)
		{
			int				col			= Grid.CurrentCell.ColumnIndex;


			DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl) Grid.EditingControl;


			switch (col)
			{
				case 1:
					if (e.KeyCode == Keys.F2) 
					{
						// Shift+F2 picks from the general account list. Plain F2 picks a supplier,
						// prefixed with User.Kpl[2].
						if (e.Modifiers == Keys.Shift)
							tb.Text = KontoTrazi.Run (Konto);
						else
							tb.Text = User.Kpl[2] + DobTrazi.Run  (Dobav);

						row["KONTO"]		=  tb.Text;
					}
				break;

				case 3:
					if (e.KeyCode == Keys.F2) 
					{
						if (e.Modifiers == Keys.Shift)
							tb.Text = KontoTrazi.Run (Konto);
						else
							tb.Text = User.Kpl[1] + KupTrazi.Run  (xKupci);
							
						row["RBR"]		=  tb.Text;
					}
				break;

				case 4:
					if (e.KeyCode == Keys.F2) 
					{
						if (row["KONTO"].ToString() == mIbanKonto)
						{
							string IBn = Udf.BetwenString(row["RBR"].ToString(), "-", "-OD-");

							Ifa.RowFilter = "K1TOK='" + IBn + "'";

							if (Ifa.Count  > 0)
							{
								// The picker returns an index into the filtered view, which is why
								// n indexes Ifa while the filter is still set.
								int n					= IfaTrazi.Run (Ifa, "K1TOK=" + IBn);
								row["KNJIGENZ"]			= Ifa[n]["K1TOK"];
								row["DATUMVAL"]			= Convert.ToDateTime(Ifa[n]["DAT_DOSP"]).ToString("MM/dd/yyyy");
								row["SALDO"]			= 1;
								row["K1TOK"]			= IBn;

								tb.Text					= Ifa[n]["K1TOK"].ToString();
							}
							else
							{
								Javi.Poruka (IBn + " nije pronadjen.");
							}

							Ifa.RowFilter = "";
						}
						else
						{
							string IBn = Udf.BetwenString (Grid.Rows[Grid.CurrentRow.Index].Cells[1].Value.ToString(), "-", "-OD-");

							Ura.RowFilter = "iBanBanke='" + IBn + "'" ;

							if (Ura.Count  > 0)
							{
								int n					= UraTrazi.Run (Ura, "iBanBanke=" + IBn);
								row["KNJIGENZ"]			= Ura[n]["K1TOK"];
								row["DATUMVAL"]			= Convert.ToDateTime(Ura[n]["DAT_DOSP"]).ToString("MM/dd/yyyy");
								row["SALDO"]			= 0;
								row["K1TOK"]			= IBn;

								tb.Text					= Ura[n]["K1TOK"].ToString();
							}
							else
							{
								Javi.Poruka (IBn + " nije pronadjen.");
							}

							Ura.RowFilter = "";
						}
					}
				break;
			}
		}

		/// <summary>
		/// Rows with an empty KNJIGENZ are skipped.
		/// </summary>
		protected override void ZatvoriRacune()
		{
			foreach (DataRowView rw in Gk)
			{
				string Knj			= rw["KNJIGENZ"].ToString();

				if (Knj == "")
					continue;

				int Saldo			= Convert.ToInt16 (rw["SALDO"]);
				// The date is rewritten with "/" separators for the DataView #...# literal. The
				// filter keeps invoices due on or before the row's value date.
				string Filtrx		= "NAZIV='" + Knj 
									+ "' AND DAT_DOSP<=#" + rw["DATUMVAL"].ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator, "/") + "#";
				DataRowView rw1		= null;

				// SALDO picks the table: 0 searches Ura and 1 searches Ifa. Any other value finds
				// nothing.
				if (Saldo == 0)
				{
					Ura.RowFilter	= Filtrx;

					if (Ura.Count > 0)
						rw1			= Ura[0];
				}

				if (Saldo == 1)
				{
					Ifa.RowFilter	= Filtrx;

					if (Ifa.Count > 0)
						rw1			= Ifa[0];
				}

				double Uplata		= Convert.ToDouble(rw["IZNOS"]);

				if (rw1 != null)
					Data.ZatRac (rw1, Uplata, Datum.Value);
			}

			// Writes the changes made by Data.ZatRac back through both adapters after the loop.
			tUra.Da					.Update(tUra.Table);
			tIfa.Da					.Update(tIfa.Table);
		}
	}
}
