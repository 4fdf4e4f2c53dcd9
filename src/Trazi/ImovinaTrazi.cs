using System;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Asset search for DiKartica: returns the chosen asset's id (the first column of
	/// TImovina, shown with the second).
	/// </summary>
	public class ImovinaTrazi : BaseTrazi
	{
		public static int srchPos = 0;

		public ImovinaTrazi()
		{
			Novi = false;
			StartPos = srchPos;
			Naslov.Text = "Imovina";
		}

		public static string Run(TImovina tImovina)
		{
			ImovinaTrazi f = new ImovinaTrazi();
			f.Dv = new DataView(tImovina.Table);
			f.Grid.ColArray = new string[] { tImovina.Table.Columns[0].ColumnName, tImovina.Table.Columns[1].ColumnName };
			f.ShowDialog();
			return f.RetValue;
		}

		protected override void BaseTrazi_Closed(object sender, EventArgs e)
		{
			srchPos = StartPos;
		}
	}
}
