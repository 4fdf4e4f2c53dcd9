/*
 * Shows the rows of TKonto's table, sorted by ID_D, in a read-only grid inside a modal dialog, and
 * can send the same rows to a StandardReport preview or printout. The constructor loads the data
 * and builds the controls. The Load handler binds the grid and fixes its columns. The print
 * handler reuses both the view and those columns, so the report follows the grid, and the year
 * box, which starts with User.Godina, only feeds the report subtitle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Altetro;

namespace Altetro
{
  public class KontoList : Form
  {    
    private Container components;
    private Label lblNaslov;
    private myGridView myGridView1;
    private Altetro.PrintBtn printBtn;
    private Altetro.ExitBtn exitBtn; 
    private TextBox txtGodina;
    private TKonto tk;
    /// <summary>
    /// The grid and the report share this view, so its ID_D sort order is the row order of both the
    /// screen and the printout.
    /// </summary>
    private DataView tView;
    private HelpProvider helpProvider;
    
    public KontoList()   
    {
      tk = new TKonto();
      tView = new DataView(tk.Table);
      // The view already exists when Fill runs, and a DataView follows rows added to its table, so
      // the grid shows every row loaded here.
      tk.Da.Fill(tk.Table);
      tView.Sort = "ID_D";

      // The controls must exist before the next lines, which write to helpProvider and txtGodina.
      DefineControl();
      this.Text =  "  " + User.Naziv + "  Sifarnik aktivnosti (sustava)";
      helpProvider.HelpNamespace = User.WebHelp + @"Kon_lista.htm";

      // Only the report subtitle reads this box, and nothing reloads data when the year is edited.
      txtGodina.Text = User.Godina.ToString();
    }
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    private void DefineControl() {
      lblNaslov = new System.Windows.Forms.Label();
      myGridView1 = new Altetro.myGridView();
      printBtn = new Altetro.PrintBtn();
      exitBtn  = new Altetro.ExitBtn();
      txtGodina = new System.Windows.Forms.TextBox();
      helpProvider = new System.Windows.Forms.HelpProvider();
      ((System.ComponentModel.ISupportInitialize)(this.myGridView1)).BeginInit();
      // Layout stays suspended while the controls are configured; EndInit and ResumeLayout at the
      // end of the method close both pairs.
      this.SuspendLayout();
      // 
      // lblNaslov
      // 
      this.lblNaslov.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.lblNaslov.Location = new System.Drawing.Point(0, 3);
      this.lblNaslov.Name = "lblNaslov";
      this.lblNaslov.Size = new System.Drawing.Size(544, 31);
      this.lblNaslov.TabIndex = 1;
      this.lblNaslov.Text = "Plan aktivnosti";
      this.lblNaslov.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // myGridView1
      // 
      this.myGridView1.AdjustWidth = 0;
      this.myGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLight;
      this.myGridView1.ColArray = null;
      this.myGridView1.DataMember = "";
      this.myGridView1.Location = new System.Drawing.Point(6, 39);
      this.myGridView1.Name = "myGridView1";
      // The grid is read-only and out of the tab order because the form only views and prints.
      this.myGridView1.ReadOnly = true;
      this.myGridView1.Size = new System.Drawing.Size(538, 477);
      this.myGridView1.TabIndex = 2;
      this.myGridView1.TabStop = false;
      // 
      // printBtn
      // 
      this.printBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.printBtn.Location = new System.Drawing.Point(101, 531);
      this.printBtn.Mod = 0;
      this.printBtn.Name = "printBtn";
      this.printBtn.PreviewText = "Pregled";
      this.printBtn.PrintText = "Ispis";
      this.printBtn.Simplex = false;
      this.printBtn.Size = new System.Drawing.Size(120, 30);
      this.printBtn.TabIndex = 3;
      this.printBtn.Text = "Ispis";
      this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
      // 
      // exitBtn
      // 
      this.exitBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.exitBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.exitBtn.Location = new System.Drawing.Point(328, 531);
      this.exitBtn.Name = "exitBtn";
      this.exitBtn.Size = new System.Drawing.Size(120, 30);
      this.exitBtn.TabIndex = 4;
      this.exitBtn.Text = "Izlaz";
      // 
      // txtGodina
      // 
      this.txtGodina.Location = new System.Drawing.Point(331, 5);
      this.txtGodina.Name = "txtGodina";
      this.txtGodina.Size = new System.Drawing.Size(53, 26);
      this.txtGodina.TabIndex = 0;
      this.txtGodina.Text = "";
      // 
      // KontoList
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
      this.ClientSize = new System.Drawing.Size(551, 573);
      this.Controls.Add(this.myGridView1);
      this.Controls.Add(this.printBtn);
      this.Controls.Add(this.exitBtn);
      this.Controls.Add(this.txtGodina);
      this.Controls.Add(this.lblNaslov);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "KontoList";
      this.helpProvider.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      // Grid binding waits for Load, so it runs after DefineControl and the rest of the
      // constructor.
      this.Load += new System.EventHandler(this.KontoList_Load);
      ((System.ComponentModel.ISupportInitialize)(this.myGridView1)).EndInit();
      this.ResumeLayout(false);

    }
    [STAThread]
    public static DialogResult Run()  
    {
      KontoList kl = new KontoList();
      // Blocks until the dialog closes and returns the result it closed with.
      return kl.ShowDialog();
    }
    /// <summary>
    /// ColArray set here also fixes the report columns, because printBtn_Click reuses it. Changing
    /// the grid columns changes the printout.
    /// </summary>
    private void KontoList_Load(object sender, System.EventArgs e) {
       myGridView1.DataSource = tView;
       myGridView1.ColArray=new string[] {"ID_D","NAZIV"};
    }
    private void printBtn_Click(object sender, EventArgs e)
    {
      StandardReport  sr = new StandardReport();
      sr.dataView = tView;
      sr.Naslov.Text = "Plan aktivnosti" ;
      // The year text is inserted as typed, with no check that it is a number.
      sr.pNaslov.Text = "Plan aktivnosti za godinu :  " + txtGodina.Text + ". ";
      sr.Columns = myGridView1.ColArray;
      // Any Mod value other than Preview sends the report straight to the printer.
      if(printBtn.Mod==PrinterModEnum.Preview) sr.Preview();
      else sr.Print();
    }
  }  // End KontoList class
} // End Altetro
