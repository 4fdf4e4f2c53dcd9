/*
 * A menu item with two sub-items. Clicking the first runs Ineprofitne.Run and clicking the second
 * runs IpodRAD1G.Run. Only the first sub-item has an image, which is loaded from resources.
 */
using System.Windows.Forms;

namespace Altetro {
	public class InepMenu:ToolStripMenuItem {
		ToolStripMenuItem IP1Item;
		ToolStripMenuItem IP2Item;
		public InepMenu() {
			IP1Item=new ToolStripMenuItem();
			IP2Item=new ToolStripMenuItem();
			DropDownItems.AddRange( new ToolStripItem[] {
				IP1Item,
				IP2Item
			});
			Text="Ineprofitne";
			IP1Item.Text="Ineprofitne1";
			IP1Item.Image=Udf.GetImageFromResx("gfx/ineprofitne24.png");
			IP1Item.Click += new System.EventHandler(IP1Item_Click);
			IP2Item.Text="Ineprofitne2";
			IP2Item.Click += new System.EventHandler(IP2Item_Click);
		}

		private void IP1Item_Click(object sender, System.EventArgs e) {
			Ineprofitne.Run();
		}

		private void IP2Item_Click(object sender, System.EventArgs e) {
			IpodRAD1G.Run();
		}
	}
}
