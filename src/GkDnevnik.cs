/*
 * Prepares the general-ledger journal for printing. When the header panel is validated,
 * glava_Validated loads every GkKontaStavka posting dated from Pocetak to Kraj, ordered by date
 * and BrojKontrol. It numbers those rows in an added Redni column and tells the user how many
 * pages the journal will take. The print button then builds GkDnevnikRep from the form, which
 * reads Gk and the public controls, previews or prints it, and writes a PDF.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Altetro
{
public class GkDnevnik: Form
  {
    private IContainer components;
    private PrintBtn printBtn1;
    private ExitBtn exitBtn1;
    private Panel glava;
    private Label lGodina;
    private Label lNaslov;
    private Label label1;
    private Label label2;
    public IntEdit Godina;
    public DateEdit Pocetak;
    public DateEdit Kraj;
    private ProgressBar progressBar1;
    public CheckBox prvaStrana;
    private HelpProvider helpProvider1;
    public DataView Gk;
    private TGk tGk;
    /// <summary>
    /// Holds the last report built by the print button.
    /// </summary>
    private GkDnevnikRep izvjestaj;

    public GkDnevnik()
    {
      tGk = new TGk();
      Gk = new DataView(tGk.Table);
      string[] kol = { "Redni" };
      Data.AddTableColumns(tGk.Table, kol);

      InitializeComponent();

      this.Text = "Udružbeni sustav - " + User.Naziv + " - Glavna knjiga - Dokumenti dnevnika";
      helpProvider1.HelpNamespace = User.WebHelp + "#_Dokumenti_dnevnika";

      // Printing is enabled only when User.Valid is true.
      printBtn1.Enabled = User.Valid;
      // If User.Godina is N, the form starts on year N-1 with the range from its first to its last
      // day.
      Godina.Value = User.Godina - 1;
      Pocetak.Text = "01-01-" + Godina.Text;
      Kraj.Text = "31-12-" + Godina.Text;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.printBtn1 = new Altetro.PrintBtn();
      this.exitBtn1 = new Altetro.ExitBtn();
      this.glava = new System.Windows.Forms.Panel();
      this.Godina = new Altetro.IntEdit();
      this.lGodina = new System.Windows.Forms.Label();
      this.lNaslov = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.Pocetak = new Altetro.DateEdit();
      this.Kraj = new Altetro.DateEdit();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.prvaStrana = new System.Windows.Forms.CheckBox();
      this.glava.SuspendLayout();
      this.SuspendLayout();
      // 
      // printBtn1
      // 
      this.printBtn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.printBtn1.BackColor = System.Drawing.SystemColors.Control;
      this.printBtn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.printBtn1.Location = new System.Drawing.Point(49, 180);
      this.printBtn1.Mod = 0;
      this.printBtn1.Name = "printBtn1";
      this.printBtn1.PreviewText = "Pregled";
      this.printBtn1.PrintText = "Ispis";
      this.printBtn1.Simplex = false;
      this.printBtn1.Size = new System.Drawing.Size(120, 30);
      this.printBtn1.TabIndex = 2;
      this.printBtn1.Text = "Ispis";
      this.printBtn1.Click += new System.EventHandler(this.printBtn1_Click);
      // 
      // exitBtn1
      // 
      this.exitBtn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.exitBtn1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.exitBtn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.exitBtn1.Location = new System.Drawing.Point(268, 180);
      this.exitBtn1.Name = "exitBtn1";
      this.exitBtn1.Size = new System.Drawing.Size(120, 30);
      this.exitBtn1.TabIndex = 4;
      this.exitBtn1.Text = "Izlaz";
      // 
      // glava
      // 
      this.glava.Controls.Add(this.Godina);
      this.glava.Controls.Add(this.lGodina);
      this.glava.Controls.Add(this.lNaslov);
      this.glava.Controls.Add(this.label1);
      this.glava.Controls.Add(this.label2);
      this.glava.Controls.Add(this.Pocetak);
      this.glava.Controls.Add(this.Kraj);
      this.glava.Location = new System.Drawing.Point(0, 0);
      this.glava.Name = "Glava";
      this.glava.Size = new System.Drawing.Size(448, 136);
      this.glava.TabIndex = 0;
      this.glava.Validated += new System.EventHandler(this.glava_Validated);
      // 
      // Godina
      // 
      this.Godina.DisplayMask = Udf.IntFormat;
      this.Godina.Location = new System.Drawing.Point(182, 25);
      this.Godina.MaxLength = 13;
      this.Godina.Name = "Godina";
      this.Godina.Size = new System.Drawing.Size(49, 26);
      this.Godina.TabIndex = 0;
      this.Godina.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // lGodina
      // 
      this.lGodina.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lGodina.ForeColor = System.Drawing.Color.Navy;
      this.lGodina.Location = new System.Drawing.Point(2, 26);
      this.lGodina.Name = "lGodina";
      this.lGodina.Size = new System.Drawing.Size(445, 22);
      this.lGodina.TabIndex = 9;
      this.lGodina.Text = "Fiskalna godina:";
      this.lGodina.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lNaslov
      // 
      this.lNaslov.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lNaslov.ForeColor = System.Drawing.Color.Navy;
      this.lNaslov.Location = new System.Drawing.Point(2, 4);
      this.lNaslov.Name = "lNaslov";
      this.lNaslov.Size = new System.Drawing.Size(445, 22);
      this.lNaslov.TabIndex = 10;
      this.lNaslov.Text = "Dokumenti dnevnika";
      this.lNaslov.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(84, 65);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(155, 19);
      this.label1.TabIndex = 11;
      this.label1.Text = "Dokumenti od datuma:";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(86, 102);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(108, 19);
      this.label2.TabIndex = 12;
      this.label2.Text = "Dokumenti do:";
      // 
      // Pocetak
      // 
      this.Pocetak.Flags = 0;
      this.Pocetak.Location = new System.Drawing.Point(244, 62);
      this.Pocetak.Name = "Pocetak";
      this.Pocetak.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.Pocetak.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.Pocetak.Size = new System.Drawing.Size(118, 26);
      this.Pocetak.TabIndex = 1;
      this.Pocetak.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // Kraj
      // 
      this.Kraj.Flags = 0;
      this.Kraj.Location = new System.Drawing.Point(244, 98);
      this.Kraj.Name = "Kraj";
      this.Kraj.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.Kraj.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.Kraj.Size = new System.Drawing.Size(118, 26);
      this.Kraj.TabIndex = 2;
      this.Kraj.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(0, 137);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(448, 8);
      this.progressBar1.TabIndex = 5;
      // 
      // prvaStrana
      // 
      this.prvaStrana.AutoSize = true;
      this.prvaStrana.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.prvaStrana.Location = new System.Drawing.Point(3, 149);
      this.prvaStrana.Name = "prvaStrana";
      this.prvaStrana.Size = new System.Drawing.Size(160, 19);
      this.prvaStrana.TabIndex = 6;
      this.prvaStrana.Text = "Preskoči prvu stranu?";
      this.prvaStrana.UseVisualStyleBackColor = true;
      // 
      // GkDnevnik
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
      this.ClientSize = new System.Drawing.Size(445, 228);
      this.Controls.Add(this.prvaStrana);
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.exitBtn1);
      this.Controls.Add(this.glava);
      this.Controls.Add(this.printBtn1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "GkDnevnik";
      this.helpProvider1.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Udružbeni sustav - Glavna knjiga - Dokumenti dnevnika";
      this.glava.ResumeLayout(false);
      this.glava.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    [STAThread]
    public static DialogResult Run()
    {
      GkDnevnik form = new GkDnevnik();
      return form.ShowDialog();
    }

    private static void DodajParametar(DbCommand cmd, string ime, object vrijednost)
    {
      DbParameter p = cmd.CreateParameter();
      p.ParameterName = ime;
      p.Value = vrijednost;
      cmd.Parameters.Add(p);
    }

    private void glava_Validated(object sender, EventArgs e)
    {
      // Moving focus to the exit button skips the query, so closing the form does not reload the
      // journal.
      if (exitBtn1.Focused)
        return;
      StringBuilder sqlb = new StringBuilder(CommandStrings.Select);
      sqlb.Append("KontaStavkaId, Datum, KntTipDuguje, KonDugSif, KntIraDuguje, KonIraDugSif," +
                  "KntTipZaduzuje, KonZadSif, KntIraZaduzuje, KonIraZadSif, Zaduzarni, Ugovor," +
                  "BrojKontrol, Human, Avans, Opis, KntPartId  ");
      sqlb.Append("FROM GkKontaStavka ");
      sqlb.Append("WHERE Datum >= @pocetak  and Datum <= @kraj ");
      sqlb.Append("ORDER BY Datum, BrojKontrol ");
      DbCommand cmd = tGk.Da.SelectCommand;
      cmd.CommandText = sqlb.ToString();
      cmd.Parameters.Clear();
      DodajParametar(cmd, "@pocetak", Pocetak.Value);
      DodajParametar(cmd, "@kraj", Kraj.Value);
      // Fill adds to existing rows, so the table is emptied first.
      tGk.Table.Clear();
      tGk.Da.Fill(tGk.Table);

      // The loop sets Value from 0 to Count-1, so the bar stops one step short of Maximum.
      progressBar1.Maximum = Gk.Count;
      for (int i = 0; i < Gk.Count; i++)
      {
        progressBar1.Value = i;
        Gk[i].BeginEdit();
        // Redni numbers rows from 1 in view order; the view has no sort or filter here, so that
        // order matches the query's ORDER BY.
        Gk[i]["Redni"] = i + 1;
        Gk[i].EndEdit();
      }

      // 63 entries per page, rounded up, so 126 entries give 2 and 127 give 3.
      int brStr = (Gk.Count + 62) / 63;
      // No page count is reported when the range has no postings.
      if (Gk.Count > 0)
        Javi.Poruka("Dnevnik se štampa na " + brStr + " stranic.");

      // Focus moves to the print button, ready for the next step.
      printBtn1.Focus();
    }

    private void printBtn1_Click(object sender, EventArgs e)
    {
      izvjestaj = new GkDnevnikRep(this);
      if (printBtn1.Mod == PrinterModEnum.Preview)
        izvjestaj.Preview();
      else
        izvjestaj.Print();
      // A PDF is written after both preview and print.
      izvjestaj.CreatePdfFile();
    }
  }
}
