using System;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Supplier search, the sibling of KupTrazi over TDobav; the last position is kept in
	/// srchPos between openings.
	/// </summary>
	public class DobTrazi : BaseTrazi
	{
		TDobav tDobav;
		public static int srchPos = 0;

		public DobTrazi()
		{
			StartPos = srchPos;
			Naslov.Text = "Dobavljači";
			Grid.ColArray = new string[] { "DOBID", "NAZPARTNERA" };
		}

		public static string Run(TDobav tDobav)
		{
			DobTrazi f = new DobTrazi();
			f.tDobav = tDobav;
			f.Dv = new DataView(tDobav.Table);
			f.ShowDialog();
			return f.RetValue;
		}

		public static string Run(DataView Dobav)
		{
			DobTrazi f = new DobTrazi();
			f.Novi = false;
			f.Dv = Dobav;
			f.ShowDialog();
			return f.RetValue;
		}

		protected override void BaseTrazi_Closed(object sender, EventArgs e)
		{
			srchPos = StartPos;
		}

		protected override string AddNewId(string NewId)
		{
			if (Novi) return Dobavljac.AddNew(tDobav, NewId);
			return NewId;
		}
	}
}
