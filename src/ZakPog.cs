/*
 * Sets up the UfkUpis entry form for the ZPOG document. Broj is filled from a query on the broj
 * values in zakpog.
 */
using System;
using System.Windows.Forms;

namespace Altetro
{
	/// <summary>
	/// Zaključak o dešavaju
	/// </summary>

	public class ZakPog : UfkUpis
	{

		public ZakPog()
		{
			Help.HelpNamespace = User.WebHelp + "smanag-opcenito.html#ZakljucakDezavaju";
			mDok = "ZPOG";
			Label6.Text = "Zaključak o dešavaju";
			Label7.Text = "Zaključaka"; 

			mVr = 1;
			// Broj gets Data.Rb's result for the highest broj suffix, read from position 7, among
			// values starting with mVr.
			Broj.Value = Data.Rb("GKPars", "Select max(substring(broj from 7)) from zakpog where broj starting '" + mVr + "'");

		}

		[STAThread]
		public static DialogResult Run()
		{
			using (ZakPog forma = new ZakPog())
				return forma.ShowDialog();
		}

	}
}
