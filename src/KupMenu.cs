/*
 * A customer menu whose first item opens Kupac.Run for entering new customers and whose second
 * item opens the KupList form. Setting ReadOnly disables only the entry item, so the list stays
 * reachable.
 */
using System.Windows.Forms;

namespace Altetro {
	public class KupMenu:ToolStripMenuItem {
		ToolStripMenuItem KupItem;
		ToolStripMenuItem ListaItem;
		/// <summary>
		/// This defaults to false, so the entry item starts enabled until ReadOnly is set.
		/// </summary>
		bool readOnly;

		public KupMenu() {
			KupItem=new ToolStripMenuItem();
			ListaItem=new ToolStripMenuItem();
			DropDownItems.AddRange( new ToolStripItem[] {
				KupItem,
				ListaItem
			});
			Text="Kupci";
			KupItem.Text="Unos novih";
			KupItem.Click += new System.EventHandler(KupItem_Click);
			ListaItem.Text="Kupci";
			ListaItem.Click += new System.EventHandler(ListaItem_Click);
		}
		public bool ReadOnly {
			get{
				return readOnly;
			}
			set{
				readOnly=value;
				KupItem.Enabled=!readOnly;
			}
		}

		private void KupItem_Click(object sender, System.EventArgs e) {
			Kupac.Run();
		}

		private void ListaItem_Click(object sender, System.EventArgs e) {
			KupList.Run();
		}
	}
}
