using System.Windows.Forms;

namespace Altetro {
	public class SetMenu:ToolStripMenuItem {
		public ToolStripMenuItem miSetUserId;
		ToolStripMenuItem ZakPogItem;
		/// <summary>
		/// Kept only to hand to SetUserId.Run.
		/// </summary>
		MMenu main;
		/// <summary>
		/// Starts false, so both items are enabled until ReadOnly is set.
		/// </summary>
		bool readOnly;

		public SetMenu(MMenu main) {
			this.main=main;
			miSetUserId=new ToolStripMenuItem();
			ZakPogItem=new ToolStripMenuItem();
			DropDownItems.AddRange( new ToolStripItem[] {
				miSetUserId,
				ZakPogItem
			});
			Text="Postavke";
			miSetUserId.Text="Izbor korisnika";
			miSetUserId.Click += new System.EventHandler(miSetUserId_Click);
			ZakPogItem.Text="Zaključak o dešavanju";
			ZakPogItem.Click += new System.EventHandler(ZakPogItem_Click);
		}
		public bool ReadOnly {
			get{
				return readOnly;
			}
			// ZakPog saves documents; the user choice stays available.
			set{
				readOnly=value;
				ZakPogItem.Enabled=!readOnly;
			}
		}

		private void miSetUserId_Click(object sender, System.EventArgs e) {
			SetUserId.Run(main);
		}

		private void ZakPogItem_Click(object sender, System.EventArgs e) {
			ZakPog.Run();
		}
	}
}
