/*
 * Moves records from an old code to a new one in database tables, limited to entries dated on or
 * before the date in the date box. The user enters the old code, the new code and the date.
 * txtStKonta_Validating rejects an old code found in v_prekoiz for that date. btnProcesiraj_Click
 * checks the new code, runs two updates on rmkonsst and, when asked, one on rmblzn, writing each
 * changed-row count to the list box. The field datum keeps the date loaded at start, so that
 * moving the date later disables the organization-level option.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Altetro
{  
  public class Prekontiranje : Form  
  {
    private System.ComponentModel.IContainer components;
    private Panel panel1;
    private Label lblNaslov;
    private ExitBtn btnIzlaz;
    private ProcesBtn btnProcesiraj;
    private TextBox txtStKonta;
    private Label label2;
    private TextBox txtStKontaNovi;
    private Label label3;
    private ListBox lstLog;
    private DateEdit deDtUnosa;
    private Label label5;
    private CheckBox chkStariStranka;
    private CheckBox chkOrganizacija;
    private HelpProvider pHelpProvider;
    /// <summary>
    /// One string is reused for every statement, and each handler overwrites it before running it.
    /// </summary>
    private string sSql;
    /// <summary>
    /// The constructor replaces this with the loaded date, and deDtUnosa_Leave compares later edits
    /// against it.
    /// </summary>
    private DateTime datum = DateTime.Now;  
    public Prekontiranje() 
    {  
      // Controls must be created first because the following lines write to pHelpProvider and
      // deDtUnosa.
      DefinirajKontrole();
      this.Text =  "  " + User.Naziv + "  Možete ispraviti grešku";
      pHelpProvider.HelpNamespace = User.WebHelp + @"Kon_pre.htm";
      sSql = @"insert ignore into rmkons (id_d,naziv) select * from v_prekoiz where length(dt)=length(datum);";
      // The value read by this statement becomes the date box text; the next line copies the
      // control's Value into datum as the reference date.
      deDtUnosa.Text = Data.ReadStringValue(sSql);  
      datum = deDtUnosa.Value;  
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #region Windows Form Designer generated code
    private void DefinirajKontrole() {
      // Dispose releases this container when the form is disposed.
      components = new System.ComponentModel.Container();
      lblNaslov = new System.Windows.Forms.Label();
      panel1 = new System.Windows.Forms.Panel();
      chkOrganizacija = new CheckBox();
      chkStariStranka = new CheckBox();
      deDtUnosa = new DateEdit();
      label5 = new System.Windows.Forms.Label();
      txtStKontaNovi = new System.Windows.Forms.TextBox();
      label3 = new System.Windows.Forms.Label();
      txtStKonta = new System.Windows.Forms.TextBox();
      label2 = new System.Windows.Forms.Label();
      lstLog = new System.Windows.Forms.ListBox();
      pHelpProvider = new HelpProvider();
      btnIzlaz = new ExitBtn();
      btnProcesiraj = new ProcesBtn();
      panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblNaslov
      // 
      this.lblNaslov.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblNaslov.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.lblNaslov.Location = new System.Drawing.Point(0, 1);
      this.lblNaslov.Name = "lblNaslov";
      this.lblNaslov.Size = new System.Drawing.Size(544, 41);
      this.lblNaslov.TabIndex = 0;
      this.lblNaslov.Text = "Korekcija datuma unosa ";
      this.lblNaslov.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.chkOrganizacija);
      this.panel1.Controls.Add(this.chkStariStranka);
      this.panel1.Controls.Add(this.deDtUnosa);
      this.panel1.Controls.Add(this.label5);
      this.panel1.Controls.Add(this.txtStKontaNovi);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Controls.Add(this.txtStKonta);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Location = new System.Drawing.Point(0, 40);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(544, 192);
      this.panel1.TabIndex = 1;
      // 
      // chkOrganizacija
      // 
      this.chkOrganizacija.AutoSize = true;
      this.chkOrganizacija.Location = new System.Drawing.Point(95, 161);
      this.chkOrganizacija.Name = "chkOrganizacija";
      this.chkOrganizacija.Size = new System.Drawing.Size(285, 23);
      this.chkOrganizacija.TabIndex = 7;
      // Both check boxes are left out of the tab order, so tabbing moves only through the date and
      // the two code boxes.
      this.chkOrganizacija.TabStop = false;
      this.chkOrganizacija.Text = "Ispravke pogrešaka na nivou organizacije";
      this.chkOrganizacija.UseVisualStyleBackColor = true;
      // 
      // chkStariStranka
      // 
      this.chkStariStranka.AutoSize = true;
      this.chkStariStranka.Location = new System.Drawing.Point(95, 130);
      this.chkStariStranka.Name = "chkStariStranka";
      this.chkStariStranka.Size = new System.Drawing.Size(356, 23);
      this.chkStariStranka.TabIndex = 6;
      this.chkStariStranka.TabStop = false;
      this.chkStariStranka.Text = "Zatvaraju se otvorene stavke za stari kod? (ako nije drugačije naznačeno u polju ispod)";
      this.chkStariStranka.UseVisualStyleBackColor = true;
      // 
      // deDtUnosa
      // 
      this.deDtUnosa.Day = 1;
      this.deDtUnosa.Flags = 0;
      this.deDtUnosa.Location = new System.Drawing.Point(289, 14);
      this.deDtUnosa.Month = 1;
      this.deDtUnosa.Name = "deDtUnosa";
      this.deDtUnosa.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.deDtUnosa.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.deDtUnosa.Size = new System.Drawing.Size(110, 26);
      this.deDtUnosa.TabIndex = 1;
      this.deDtUnosa.Text = "1.1.2000.";
      this.deDtUnosa.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.deDtUnosa.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
      this.deDtUnosa.Year = 2000;
      // Leaving the date box decides again whether the organization-level option may be used.
      this.deDtUnosa.Leave += new System.EventHandler(this.deDtUnosa_Leave);
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(121, 16);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(152, 23);
      this.label5.TabIndex = 0;
      this.label5.Text = "Datum unosa pokreta više od:";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // txtStKontaNovi
      // 
      this.txtStKontaNovi.Location = new System.Drawing.Point(289, 94);
      this.txtStKontaNovi.Name = "txtStKontaNovi";
      this.txtStKontaNovi.Size = new System.Drawing.Size(110, 26);
      this.txtStKontaNovi.TabIndex = 5;
      this.txtStKontaNovi.Text = "";
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(144, 96);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(127, 23);
      this.label3.TabIndex = 4;
      this.label3.Text = "Stariji kod prenesi u:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // txtStKonta
      // 
      this.txtStKonta.Location = new System.Drawing.Point(289, 54);
      this.txtStKonta.Name = "txtStKonta";
      this.txtStKonta.Size = new System.Drawing.Size(110, 26);
      this.txtStKonta.TabIndex = 3;
      this.txtStKonta.Text = "";
      // Validating is used rather than Leave so that a rejected code can keep focus by cancelling
      // the event.
      this.txtStKonta.Validating += new System.ComponentModel.CancelEventHandler(this.txtStKonta_Validating);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(60, 56);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(211, 23);
      this.label2.TabIndex = 2;
      this.label2.Text = "Stari kod (vrstite koliko god želite):";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lstLog
      // 
      this.lstLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.lstLog.FormattingEnabled = true;
      this.lstLog.ItemHeight = 19;
      // This is only the starting text of the log; btnProcesiraj_Click clears it once the first
      // update has run.
      this.lstLog.Items.AddRange(new object[] {
                                                "",
                                                "",
                                                "v1 ...Greške se ne prekontiraju! ...nastavite se prosta da ste uradili u v.1.2 verzija",
                                                "",
                                                "",
                                                ""});
      this.lstLog.Location = new System.Drawing.Point(26, 231);
      this.lstLog.Name = "lstLog";
      this.lstLog.Size = new System.Drawing.Size(494, 137);
      this.lstLog.TabIndex = 2;
      // 
      // btnIzlaz
      // 
      this.btnIzlaz.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnIzlaz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnIzlaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.btnIzlaz.Location = new System.Drawing.Point(348, 387);
      this.btnIzlaz.Name = "exitBtn";
      this.btnIzlaz.Size = new System.Drawing.Size(120, 30);
      this.btnIzlaz.TabIndex = 4;
      this.btnIzlaz.Text = "exitBtn";
      this.btnIzlaz.Click += new System.EventHandler(this.btnIzlaz_Click);
      // 
      // btnProcesiraj
      // 
      this.btnProcesiraj.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.btnProcesiraj.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.btnProcesiraj.Location = new System.Drawing.Point(71, 386);
      this.btnProcesiraj.Name = "btnProcesiraj";
      this.btnProcesiraj.Size = new System.Drawing.Size(130, 30);
      this.btnProcesiraj.TabIndex = 3;
      this.btnProcesiraj.Text = "btnProcesiraj";
      this.btnProcesiraj.Click += new System.EventHandler(this.btnProcesiraj_Click);
      // 
      // Prekontiranje
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
      this.ClientSize = new System.Drawing.Size(544, 436);
      this.Controls.Add(this.lblNaslov);
      this.Controls.Add(this.lstLog);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.btnIzlaz);
      this.Controls.Add(this.btnProcesiraj);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.pHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "Prekontiranje";
      this.pHelpProvider.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Prekontiranje";
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      this.ResumeLayout(false);

    }

 
    #endregion
    // -----------------------------------------

    [STAThread]
    public static DialogResult Run()   
    {
      // The using block disposes the form after ShowDialog returns, once its result has been
      // taken.
      using (Prekontiranje pk = new Prekontiranje())
        return pk.ShowDialog();
    }

    /// <summary>
    /// Doubles each single quote so that a value can sit inside a single-quoted SQL literal, so a'b
    /// becomes a''b. Null becomes an empty string, which then matches only empty values in the
    /// statements.
    /// </summary>
    private static string SqlText(string s)
    {
      return s == null ? "" : s.Replace("'", "''");
    }

    private void deDtUnosa_Leave(object sender, EventArgs e)
    {
     // A date later than the loaded one unchecks and locks the organization option, so a hidden
     // tick cannot start step 3. A date on or before it unlocks the option again.
     if (deDtUnosa.Value > datum ) {
        chkOrganizacija.Checked = false;
        chkOrganizacija.Enabled = false;
      }
      else chkOrganizacija.Enabled = true; // uvijek da se resetira ako iz prosle odemo sad

    }
    private void txtStKonta_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
     // With focus on the exit button the check is skipped, so a rejected code does not block
     // closing the form.
     if (btnIzlaz.Focused) return; // i tako će izaći

     // The old code is compared with id_d and with any element of dil, and the date box text is
     // used as datum, all through SqlText.
     sSql =  @"select * from v_prekoiz where id_d='"+ SqlText(txtStKonta.Text) + @"' and '" + SqlText(txtStKonta.Text) + @"' = any(dil) and datum ='" + SqlText(deDtUnosa.Text) + @"'";

    // A positive result counts as the code being found; cancelling keeps focus in the box until
    // the code is changed.
    if(Data.ExecuteReader(sSql) > 0) {
        Javi.Poruka("Ovaj nalog se ne može prekontirati! U njemu postoje pokreti dužni i za stari i za novi konto");
        e.Cancel = true;
      }
    }
    private void btnProcesiraj_Click(object sender, EventArgs e)
    {
      btnIzlaz.Focus();
      int nRet = 0;
      // Unless old open items are to be closed, the new code must have no rows in v_prekonstare
      // dated on or before the date. If one is found the method stops here, before any update
      // runs.
      if(!chkStariStranka.Checked){
        sSql =   @"select * from v_prekonstare  where id_d = '" + SqlText(txtStKontaNovi.Text) + @"' and '" + SqlText(txtStKontaNovi.Text) +  @"' =  any(dil) and datum <= '" + SqlText(deDtUnosa.Text) + @"'";
        nRet = Data.ExecuteReader(sSql);
        if (nRet > 0 ){
          Javi.Poruka(txtStKontaNovi.Text +" ne možemo prepisati ovdje! Za ovaj konto je već postojao stari kod");
          return;
        }
      }
      // 1) stari kod prenosi se u novi
      sSql =    @"Update rmkonsst set id_d='" + SqlText(txtStKontaNovi.Text) + @"' where id_d='" + SqlText(txtStKonta.Text) + @"' and datum <= '" + SqlText(deDtUnosa.Text) + @"'";
      // The value returned by ExecuteCommand is shown in the log as the number of changed rows for
      // step 1.
      nRet = Data.ExecuteCommand(sSql);
      // The log is cleared only at this point, so lines from an earlier run stay until step 1 has
      // run; the blank items space out the entries.
      lstLog.Items.Clear();
      lstLog.Items.Add("");
      lstLog.Items.Add("");
      lstLog.Items.Add("Promijenjeno stavki: " + nRet + " (pokreti " + txtStKonta.Text + " -> " + txtStKontaNovi.Text + ")");
      // Refresh paints the list now, because the next statement runs on the same thread before the
      // window would otherwise repaint.
      lstLog.Refresh();
      // 2) stari kod u otvorenim stavkama
      sSql =    @"Update rmkonsst set dil[bit_length(dil)-16:15]='" + SqlText(txtStKontaNovi.Text) + @"' where dil[bit_length(dil)-16:15]='" + SqlText(txtStKonta.Text) + @"' and datum <= '" + SqlText(deDtUnosa.Text) + @"'";
      // Step 2 runs after step 1 with the same date limit. It changes only the dil slice whose
      // value equals the old code, whatever step 1's count was.
      nRet = Data.ExecuteCommand(sSql);
      lstLog.Items.Add("");
      lstLog.Items.Add("Promijenjeno stavki: " + nRet + " (otvorene stavke " + txtStKonta.Text + " -> " + txtStKontaNovi.Text + ")");
      lstLog.Refresh();

      // 3) ispravke na nivou organizacije
      if (!chkOrganizacija.Checked) return;

      // This step is reached only with the organization option ticked. It compares the stored code
      // after trimming, writes the new code as typed and has no date limit.
      sSql = @"Update rmblzn set ""SIFRAOBVEZNIKA""='" + SqlText(txtStKontaNovi.Text) + @"' where Trim(""SIFRAOBVEZNIKA"")='" + SqlText(txtStKonta.Text) + @"'";
      nRet = Data.ExecuteCommand(sSql);
      // Nothing is logged for this step when no row changed.
      if (nRet > 0) {
        lstLog.Items.Add("");
        lstLog.Items.Add("Ispravljeno na nivou organizacije: " + txtStKonta.Text + " -> " + txtStKontaNovi.Text + ")");
        lstLog.Refresh();
      }
    }

    private void btnIzlaz_Click(object sender, EventArgs e)
    {
      Close();
    }


  } // End Prekontiranje form
} // End Altetro
