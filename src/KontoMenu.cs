/*
 * Builds a drop-down menu item with three entries: one for a new entry, one for the list dialog
 * and one for the re-assignment dialog. The ReadOnly flag turns off the two entries that change
 * data. The re-assignment entry also checks the user level when it is clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Altetro
{  
  public class KontoMenu : ToolStripMenuItem
  {    
    private ToolStripMenuItem KontoMenuItem1;
    private ToolStripMenuItem KontoMenuItem2;
    private ToolStripMenuItem KontoMenuItem3;
    private bool _romod;
    public KontoMenu() 
    {
      KontoMenuItem1 = new ToolStripMenuItem();
      KontoMenuItem2 = new ToolStripMenuItem();
      KontoMenuItem3 = new ToolStripMenuItem();
      
      this.DropDownItems.AddRange(new ToolStripItem[] {KontoMenuItem1, KontoMenuItem2, KontoMenuItem3});
      this.Text = "Aktivnost/ Sustav   ";

      KontoMenuItem1.Text = "Novo";
      KontoMenuItem1.Click += new System.EventHandler(this.KontoId_Click);

      KontoMenuItem2.Text = "Pregled";
      KontoMenuItem2.Click += new System.EventHandler(this.KontoList_Click);
        
      KontoMenuItem3.Text = "Prekontiranje"; 
      KontoMenuItem3.Image = Udf.GetImageFromResx("zamjena");
      KontoMenuItem3.Click += new System.EventHandler(this.Prekontiraj_Click);     
    }

    /// <summary>
    /// Setting true disables Novo and Prekontiranje but keeps Pregled usable; setting false enables
    /// both again.
    /// </summary>
    public bool ReadOnly
    {
      get {return _romod;}
      set {
        _romod = value;
        KontoMenuItem1.Enabled = !_romod;
        KontoMenuItem3.Enabled = !_romod;
      }
    }

    private void KontoId_Click(object sender, EventArgs e)
    {
      KontoId.Run();       
    }
    private void KontoList_Click(object sender, EventArgs e)
    {
      KontoList.Run();
    }
    private void Prekontiraj_Click(object sender, EventArgs e)
    {
      // Only users at level 0 get the dialog; for any other level the click does nothing and shows
      // no message.
      if (User.Nivo == 0 ) Prekontiranje.Run();

    }
  }  // End KontoMenu
}  // Altetro Namespace
