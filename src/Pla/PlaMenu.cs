using System.Windows.Forms;

namespace Altetro {
	public class PlaMenu:ToolStripMenuItem {
		ToolStripMenuItem PodItem;
		ToolStripMenuItem PotvrdaItem;
		/// <summary>
		/// Starts false, so PodItem is enabled until ReadOnly is set.
		/// </summary>
		bool readOnly;

		public PlaMenu() {
			PodItem=new ToolStripMenuItem();
			PotvrdaItem=new ToolStripMenuItem();
			DropDownItems.AddRange( new ToolStripItem[] {
				PodItem,
				PotvrdaItem
			});
			Text="Plaće";
			PodItem.Text="Obrazac Bl6-a";
			PodItem.Click += new System.EventHandler(PodItem_Click);
			PotvrdaItem.Text="Potvrda prihoda fiz.osoba";
			PotvrdaItem.Click += new System.EventHandler(PotvrdaItem_Click);
		}
		public bool ReadOnly {
			get{
				return readOnly;
			}
			// PlaPod writes payment orders and ledger rows; the certificate only reads.
			set{
				readOnly=value;
				PodItem.Enabled=!readOnly;
			}
		}

		private void PodItem_Click(object sender, System.EventArgs e) {
			// Reached only while ReadOnly is false, since the item is disabled otherwise.
			PlaPod.Run();
		}

		private void PotvrdaItem_Click(object sender, System.EventArgs e) {
			DrdPotvrda4.Run();
		}
	}
}
