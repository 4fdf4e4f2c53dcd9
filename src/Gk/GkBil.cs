using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
// ------------------------------------------------------------------------
/// <summary>
/// Bilanca: promet i saldo konta iz glavne knjige za razdoblje, po klasama (prva znamenka konta).
/// </summary>
public class GkBil : Form
{
private Label lOd;
private Label lDo;
public DateEdit PoDat;
public DateEdit ZaDat;
private myGridView Grid;
private PrintBtn bIspis;
private ExitBtn bIzlaz;

private DataTable tBil;
public DataView Bilanca;
// ---------------------------------------------------------------------
public GkBil()
{
tBil = new DataTable();
Bilanca = new DataView(tBil);
InitializeComponent();
Text = "Bilanca " + User.Naziv;
// The period defaults to the whole of User.Godina.
PoDat.Value = new DateTime(User.Godina,1,1);
ZaDat.Value = new DateTime(User.Godina,12,31);
// Printing is enabled only when User.Valid is set.
bIspis.Enabled = User.Valid;
}
// ---------------------------------------------------------------------
private void InitializeComponent()
{
this.lOd = new System.Windows.Forms.Label();
this.lDo = new System.Windows.Forms.Label();
this.PoDat = new Altetro.DateEdit();
this.ZaDat = new Altetro.DateEdit();
this.Grid = new Altetro.myGridView();
this.bIspis = new Altetro.PrintBtn();
this.bIzlaz = new Altetro.ExitBtn();
((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
this.SuspendLayout();

this.lOd.Location = new System.Drawing.Point(12, 15);
this.lOd.Size = new System.Drawing.Size(70, 20);
this.lOd.Text = "Od datuma";
this.PoDat.Location = new System.Drawing.Point(85, 12);
this.PoDat.Size = new System.Drawing.Size(100, 20);
this.PoDat.TabIndex = 0;
this.lDo.Location = new System.Drawing.Point(200, 15);
this.lDo.Size = new System.Drawing.Size(70, 20);
this.lDo.Text = "do datuma";
this.ZaDat.Location = new System.Drawing.Point(273, 12);
this.ZaDat.Size = new System.Drawing.Size(100, 20);
this.ZaDat.TabIndex = 1;
this.ZaDat.Leave += new System.EventHandler(this.ZaDat_Leave);

this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
this.Grid.Location = new System.Drawing.Point(12, 42);
this.Grid.Size = new System.Drawing.Size(660, 340);
this.Grid.ReadOnly = true;
this.Grid.AllowUserToAddRows = false;
this.Grid.TabIndex = 2;
this.Grid.ExitTo = this.bIspis;

this.bIspis.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
this.bIspis.Location = new System.Drawing.Point(12, 392);
this.bIspis.Size = new System.Drawing.Size(120, 30);
this.bIspis.Mod = 1;
this.bIspis.TabIndex = 3;
this.bIspis.Click += new System.EventHandler(this.bIspis_Click);

this.bIzlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
this.bIzlaz.Location = new System.Drawing.Point(552, 392);
this.bIzlaz.Size = new System.Drawing.Size(120, 30);
this.bIzlaz.TabIndex = 4;
this.bIzlaz.Text = "Izlaz";

this.ClientSize = new System.Drawing.Size(684, 432);
this.Controls.Add(this.lOd);
this.Controls.Add(this.PoDat);
this.Controls.Add(this.lDo);
this.Controls.Add(this.ZaDat);
this.Controls.Add(this.Grid);
this.Controls.Add(this.bIspis);
this.Controls.Add(this.bIzlaz);
this.StartPosition = FormStartPosition.CenterScreen;
((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
this.ResumeLayout(false);
}
// ---------------------------------------------------------------------
[STAThread]
public static DialogResult Run()
{
GkBil form = new GkBil();
return form.ShowDialog();
}
// ---------------------------------------------------------------------
/// <summary>
/// Duguje i potrazuje svakog konta u razdoblju; klasa je prva znamenka konta.
/// </summary>
public void Ucitaj()
{
// Each GK row counts twice: debit on SIFRAD and credit on SIFRAP. A row 1000/2200 of 50 gives 1000
// a balance of +50 and 2200 a balance of -50. UNION ALL keeps equal rows, and the CASTs keep both
// branches the same type. BETWEEN includes both end dates. The LEFT JOIN keeps kontos missing from
// KONTO, with a null OPIS, and MAX lets OPIS stand outside GROUP BY.
string sql = "SELECT SUBSTRING(X.KONTO FROM 1 FOR 1) AS KLASA, X.KONTO, MAX(K.OPIS) AS OPIS, "
  + "SUM(X.DUG) AS DUGUJE, SUM(X.POT) AS POTRAZUJE, SUM(X.DUG) - SUM(X.POT) AS SALDO "
  + "FROM (SELECT SIFRAD AS KONTO, IZNOS AS DUG, CAST(0 AS NUMERIC(15,2)) AS POT FROM GK WHERE DATUM BETWEEN @PoDat AND @ZaDat AND SIFRAD <> '' "
  + "UNION ALL SELECT SIFRAP, CAST(0 AS NUMERIC(15,2)), IZNOS FROM GK WHERE DATUM BETWEEN @PoDat AND @ZaDat AND SIFRAP <> '') X "
  + "LEFT JOIN KONTO K ON K.SIFRA = X.KONTO "
  + "GROUP BY 1, 2 ORDER BY 2";
FbCommand cmd = new FbCommand(sql, Data.Connection);
cmd.Parameters.AddWithValue("@PoDat", PoDat.Value);
cmd.Parameters.AddWithValue("@ZaDat", ZaDat.Value);
// Without Clear, Fill would append to the previous result.
tBil.Clear();
new FbDataAdapter(cmd).Fill(tBil);
Grid.DataSource = Bilanca;
Grid.ColArray = new string[] { "KLASA", "KONTO", "OPIS", "DUGUJE", "POTRAZUJE", "SALDO" };
}
// ---------------------------------------------------------------------
private void ZaDat_Leave(object sender, EventArgs e)
{
// No load is done while bIzlaz holds focus.
if( bIzlaz.Focused ) return;
Ucitaj();
if( Bilanca.Count == 0 ) Javi.Poruka("Nema knjiženja u razdoblju.");
}
// ---------------------------------------------------------------------
private void bIspis_Click(object sender, EventArgs e)
{
GkBilRep rep = new GkBilRep(this);
if( bIspis.Mod == PrinterModEnum.Preview ) rep.Preview();
else                  rep.Print();
// A PDF is written after both preview and print.
rep.CreatePdfFile();
}
} // End class GkBil

// ========================================================================

public class GkBilRep : StandardReport
{
public GkBilRep(GkBil frm)
{
// For example "Bilanca 20240101-20241231" inside the archive folder.
PdfFilePath = Udf.GetArhivaDir("Bilanca") + "Bilanca " + frm.PoDat.Value.ToString("yyyyMMdd") + "-" + frm.ZaDat.Value.ToString("yyyyMMdd");
dataView = frm.Bilanca;
Naslov.Text = "Bilanca";
pNaslov.Text = "od " + frm.PoDat.Text + " do " + frm.ZaDat.Text;
Columns = new string[] { "KLASA", "KONTO", "OPIS", "DUGUJE", "POTRAZUJE", "SALDO" };
}
} // End class GkBilRep
}
