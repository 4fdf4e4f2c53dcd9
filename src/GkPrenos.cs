/*
 * Builds a list of account balances for the year before the one entered, so that each can be
 * carried into the entered year as an opening entry. When focus leaves the top panel, GK_POS
 * joined with GK_KON is loaded into Bilanca. Rows whose balance rounds to zero, or whose account
 * already appears in the loaded GK entries, are removed, and each remaining balance is moved onto
 * one side. After print or preview, saving adds one entry per remaining row to tGk and writes them
 * in a single update. GkPrenosRep prints the same view, and GkGodMenu opens this form and three
 * other yearly dialogs.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Altetro
{
// ------------------------------------------------------------------------
public class GkPrenos : Form
{
private System.ComponentModel.Container components;
private Panel pTop;
public Label pNaslov;
private Label pNaslov1;
public IntEdit lGodina;
public myGridView Grid;
private PrintBtn bIspis;
private ExitBtn bOdustani;
private SaveBtn bSpremi;
private ProgressBar ProgBar;
private HelpProvider hp;

private TBilanca tBil;
public DataView Bilanca;
private DataRowView dr;
private TGk tGk;
private DataView dvGk;
private string PrvaKlasaStr;
private int Godina;
// ---------------------------------------------------------------------
public GkPrenos()
{
tBil = new TBilanca();
string[] fld = new string[] { "Sifra","Mr1","Ms1","Iznos","Povrset","Starikonto" };
Data.AddTableColumns(tBil.Table,fld);

// Dodaj ExtendedProperties
string[] dov = new string[] { "Unit=Povrset", "Dec=2" };
tBil.Table.Columns["Povrset"].ExtendedProperties.Add("myData",dov);

Bilanca = new DataView(tBil.Table);

tGk = new TGk();
dvGk = new DataView(tGk.Table);

InitializeComponent();
Text += User.Naziv;
hp.HelpNamespace = User.WebHelp + "GkTemeljnica.htm#GkPrenos";
// Saving starts out gated by User.Valid, and bIspis_Click sets it from User.Valid again after the
// list is printed.
bSpremi.Enabled = User.Valid;
lGodina.Value = User.Godina;
// This runs once so that Godina, PrvaKlasaStr and the caption match the default year before the
// form is shown; data is loaded only in pTop_Leave.
lGodina_Leave();
}
// ---------------------------------------------------------------------
protected override void Dispose( bool disposing )
{
if( disposing ) if(components != null) components.Dispose();
base.Dispose( disposing );
}
// ---------------------------------------------------------------------
private void InitializeComponent()
{
this.pTop = new System.Windows.Forms.Panel();
this.lGodina = new Altetro.IntEdit();
this.pNaslov = new System.Windows.Forms.Label();
this.pNaslov1 = new System.Windows.Forms.Label();
this.Grid = new Altetro.myGridView();
this.bOdustani = new Altetro.ExitBtn();
this.bSpremi = new Altetro.SaveBtn();
this.ProgBar = new System.Windows.Forms.ProgressBar();
this.bIspis = new Altetro.PrintBtn();
this.hp = new System.Windows.Forms.HelpProvider();
this.pTop.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
this.SuspendLayout();

// pTop
this.pTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
this.pTop.Controls.Add(this.lGodina);
this.pTop.Controls.Add(this.pNaslov);
this.pTop.Controls.Add(this.pNaslov1);
this.pTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
this.pTop.ForeColor = System.Drawing.Color.Navy;
this.pTop.Location = new System.Drawing.Point(0, 0);
this.pTop.Name = "pTop";
this.pTop.Size = new System.Drawing.Size(785, 75);
this.pTop.TabIndex = 0;
this.pTop.Text = "Otvaranje knjige templjnica za tekuću godinu";
this.pTop.Leave += new System.EventHandler(this.pTop_Leave);

// lGodina
this.lGodina.Location = new System.Drawing.Point(408, 35);
this.lGodina.MaxLength = 13;
this.lGodina.Name = "lGodina";
this.lGodina.Size = new System.Drawing.Size(53, 32);
this.lGodina.TabIndex = 2;
this.lGodina.Text = "";
this.lGodina.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

// pNaslov
this.pNaslov.Location = new System.Drawing.Point(1, 36);
this.pNaslov.Name = "pNaslov";
this.pNaslov.Size = new System.Drawing.Size(776, 29);
this.pNaslov.TabIndex = 0;
this.pNaslov.Text = "Popis konta sa svojstvom : zarada i gubitak kao rezultat knjiženja zatvaranje trošk"
                   + "ova i prihoda za";
this.pNaslov.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

// pNaslov1
this.pNaslov1.Location = new System.Drawing.Point(1, 1);
this.pNaslov1.Name = "pNaslov1";
this.pNaslov1.Size = new System.Drawing.Size(776, 35);
this.pNaslov1.TabIndex = 1;
this.pNaslov1.Text = "Ispis popisa konta za prenos zarade i gubitka";
this.pNaslov1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

// Grid
this.Grid.AdjustWidth = 0;
this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
this.Grid.DataMember = "";
this.Grid.Location = new System.Drawing.Point(0, 75);
this.Grid.Name = "Grid";
this.Grid.ReadOnly = true;
this.Grid.Size = new System.Drawing.Size(785, 421);
this.Grid.TabIndex = 1;
this.Grid.TabStop = false;
this.Grid.Leave += new System.EventHandler(this.Grid_Leave);
this.Grid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_CellEnter);

// bOdustani
this.bOdustani.DialogResult = System.Windows.Forms.DialogResult.Cancel;
this.bOdustani.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
this.bOdustani.Location = new System.Drawing.Point(550, 524);
this.bOdustani.Name = "bOdustani";
this.bOdustani.Size = new System.Drawing.Size(120, 30);
this.bOdustani.TabIndex = 3;
this.bOdustani.Text = "Odustani";

// bSpremi
this.bSpremi.Location = new System.Drawing.Point(340, 524);
this.bSpremi.Name = "bSpremi";
this.bSpremi.TabIndex = 5;
this.bSpremi.Text = "Spremi";
this.bSpremi.Click += new System.EventHandler(this.bSpremi_Click);

// ProgBar
this.ProgBar.Location = new System.Drawing.Point(0, 496);
this.ProgBar.Name = "ProgBar";
this.ProgBar.Size = new System.Drawing.Size(785, 8);
this.ProgBar.TabIndex = 6;

// bIspis
this.bIspis.BackColor = System.Drawing.Color.WhiteSmoke;
this.bIspis.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
this.bIspis.Location = new System.Drawing.Point(130, 524);
this.bIspis.Mod = 1;
this.bIspis.Name = "bIspis";
this.bIspis.PreviewText = "Pregled";
this.bIspis.PrintText = "Ispis ...";
this.bIspis.Simplex = false;
this.bIspis.Size = new System.Drawing.Size(120, 30);
this.bIspis.TabIndex = 7;
this.bIspis.Text = "Pregled";
this.bIspis.Click += new System.EventHandler(this.bIspis_Click);

// GkPrenos
this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
this.ClientSize = new System.Drawing.Size(790, 578);
this.Controls.Add(this.bIspis);
this.Controls.Add(this.pTop);
this.Controls.Add(this.Grid);
this.Controls.Add(this.bOdustani);
this.Controls.Add(this.bSpremi);
this.Controls.Add(this.ProgBar);
this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
hp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
this.Name = "GkPrenos";
this.hp.SetShowHelp(this, true);
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = "Spremanje bilance - ";
this.Load += new System.EventHandler(this.GkPrenos_Load);
this.pTop.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
this.ResumeLayout(false);

}
// ---------------------------------------------------------------------
[STAThread]
public static DialogResult Run()
{
GkPrenos form = new GkPrenos();
// bOdustani carries DialogResult.Cancel, so clicking it closes the dialog and Run returns Cancel.
return form.ShowDialog();
}
// ---------------------------------------------------------------------
private void GkPrenos_Load(object sender, EventArgs e)
{
// The view is bound here, but it stays empty until pTop_Leave fills the table.
Grid.DataSource = Bilanca;
Grid.ColArray = new string[] { "Sifra","Mr1","Ms1","Povrset","Iznos" };
Grid.RowHeadersVisible = true;
Grid.ExitTo = bIspis;
}
// ---------------------------------------------------------------------
private void lGodina_Leave()
{
// Godina is always one less than the entered value: entering Y gives Godina Y-1 and PrvaKlasaStr
// "9_" followed by Y-1.
Godina = lGodina.Value -1;
PrvaKlasaStr = "9_" + Godina.ToString();
pNaslov.Text = "Popis konta razreda ( 0 , 1..6 ) sa svojstvom : zarada i gubitak kao rezultat knjiženja zatvaranje troškova i prihoda za " + Godina + ". ;";
pNaslov.Text += "knj..Udruž.tabela G." + lGodina.Text + ".";
}
// ---------------------------------------------------------------------
private void pTop_Leave(object sender, EventArgs e)
{
// Leaving the panel to press Cancel must not start the query and row processing.
if( bOdustani.Focused ) return;
Cursor.Current = Cursors.WaitCursor;

lGodina_Leave();
// This string is a lower bound for A.SIFRA, so the SQL comparison is textual and drops every code
// that sorts before it.
string Prvaklasa = "6_" + (lGodina.Value - 1).ToString();

StringBuilder sb = new StringBuilder("SELECT A.SIFRA,A.IME AS MR1,B.IME AS MS1,SUM(A.P) AS POVRSET,SUM(A.D) AS IZNOS,B.STARIKONTO ");
sb.Append("FROM GK_POS A,GK_KON B ");
sb.Append("WHERE B.LEN=2 ");
sb.Append("AND (B.SIFRA NOT LIKE '0%' OR B.KLASA NOT LIKE '9_%') ");
sb.Append("AND A.GODINA=B.GODINA AND B.AKTIVNO='1' ");
sb.Append("AND A.SIFRA >= '" + Prvaklasa + "' AND (A.SIFRA=B.SIFRA OR B.REFSIFRA=A.SIFRA) ");
// The HAVING clause already drops groups whose debit and credit sums are equal; the loop below
// checks again after rounding.
sb.Append("GROUP BY A.SIFRA,A.IME,B.IME,B.GODINA,B.STARIKONTO HAVING SUM(A.P) - SUM(A.D) <> 0 ORDER BY 1");
tBil.Da.SelectCommand.CommandText = sb.ToString();
// The table is cleared before each refill, so leaving the panel again does not duplicate rows.
if( Bilanca.Count > 0 ) tBil.Table.Clear();
tBil.Da.Fill(tBil.Table);

// Preuzmi postojece GK temeljnice
string gk_sql = new TGk().Da.SelectCommand.CommandText;
// The default select text of TGk ends inside an open quoted literal; the year code is appended to
// a fresh copy of it on each run.
gk_sql += "P" + lGodina.Value.ToString() + "' ";
tGk.Da.SelectCommand.CommandText = gk_sql;
if( dvGk.Count > 0 ) tGk.Table.Clear();
tGk.Da.Fill(tGk.Table);

// If the query returns nothing, there is nothing to carry over, so the form reports this and
// closes.
if( Bilanca.Count == 0 )
   {
   Javi.Poruka(2,"#Greška:::# Ne postoji popis konta za izradu temeljnice!!! ;;Prvo trebate obraditi bilancu za " + Godina + ".");
   Close();
   return;
   }

ProgBar.Maximum = Bilanca.Count;
int cnt = 0;
int i = 0;
// i advances only when a row is kept. A deleted row leaves the DataView, so the same index then
// points at the next row. cnt counts every visit, so it ends at the starting count that was set as
// ProgBar.Maximum.
while( i < Bilanca.Count )
   {
   cnt += 1;
   ProgBar.Value = cnt;
   dr = Bilanca[i];
   // For example, Iznos 150.00 and Povrset 40.25 give 109.75. Rounding to two decimals makes tiny
   // floating remainders count as zero.
   double iznos = Convert.ToDouble(dr["iznos"]) - Convert.ToDouble(dr["povrset"]);
   iznos = Math.Round(iznos,2);
   if( iznos == 0.0 ) { dr.Delete(); continue; }

   // Provjeri da li postoji knjizenje na konto
   string sif = dr["sifra"].ToString();
   // An existing GK entry on this account, on either side, means the account was already carried
   // over, so the row is dropped.
   dvGk.RowFilter = "(SifraD='" + sif + "' OR SifraP='" + sif +"')";
   if( dvGk.Count > 0 ) { dr.Delete(); continue; }

   dr.BeginEdit();
   // The balance is moved onto one side and the other side is zeroed: positive goes to Iznos,
   // negative goes to Povrset as its absolute value.
   if( iznos > 0.0 )
      { dr["iznos"] = iznos; dr["povrset"] = 0; }
   else
      { dr["povrset"] = Math.Abs(iznos); dr["iznos"] = 0; }
   dr["select"] = 0;
   dr.EndEdit();
   i++;
   }
// Every row was removed, so no account is left to carry over.
if( Bilanca.Count == 0 )
   {
   Javi.Poruka(1,"#U redu!!!# Sve temeljnice za " + Godina + ". godinu su upotpunosti prenesene.");
   Close();
   }
Cursor.Current = Cursors.Default;
}
// ---------------------------------------------------------------------
private void Grid_Leave(Object sender,EventArgs e)
{
// Leaving the grid puts the current cell back on the first cell and clears any row filter on
// Bilanca.
Grid.CurrentCell = Grid[0,0];
Bilanca.RowFilter = null;
return;
}
// ---------------------------------------------------------------------
private void dataGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
{
int col = e.ColumnIndex;
// Only entering column 2 or 3 toggles a row; each entry flips both the select flag and the row
// highlight.
if( col != 2 && col != 3 ) return;
if( Bilanca.Count == 0 ) return;
// The grid row index is used as the index into Bilanca, which assumes both show rows in the same
// order.
dr = Bilanca[Grid.CurrentRow.Index];
dr.BeginEdit();
if( Convert.ToInt32(dr["select"]) == 1 )
   {
   Grid.Rows[Grid.CurrentRow.Index].Selected = false;
   dr["select"] = 0;
   }
else
   {
   Grid.Rows[Grid.CurrentRow.Index].Selected = true;
   dr["select"] = 1;
   }
dr.EndEdit();
return;
}
// ---------------------------------------------------------------------
private void bIspis_Click(Object sender, EventArgs e)
{
GkPrenosRep report = new GkPrenosRep(this);
if( bIspis.Mod == PrinterModEnum.Preview ) report.Preview();
else                  report.Print();
// The PDF is written after both preview and print. Saving is enabled only after the list has been
// shown, and only when User.Valid is set.
report.CreatePdfFile();
// The PDF has been written by this point, so saving can be enabled.
bSpremi.Enabled = User.Valid;
bSpremi.Focus();
}
// ---------------------------------------------------------------------
private void bSpremi_Click(Object sender, EventArgs e)
{
// This clears the filter left by the load loop, so the view covers the whole GK table before rows
// are added.
dvGk.RowFilter = null;
// Every row still in Bilanca becomes an entry, whatever its select flag.
foreach( DataRowView dr in Bilanca)
   {
   // This recomputes the amount from the values the load loop rewrote. One side now holds the
   // balance and the other is zero, so the sign chooses debit or credit.
   double iznos = Convert.ToDouble(dr["iznos"]) - Convert.ToDouble(dr["povrset"]);
   iznos = Math.Round(iznos,2);

   string konto = dr["sifra"].ToString().Trim();

   DataRowView ndr = dvGk.AddNew();
   ndr.BeginEdit();
   ndr["szk"] = "00";
   ndr["sifra"] = "PT";
   // Each opening entry is dated 1 January of the entered year.
   ndr["datum"] = new DateTime(lGodina.Value,1,1);
   ndr["refbroj"] = "Prenos otv." + konto + "-" + Godina;
   // A value of 109.75 posts the account as SifraD with 109.75, and -20 posts it as SifraP with
   // 20; zero cannot reach here.
   if( iznos > 0.0 ) ndr["sifrad"] = konto;
   else              ndr["sifrap"] = konto;
   ndr["iznos"] = Math.Abs(iznos);
   ndr["op"] = User.Op;
   ndr.EndEdit();
   }

// A single adapter update writes all the added rows, and then the form closes.
tGk.Da.Update(tGk.Table);
Close();
return;
}
} // End class GkPrenos

// ========================================================================

public class GkPrenosRep : StandardReport
{
/// <summary>
/// This holds the form so the report can read its year text, caption and Bilanca view.
/// </summary>
private GkPrenos Parent;

public GkPrenosRep(GkPrenos frm)
{
Parent = frm;
// The PDF name is a fixed prefix plus the year text, and it is placed in the directory returned
// for "RNO".
string FileName = "NzIstekRep" + Parent.lGodina.Text;
PdfFilePath = Udf.GetArhivaDir("RNO") + FileName;

dataView = Parent.Bilanca;
Naslov.Text = "Popis konta sa svojstvom osnovne knjige";
pNaslov.Text = Parent.pNaslov.Text;
// The report lists the same rows as the grid but leaves out Mr1.
Columns = new string[] {"Sifra","Ms1","Povrset","Iznos"};
}
} // End class GkPrenosRep

// ========================================================================================

public class GkGodMenu : ToolStripMenuItem
{
/// <summary>
/// Setting ReadOnly controls only the first two items; the other two stay enabled.
/// </summary>
private ToolStripMenuItem mOtvaranje,mZatvaranje,mKartice,mDnevnik;
private bool _ReadOnly;
// ---------------------------------------------------------------------
public GkGodMenu()
{
mOtvaranje = new ToolStripMenuItem();
mZatvaranje = new ToolStripMenuItem();
mKartice = new ToolStripMenuItem();
mDnevnik = new ToolStripMenuItem();
this.DropDownItems.AddRange(new ToolStripItem[] { mOtvaranje,mZatvaranje,mKartice,mDnevnik });

Text       = "Godišnja obrada";
mOtvaranje.Text = "Otvaranje proknjižavanja templjnica za novu godinu";
mOtvaranje.Click += new EventHandler(Otvaranje_Click);
mZatvaranje.Text = "Obrada zatvaranja troškova i prihoda i rashoda i temeljnice prenosa dobiti i gubitka";
mZatvaranje.Click += new EventHandler(GkZK_Click);
mKartice.Text = "Stanje kartica glavne knjige";
mKartice.Click += new EventHandler(GkStKar_Click);
mDnevnik.Text = "Dnevnik prethodnih godina";
mDnevnik.Click += new EventHandler(GkArhiva_Click);
return;
}
// ---------------------------------------------------------------------
public bool ReadOnly
{
get { return _ReadOnly; }
set
   {
   _ReadOnly   = value;
   // Only opening and closing change data, so only those two items are disabled in read-only mode.
   mOtvaranje.Enabled = !_ReadOnly;
   mZatvaranje.Enabled = !_ReadOnly;
   return;
   }
}
// ---------------------------------------------------------------------
private void Otvaranje_Click(Object sender, EventArgs e)
{
// Each menu item opens its dialog modally through that class's static Run.
GkPrenos.Run();
}
// ---------------------------------------------------------------------
private void GkZK_Click(Object sender, EventArgs e)
{
GkZatKlasa.Run();
}
// ---------------------------------------------------------------------
private void GkStKar_Click(Object sender, EventArgs e)
{
GkKartice.Run();
}
// ---------------------------------------------------------------------
private void GkArhiva_Click(Object sender, EventArgs e)
{
GkDnevnik.Run();
}
} // End class GkGodMenu
// ===================================================================
} // End namespace Altetro
