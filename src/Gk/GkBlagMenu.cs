using System;
using System.Windows.Forms;

namespace Altetro
{
	/// <summary>
	/// "Blagajna" submenu: its own click (set in GkMenu) opens the cash-desk entry, its item the
	/// cash report. ReadOnly blocks the entry and leaves the report on.
	/// </summary>
	public class GkBlagMenu:ToolStripMenuItem
	{
    ToolStripMenuItem Izvjestaj;
    bool readOnly;
    public bool ReadOnly
    { get{return readOnly;}
     set{readOnly=value;}
    }

    public GkBlagMenu()
    {
		 Izvjestaj = new ToolStripMenuItem();
		 this.DropDownItems.Add(Izvjestaj);
		 this.Name = "gkBlagMenu";
		 Izvjestaj.Text = "Izvještaj blagajne";
		 Izvjestaj.Click += new System.EventHandler(this.Izvjestaj_Click);
    }

    protected override void OnClick(EventArgs e)
    {	if(!readOnly) base.OnClick(e);
	}

    private void Izvjestaj_Click(object sender, System.EventArgs e)
    {	GkBlagIzvest.Run();
	}
 }
}
