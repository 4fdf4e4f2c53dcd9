// Imena pod kojima IfaList.cs dohvaca iste kontrole.
namespace MojModul {
	public class DateEdit : Altetro.DateEdit {
	}

	public class MyToolTip : Altetro.MyToolTip {
		public MyToolTip() {
		}

		public MyToolTip(System.ComponentModel.IContainer cont) : base(cont) {
		}
	}
}

namespace MojPrint {
	public class PrintBtn : Altetro.PrintBtn {
	}

	public class ExitBtn : Altetro.ExitBtn {
	}
}

namespace MojReport {
	public class myGridView : Altetro.myGridView {
	}
}
