/*
 * Dialog that lets the user pick one configuration row by name and make it the active company. The
 * constructor binds ConfigData's view to the combo and preselects the row matching User.Ime. OK,
 * or Enter in the combo, filters the view to the chosen name, checks its key, copies it into User
 * with SetUser and updates the main menu caption. Run must be given the main menu because
 * btnOK_Click writes to it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Altetro
{
  public class SetUserId : Form
  {
    private System.ComponentModel.Container components = null;

    private ComboBox cmbPass;

    private ConfigData cfg;
    /// <summary>
    /// Same object as cfg.dv, so filters set on cfg.dv change what dv[0] returns here.
    /// </summary>
    private DataView dv;
    private MMenu mainMenu;
    private string userId = User.Ime;
    private ProcesBtn btnOK;
    private HelpProvider helpProvider;

    public SetUserId()
    {
      cfg = new ConfigData(User.CfgFile);
      dv = cfg.dv;
      InitializeComponent();

      helpProvider.HelpNamespace = User.WebHelp + a.m.꽐꼾();
      helpProvider.SetShowHelp(this, true);

      // With no rows the combo stays unbound.
      if (dv.Count == 0)
        return;

      cmbPass.DataSource = dv;
      cmbPass.DisplayMember = a.m.꽚꼴();
      cmbPass.SelectedIndex = 0;
      // The first row whose name matches wins; if none matches, index 0 stays selected.
      for (int i = 0; i < dv.Count; i++)
      {
        if (userId == dv[i][a.m.꽚꼴()].ToString())
        {
          cmbPass.SelectedIndex = i;
          break;
        }
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.cmbPass = new System.Windows.Forms.ComboBox();
      this.btnOK = new ProcesBtn();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
            // 
            // cmbPass
            // 
      this.cmbPass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbPass.Location = new System.Drawing.Point(8, 12);
      this.cmbPass.Name = a.m.꽐꼩();
      this.cmbPass.Size = new System.Drawing.Size(217, 27);
      this.cmbPass.TabIndex = 0;
      this.cmbPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbPass_KeyDown);
            // 
            // btnOK
            // 
      this.btnOK.Location = new System.Drawing.Point(121, 54);
      this.btnOK.Name = a.m.꽦꽔();
      this.btnOK.ButtonSize = 1;
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = a.m.꼤꾉();
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SetUserId
            // 
      this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
      this.ClientSize = new System.Drawing.Size(235, 90);
      this.Controls.Add(cmbPass);
      this.Controls.Add(btnOK);
      this.Font = new System.Drawing.Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(238)));
      this.Name = a.m.꽐꼪();
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = a.m.꽐꽽();
      this.ResumeLayout(false);
    }
    
    [STAThread]
    public static DialogResult Run(MMenu mainMenu)
    {
      SetUserId frm = new SetUserId();
      frm.mainMenu = mainMenu;
      return frm.ShowDialog();
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // Clearing the filter first makes Count and SelectedIndex refer to the whole table.
      cfg.dv.RowFilter = a.m.꼣();
      bool dualUserLogin = false;
      if (dv.Count > 1)
        dualUserLogin = true;
      string UserId = cfg.dv[cmbPass.SelectedIndex][a.m.꽚꼴()].ToString();
      cfg.dv.RowFilter = a.m.꽚꽹() + UserId + a.m.꽂();
      DataRowView row = dv[0];
      // On a mismatch the message is shown and the filter cleared, but processing goes on with
      // dv[0], now the first row of the whole table.
      if (row[a.m.꼨꾃()].ToString() != ConfigData.GetKey(row))
      {
        Javi.Poruka(2, a.m.꽐꼥());
        cfg.dv.RowFilter = a.m.꼣();
      }

      if (ConfigData.SetUser(dv[0]))  // Set podatke za tvrtku
        cfg.WriteData();

      mainMenu.Text = a.m.꽷꼼() + User.Ime + a.m.꽐꼬();
      // Only with more than one row are the menu adjusted and MOpcina cleared.
      if (dualUserLogin)
      {
        mainMenu.AdjustMenu();
        MOpcina.Clear();
      }

      Close();
    }

    private void cmbPass_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
        this.btnOK_Click(this, e);
    }

  }
}
