/*
 * A customer search dialog that returns its result through RetValue. The static srchPos carries
 * the start position from one dialog to the next. Each instance starts from it, and closing writes
 * StartPos back to it. When Novi is set, new ids are added through Kupac.AddNew.
 */
using System;
using System.Data;

namespace Altetro {
	public class KupTrazi : BaseTrazi {
		TKupci tKupci;
		public static int srchPos=0;
		
		public KupTrazi() {
			tKupci = new TKupci();
			Dv=new DataView(tKupci.Table);
			StartPos = srchPos;
			Naslov.Text=m.Kupci;
			Grid.ColArray = new string[] {m.Sifra, m.Naziv};
		}
		public static string Run(TKupci tKupci) {
			KupTrazi kupTrazi = new KupTrazi();
			kupTrazi.tKupci=tKupci;
			kupTrazi.Dv = new DataView(tKupci.Table);
			kupTrazi.ShowDialog();
			return kupTrazi.RetValue;
		}
		public static string Run(DataView Kupci) {
			KupTrazi kupTrazi = new KupTrazi();
			// With Novi off, AddNewId returns the id unchanged and adds no customer.
			kupTrazi.Novi = false;
			kupTrazi.Dv = Kupci;
			kupTrazi.ShowDialog();
			return kupTrazi.RetValue;
		}
		protected override void BaseTrazi_Closed(object sender, System.EventArgs e) {
			srchPos=StartPos;
		}
		protected override string AddNewId(string NewId) {
			if(Novi)
				return Kupac.AddNew(tKupci,NewId);
			return NewId;
		}
	}
}
