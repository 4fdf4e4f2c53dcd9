using System.ComponentModel;
using System.Windows.Forms;

namespace Altetro {
	public class MyToolTip : ToolTip {
		public MyToolTip() {
		}

		/// <summary>
		/// With a container, the tooltip is disposed together with that container.
		/// </summary>
		public MyToolTip(IContainer cont) : base(cont) {
		}
	}
}
