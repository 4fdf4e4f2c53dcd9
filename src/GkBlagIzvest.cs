/*
 * Shows a cash-register or current-account report for a chosen period. When focus leaves the
 * header panel, Glava_Leave loads the account's GkKontaStavka postings up to the end date. It sums
 * the postings before PoDat into an opening balance, and fills receipts, payments and a running
 * balance into the grid for the rest. Vrsta picks the account and the title, and Load sets it to
 * "100" and binds the grid. The print button passes the whole form to GkBlagIzvesRep, which reads
 * these public controls and Donos, so a printout reflects the last query.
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
public class GkBlagIzvest : Form
  {
    private IContainer components;
    protected Panel Glava;
    public Label Naslov;
    private Label label1;
    public DateEdit PoDat;
    public DateEdit ZaDat;
    public myGridView Grid;
    private PrintBtn printBtn1;
    private ExitBtn exitBtn1;
    private MyToolTip myToolTip1;
    private Panel panel2;
    private Label label2;
    public NumEdit Primitak;
    public NumEdit Izdatak;
    private HelpProvider helpProvider1;
    private TGk tGk;
    /// <summary>
    /// The grid binds to this view, and Glava_Leave leaves its RowFilter on rows from PoDat onward.
    /// </summary>
    public DataView Gk;

    /// <summary>
    /// Opening balance of all postings before PoDat, recomputed by each Glava_Leave and read by the
    /// report.
    /// </summary>
    private double donos;

    private string vrsta = "100";
    /// <summary>
    /// Account code that each row's Duguje and Zaduzuje are compared with; the Vrsta setter
    /// replaces it.
    /// </summary>
    public string bKonto = User.Kpl[6];

    public GkBlagIzvest()
    {
      tGk = new TGk();
      Gk = new DataView(tGk.Table);
      // These columns are filled row by row in Glava_Leave, not by the query.
      string[] kol = { "Primitak", "Izdatak", "Stanje" };
      Data.AddTableColumns(tGk.Table, kol);

      InitializeComponent();

      this.Text = "Udružbeni sustav - " + User.Naziv + " - Glavna knjiga - Izvještaj blagajne";
      helpProvider1.HelpNamespace = User.WebHelp + "#_Izvještaj_o_poslovanju";

      PoDat.Value = DateTime.Now;
      ZaDat.Value = DateTime.Now;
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
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      this.Glava = new System.Windows.Forms.Panel();
      this.Naslov = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.panel2 = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.Izdatak = new Altetro.NumEdit();
      this.Primitak = new Altetro.NumEdit();
      this.Grid = new Altetro.myGridView();
      this.PoDat = new Altetro.DateEdit();
      this.ZaDat = new Altetro.DateEdit();
      this.printBtn1 = new Altetro.PrintBtn();
      this.exitBtn1 = new Altetro.ExitBtn();
      this.myToolTip1 = new Altetro.MyToolTip(this.components);
      this.Glava.SuspendLayout();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.SuspendLayout();
      // 
      // Glava
      // 
      this.Glava.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.Glava.Controls.Add(this.Naslov);
      this.Glava.Controls.Add(this.PoDat);
      this.Glava.Controls.Add(this.ZaDat);
      this.Glava.Controls.Add(this.label1);
      this.Glava.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Glava.Location = new System.Drawing.Point(0, 0);
      this.Glava.Name = "Glava";
      this.Glava.Size = new System.Drawing.Size(728, 80);
      this.Glava.TabIndex = 0;
      this.Glava.Text = "panel1";
      this.Glava.Leave += new System.EventHandler(this.Glava_Leave);
      // 
      // Naslov
      // 
      this.Naslov.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.Naslov.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Naslov.Location = new System.Drawing.Point(-1, 9);
      this.Naslov.Name = "Naslov";
      this.Naslov.Size = new System.Drawing.Size(727, 25);
      this.Naslov.TabIndex = 0;
      this.Naslov.Text = "Izvještaj blagajne";
      this.Naslov.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.myToolTip1.SetToolTip(this.Naslov, "Promjena: Izvještaj blagajne/Poslovanje po računu");
      this.Naslov.Click += new System.EventHandler(this.GkBlagIzvest_Click);
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Location = new System.Drawing.Point(0, 42);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(722, 22);
      this.label1.TabIndex = 1;
      this.label1.Text = "Period:  od - do";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.label2);
      this.panel2.Controls.Add(this.Izdatak);
      this.panel2.Controls.Add(this.Primitak);
      this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.panel2.Location = new System.Drawing.Point(0, 480);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(728, 24);
      this.panel2.TabIndex = 2;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(420, 1);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(80, 23);
      this.label2.TabIndex = 0;
      this.label2.Text = "Ukupno:";
      // 
      // Izdatak
      // 
      this.Izdatak.DisplayMask = Udf.NumDispFormat;
      this.Izdatak.Location = new System.Drawing.Point(606, 0);
      this.Izdatak.MaxLength = 13;
      this.Izdatak.Name = "Izdatak";
      this.Izdatak.Size = new System.Drawing.Size(130, 26);
      this.Izdatak.TabIndex = 2;
      this.Izdatak.TabStop = false;
      this.Izdatak.Text = "0.00";
      this.Izdatak.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.Izdatak.Value = 0;
      // 
      // Primitak
      // 
      this.Primitak.DisplayMask = Udf.NumDispFormat;
      this.Primitak.Location = new System.Drawing.Point(506, 0);
      this.Primitak.MaxLength = 13;
      this.Primitak.Name = "Primitak";
      this.Primitak.Size = new System.Drawing.Size(130, 26);
      this.Primitak.TabIndex = 1;
      this.Primitak.TabStop = false;
      this.Primitak.Text = "0.00";
      this.Primitak.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.Primitak.Value = 0;
      // 
      // Grid
      // 
      this.Grid.AdjustWidth = 0;
      this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
      this.Grid.ColArray = null;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.Grid.ColumnHeadersHeight = 24;
      this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
      this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.Grid.EnableHeadersVisualStyles = false;
      this.Grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Grid.Location = new System.Drawing.Point(1, 80);
      this.Grid.Name = "Grid";
      this.Grid.ReadOnly = true;
      this.Grid.RowHeadersVisible = false;
      this.Grid.RowHeadersWidth = 25;
      this.Grid.RowTemplate.Height = 24;
      this.Grid.Size = new System.Drawing.Size(727, 400);
      this.Grid.TabIndex = 1;
      this.Grid.TabStop = false;
      // 
      // PoDat
      // 
      this.PoDat.Day = 1;
      this.PoDat.Flags = 65536;
      this.PoDat.Location = new System.Drawing.Point(292, 40);
      this.PoDat.Month = 1;
      this.PoDat.Name = "PoDat";
      this.PoDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.PoDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.PoDat.Size = new System.Drawing.Size(97, 29);
      this.PoDat.TabIndex = 3;
      this.PoDat.Text = "  /  /    ";
      this.PoDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.PoDat.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
      this.PoDat.Year = 2000;
      // 
      // ZaDat
      // 
      this.ZaDat.Day = 1;
      this.ZaDat.Flags = 65536;
      this.ZaDat.Location = new System.Drawing.Point(446, 40);
      this.ZaDat.Month = 1;
      this.ZaDat.Name = "ZaDat";
      this.ZaDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.ZaDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.ZaDat.Size = new System.Drawing.Size(98, 29);
      this.ZaDat.TabIndex = 4;
      this.ZaDat.Text = "  /  /    ";
      this.ZaDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.ZaDat.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
      this.ZaDat.Year = 2000;
      // 
      // printBtn1
      // 
      this.printBtn1.BackColor = System.Drawing.SystemColors.Control;
      this.printBtn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.printBtn1.Location = new System.Drawing.Point(136, 520);
      this.printBtn1.Mod = 0;
      this.printBtn1.Name = "printBtn1";
      this.printBtn1.PreviewText = "Pregled";
      this.printBtn1.PrintText = "Ispis";
      this.printBtn1.Simplex = false;
      this.printBtn1.Size = new System.Drawing.Size(120, 30);
      this.printBtn1.TabIndex = 3;
      this.printBtn1.Text = "Ispis";
      this.printBtn1.Click += new System.EventHandler(this.printBtn1_Click);
      // 
      // exitBtn1
      // 
      this.exitBtn1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.exitBtn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.exitBtn1.Location = new System.Drawing.Point(481, 520);
      this.exitBtn1.Name = "exitBtn1";
      this.exitBtn1.Size = new System.Drawing.Size(120, 30);
      this.exitBtn1.TabIndex = 4;
      this.exitBtn1.Text = "Izlaz";
      // 
      // myToolTip1
      // 
      this.myToolTip1.AutomaticDelay = 6000;
      this.myToolTip1.AutoPopDelay = 60000;
      this.myToolTip1.InitialDelay = 10;
      this.myToolTip1.IsBalloon = true;
      this.myToolTip1.ReshowDelay = 10;
      // 
      // GkBlagIzvest
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
      this.ClientSize = new System.Drawing.Size(728, 566);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.Glava);
      this.Controls.Add(this.printBtn1);
      this.Controls.Add(this.exitBtn1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "GkBlagIzvest";
      this.helpProvider1.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Udružbeni sustav - Glavna knjiga - Izvještaj blagajne";
      this.Load += new System.EventHandler(this.GkBlagIzvest_Load);
      this.Glava.ResumeLayout(false);
      this.Glava.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.ResumeLayout(false);

    }
    
    public double Donos
    {
      get
      {
        return donos;
      }

      set
      {
        donos = value;
      }
    }

    [STAThread]
    public static DialogResult Run()
    {
      GkBlagIzvest form = new GkBlagIzvest();
      return form.ShowDialog();
    }

    private void GkBlagIzvest_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// "100" selects the cash-register title and User.Kpl[6], and any other value selects the
    /// current-account title and User.Kpl[7]. Either way the window caption is rebuilt from the new
    /// title.
    /// </summary>
    public string Vrsta
    {

      get
      {
        return vrsta;
      }
      set
      {
        vrsta = value;
        if (vrsta == "100")
        {
          this.Naslov.Text = "Izvještaj blagajne";
          bKonto = User.Kpl[6];
        }
        else
        {
          this.Naslov.Text = "Poslovanje po tekućem računu";
          bKonto = User.Kpl[7];
        }
        this.Text = "Udružbeni sustav - " + User.Naziv + " - Glavna knjiga - " + this.Naslov.Text;
      }
    }

    private void GkBlagIzvest_Load(object sender, EventArgs e)
    {
      // Runs on every load, so a Vrsta assigned before ShowDialog is replaced by "100".
      Vrsta = "100";
      Grid.DataSource = Gk;
      Grid.AdjustWidth = 2;
      Grid.ColArray = new string[] { "Datum", "BrojKontrol", "Opis", "Partner", "Primitak", "Izdatak", "Stanje" };
      Grid.ArageSumary(panel2);
      Grid.ExitTo = printBtn1;
    }

    /// <summary>
    /// Creates the parameter through the command itself, so the code doesn't depend on a particular
    /// database provider.
    /// </summary>
    private static void DodajParametar(DbCommand cmd, string ime, object vrijednost)
    {
      DbParameter p = cmd.CreateParameter();
      p.ParameterName = ime;
      p.Value = vrijednost;
      cmd.Parameters.Add(p);
    }

    public void Glava_Leave(object sender, EventArgs e)
    {
      // Moving focus to the exit button skips the query, so leaving the panel to close the form
      // does not reload data.
      if (exitBtn1.Focused)
        return;
      // Keeps the characters from index 6 on, the year part of ZaDat's date mask.
      string godina = ZaDat.Text.Substring(6);

      StringBuilder sqlb = new StringBuilder(CommandStrings.Select);
      sqlb.Append("Datum, BrojKontrol, Opis, Partner, Duguje, Zaduzuje, KontoId, KntPartId, Avans ");
      sqlb.Append("FROM GkKontaStavka ");
      // Starts at no lower date because postings before PoDat are needed for the opening balance.
      sqlb.Append("WHERE  Godina <= @godina  and  Datum <= @zaDat ");
      sqlb.Append("AND   (Duguje = @konto1 OR  Zaduzuje = @konto2) ");
      sqlb.Append("ORDER  BY DATUM, BrojKontrol ");

      DbCommand cmd = tGk.Da.SelectCommand;
      cmd.CommandText = sqlb.ToString();
      cmd.Parameters.Clear();
      DodajParametar(cmd, "@godina", godina);
      DodajParametar(cmd, "@zaDat", ZaDat.Value);
      DodajParametar(cmd, "@konto1", bKonto);
      DodajParametar(cmd, "@konto2", bKonto);
      // Fill adds to existing rows, so the previous query's rows are removed first.
      if (tGk.Table.Rows.Count > 0)
        tGk.Table.Clear();
      tGk.Da.Fill(tGk.Table);

      // DataView filter expressions take dates between # signs in invariant month/day/year form;
      // this view shows only rows before PoDat.
      Gk.RowFilter = "Datum < #" + PoDat.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "#";

      // A row crediting the account (Zaduzuje) adds to Donos and one debiting it (Duguje)
      // subtracts; a row matching both nets to zero.
      Donos = 0;
      foreach (DataRowView r in Gk)
      {
        double iznos = Convert.ToDouble(r["Avans"]);
        if (r["Zaduzuje"].ToString().Trim() == bKonto)
          Donos += iznos;
        if (r["Duguje"].ToString().Trim() == bKonto)
          Donos -= iznos;
      }

      // Rows from PoDat on get a running balance in Stanje, e.g. Donos 100, a receipt of 50 gives
      // 150, then a payment of 30 gives 120.
      Gk.RowFilter = "Datum >= #" + PoDat.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "#";
      double ukPrimitak = 0;
      double ukIzdatak = 0;
      foreach (DataRowView r in Gk)
      {
        double iznos = Convert.ToDouble(r["Avans"]);
        r.BeginEdit();

        if (r["Zaduzuje"].ToString().TrimEnd() == bKonto)
        {
          r["Primitak"] = iznos;
          ukPrimitak += iznos;
        }

        if (r["Duguje"].ToString().TrimEnd() == bKonto)
        {
          r["Izdatak"] = iznos;
          ukIzdatak += iznos;
        }
        r["Stanje"] = Donos + ukPrimitak - ukIzdatak;

        r.EndEdit();
      }

      // Making a cell in the last row current scrolls the grid to the bottom; clearing it
      // afterwards leaves no cell selected.
      if (Gk.Count > 0)
        Grid.CurrentCell = Grid[0, Gk.Count - 1];

      Grid.CurrentCell = null;
      Primitak.Value = ukPrimitak;
      Izdatak.Value = ukIzdatak;


    }

    private void printBtn1_Click(object sender, EventArgs e)
    {
      // The report reads the form's values when it is constructed, so it should follow a query. A
      // PDF is written after both preview and print.
      GkBlagIzvesRep rep = new GkBlagIzvesRep(this);
      if (printBtn1.Mod == PrinterModEnum.Preview)
        rep.Preview();
      else
        rep.Print();
      rep.CreatePdfFile();
    }
  }
}
