/*
 * Shows a ledger card for one account. The user enters an account code and a date range, and
 * leaving the header panel queries every booking that has that code on either side, splits each
 * amount into debit or credit, and keeps a running balance and totals. The constructor loads the
 * account, customer and supplier tables once for lookups, and on load the grid is bound to the
 * result view. The printed report and the XML export both read that same view and the totals
 * fields, so they reflect the last query.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Altetro
 {
  public class GkKonto:Form
  {
   private System.ComponentModel.IContainer components;
   protected Panel Glava;
   public Label Naslov;
   private Label Label1;
   public TextBox KontoId;
   public DateEdit PoDat;
   public DateEdit ZaDat;
	public myGridView Grid;
	private PrintBtn PrintBt;
	private ExitBtn ExitBt;
	private MyToolTip toolTip;
	private Panel Panel7;
	private GkKontoRep gkKontoRpt;
	private HelpProvider helpProvider;
	private Label label33;
	public NumEdit Duguje;
	public NumEdit Potrazuje;
	private ProcesBtn procesBtn1;
	public NumEdit Saldo;
	private TGk tGk;
	public DataView Gk;
	private TKonto tkonto;
	private DataView dtKonto;
	private TKupci tkupci;
	private DataView dtKupci;
	private TDobav tdobav;
	private DataView dtDobav;
	/// <summary>
	/// Last account code taken from KontoId, as returned by Udf.SetLength; the query parameters and
	/// the debit/credit split compare against this value.
	/// </summary>
	public string mKonto;

	public GkKonto()
	{
	//
	// The InitializeComponent() call is required for Windows Forms designer support.
	//
	tGk=new TGk();
	Gk=new DataView(tGk.Table);
	string[] colGk={"Duguje","Potrazuje","Saldo"};
	// Adds the three derived columns before any fill, so the loop in Glava_Leave has somewhere to
	// write the per-row amounts and the running balance.
	Data.AddTableColumns(tGk.Table,colGk);
	tkonto=new TKonto();
	dtKonto=new DataView(tkonto.Table);
	tkonto.Da.Fill(tkonto.Table);
	tkupci=new TKupci();
	dtKupci=new DataView(tkupci.Table);
	tkupci.Da.Fill(tkupci.Table);
	tdobav=new TDobav();
	dtDobav=new DataView(tdobav.Table);
	tdobav.Da.Fill(tdobav.Table);
	InitializeComponent();
	Text="Kartica konta "+User.Naziv;
	helpProvider.HelpNamespace=User.WebHelp+"GkKonto.htm";
	PrintBt.Enabled=User.Valid;
	PrintBt.Mod=1;
	mKonto="";
	PoDat.Text="01.01."+User.Godina;
	ZaDat.Value=DateTime.Now;
	// If the working year is earlier than the current year, the end of the range is clamped to
	// that year's last day; otherwise it stays at today.
	if(ZaDat.Value.Year>User.Godina)ZaDat.Text="31.12."+User.Godina;
	}

		protected override void Dispose( bool disposing )
		{
			if( disposing)
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Glava = new System.Windows.Forms.Panel();
			this.Naslov = new System.Windows.Forms.Label();
			this.KontoId = new System.Windows.Forms.TextBox();
			this.PoDat = new DateEdit();
			this.ZaDat = new DateEdit();
			this.Label1 = new System.Windows.Forms.Label();
			this.Grid = new myGridView();
			this.toolTip = new MyToolTip(this.components);
			this.Panel7 = new System.Windows.Forms.Panel();
			this.Saldo = new NumEdit();
			this.Potrazuje = new NumEdit();
			this.Duguje = new NumEdit();
			this.label33 = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.PrintBt = new PrintBtn();
			this.ExitBt = new ExitBtn();
			this.procesBtn1 = new ProcesBtn();
			this.Glava.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.Panel7.SuspendLayout();
			this.SuspendLayout();
			// 
			// Glava
			// 
			this.Glava.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.Glava.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Glava.Controls.Add(this.Naslov);
			this.Glava.Controls.Add(this.KontoId);
			this.Glava.Controls.Add(this.PoDat);
			this.Glava.Controls.Add(this.ZaDat);
			this.Glava.Controls.Add(this.Label1);
			this.Glava.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Glava.Location = new System.Drawing.Point(0, 0);
			this.Glava.Name = "Glava";
			this.Glava.Size = new System.Drawing.Size(728, 80);
			this.Glava.TabIndex = 0;
			this.Glava.Text = "Temeljnica";
			this.Glava.Leave += new System.EventHandler(this.Glava_Leave);
			// 
			// Naslov
			// 
			this.Naslov.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Naslov.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Naslov.Location = new System.Drawing.Point(8, 9);
			this.Naslov.Name = "Naslov";
			this.Naslov.Size = new System.Drawing.Size(468, 25);
			this.Naslov.TabIndex = 0;
			this.Naslov.Text = "Naslov konta";
			this.Naslov.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// KontoId
			// 
			this.KontoId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
			this.KontoId.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.KontoId.Location = new System.Drawing.Point(483, 4);
			this.KontoId.MaxLength = 10;
			this.KontoId.Name = "KontoId";
			this.KontoId.Size = new System.Drawing.Size(99, 32);
			this.KontoId.TabIndex = 2;
			this.KontoId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.KontoId.Enter += new System.EventHandler(this.KontoId_Enter);
			this.KontoId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KontoId_KeyDown);
			this.KontoId.Leave += new System.EventHandler(this.KontoId_Leave);
			// 
			// PoDat
			// 
			this.PoDat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PoDat.Day = 1;
			this.PoDat.Flags = 65536;
			this.PoDat.Location = new System.Drawing.Point(265, 40);
			this.PoDat.Month = 1;
			this.PoDat.Name = "PoDat";
			this.PoDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.PoDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.PoDat.Size = new System.Drawing.Size(97, 29);
			this.PoDat.TabIndex = 3;
			this.PoDat.Text = "__.__.____.";
			this.PoDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.PoDat.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.PoDat.Year = 2000;
			// 
			// ZaDat
			// 
			this.ZaDat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ZaDat.Day = 1;
			this.ZaDat.Flags = 65536;
			this.ZaDat.Location = new System.Drawing.Point(423, 40);
			this.ZaDat.Month = 1;
			this.ZaDat.Name = "ZaDat";
			this.ZaDat.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.ZaDat.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ZaDat.Size = new System.Drawing.Size(98, 29);
			this.ZaDat.TabIndex = 4;
			this.ZaDat.Text = "__.__.____.";
			this.ZaDat.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ZaDat.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.ZaDat.Year = 2000;
			// 
			// Label1
			// 
			this.Label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Label1.Location = new System.Drawing.Point(229, 42);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(290, 22);
			this.Label1.TabIndex = 1;
			this.Label1.Text = "Podaci o prometu:";
			// 
			// Grid
			// 
			this.Grid.AdjustWidth = 0;
			this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.Grid.ColArray = null;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.ColumnHeadersHeight = 24;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
			this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.Grid.EnableHeadersVisualStyles = false;
			this.Grid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 6000;
			this.toolTip.AutoPopDelay = 60000;
			this.toolTip.InitialDelay = 10;
			this.toolTip.IsBalloon = true;
			this.toolTip.ReshowDelay = 10;
			// 
			// Panel7
			// 
			this.Panel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Panel7.Controls.Add(this.Saldo);
			this.Panel7.Controls.Add(this.Potrazuje);
			this.Panel7.Controls.Add(this.Duguje);
			this.Panel7.Controls.Add(this.label33);
			this.Panel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Panel7.Location = new System.Drawing.Point(0, 480);
			this.Panel7.Name = "Panel7";
			this.Panel7.Size = new System.Drawing.Size(728, 24);
			this.Panel7.TabIndex = 2;
			// 
			// Saldo
			// 
			this.Saldo.DisplayMask = "### ###,###,###.00";
			this.Saldo.Location = new System.Drawing.Point(606, 0);
			this.Saldo.MaxLength = 13;
			this.Saldo.Name = "Saldo";
			this.Saldo.Size = new System.Drawing.Size(80, 26);
			this.Saldo.TabIndex = 3;
			this.Saldo.TabStop = false;
			this.Saldo.Text = "0,00";
			this.Saldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Saldo.Value = 0;
			// 
			// Potrazuje
			// 
			this.Potrazuje.DisplayMask = "### ###,###,###.00";
			this.Potrazuje.Location = new System.Drawing.Point(506, 0);
			this.Potrazuje.MaxLength = 13;
			this.Potrazuje.Name = "Potrazuje";
			this.Potrazuje.Size = new System.Drawing.Size(130, 26);
			this.Potrazuje.TabIndex = 2;
			this.Potrazuje.TabStop = false;
			this.Potrazuje.Text = "0,00";
			this.Potrazuje.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Potrazuje.Value = 0;
			// 
			// Duguje
			// 
			this.Duguje.DisplayMask = "### ###,###,###.00";
			this.Duguje.Location = new System.Drawing.Point(406, 0);
			this.Duguje.MaxLength = 13;
			this.Duguje.Name = "Duguje";
			this.Duguje.Size = new System.Drawing.Size(130, 26);
			this.Duguje.TabIndex = 1;
			this.Duguje.TabStop = false;
			this.Duguje.Text = "0,00";
			this.Duguje.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Duguje.Value = 0;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(320, 1);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(80, 23);
			this.label33.TabIndex = 0;
			this.label33.Text = "Ukupno";
			// 
			// PrintBt
			// 
			this.PrintBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PrintBt.BackColor = System.Drawing.SystemColors.Control;
			this.PrintBt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PrintBt.Location = new System.Drawing.Point(100, 520);
			this.PrintBt.Mod = 0;
			this.PrintBt.Name = "PrintBt";
			this.PrintBt.PreviewText = "Pregled";
			this.PrintBt.PrintText = "Ispis";
			this.PrintBt.Simplex = false;
			this.PrintBt.Size = new System.Drawing.Size(120, 30);
			this.PrintBt.TabIndex = 3;
			this.PrintBt.Text = "Ispis";
			this.PrintBt.Click += new System.EventHandler(this.PrintBt_Click);
			// 
			// ExitBt
			// 
			this.ExitBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ExitBt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ExitBt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ExitBt.Location = new System.Drawing.Point(506, 520);
			this.ExitBt.Name = "ExitBt";
			this.ExitBt.Size = new System.Drawing.Size(120, 30);
			this.ExitBt.TabIndex = 4;
			this.ExitBt.Text = "Povratak";
			// 
			// procesBtn1
			// 
			this.procesBtn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.procesBtn1.BackColor = System.Drawing.Color.Khaki;
			this.procesBtn1.Location = new System.Drawing.Point(309, 520);
			this.procesBtn1.Name = "procesBtn1";
			this.procesBtn1.Size = new System.Drawing.Size(120, 30);
			this.procesBtn1.TabIndex = 11;
			this.procesBtn1.TabStop = false;
			this.procesBtn1.Text = "Snimi XML";
			this.toolTip.SetToolTip(this.procesBtn1, "Čuva sve račune i uplatnice koj su prikazani u gridu");
			this.procesBtn1.Click += new System.EventHandler(this.procesBtn1_Click);
			// 
			// GkKonto
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(728, 566);
			this.Controls.Add(this.procesBtn1);
			this.Controls.Add(this.Panel7);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.Glava);
			this.Controls.Add(this.PrintBt);
			this.Controls.Add(this.ExitBt);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "GkKonto";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "GkKonto";
			this.Load += new System.EventHandler(this.GkKonto_Load);
			this.Glava.ResumeLayout(false);
			this.Glava.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.Panel7.ResumeLayout(false);
			this.Panel7.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static public DialogResult Run()
		{ GkKonto frm=new  GkKonto();
			// ExitBt carries DialogResult.Cancel, so pressing it closes this modal dialog and Run
			// returns Cancel.
			return frm.ShowDialog();
		}


		private void GkKonto_Load(object sender, System.EventArgs e)
		{
			Grid.DataSource=Gk;
			Grid.ColArray=new string[]{"Datum","KnjizenjeId","Opis","Duguje","Potrazuje","Saldo","GkId"};
			Grid.ArageSumary(Panel7);
		}

		private void KontoId_Enter(object sender, System.EventArgs e)
		{
			KontoId.SelectionStart=0;
			KontoId.SelectionLength=10;
		}

		private void KontoId_Leave(object sender, System.EventArgs e)
		{
			// Leaving the field toward the Exit button skips validation, so the form can close
			// without a valid code.
			if(ExitBt.Focused)return;
			if(KontoId.Text!=mKonto)
			{
				mKonto=Udf.SetLength(KontoId.Text,10);
    			// Quotes are doubled so that a code containing an apostrophe still forms a valid
    			// filter expression.
    			dtKonto.RowFilter="Sifra='"+(mKonto ?? "").Replace("'","''")+"'";
                if(dtKonto.Count > 0 )
					Naslov.Text=dtKonto[0]["Naziv"].ToString();
				else
				{
					Javi.Poruka("Pogrešan unos konta "+mKonto+" !");
					KontoId.Focus();
				}
			}
		}

		private void KontoId_KeyDown(object sender, KeyEventArgs e)
 		{	if(e.KeyCode==Keys.F2)KontoId.Text=KontoTrazi.Run(tkonto);
			if(e.KeyCode==Keys.F3)KontoId.Text=User.Kpl[2]+DobTrazi.Run(tdobav);
			if(e.KeyCode==Keys.F4)KontoId.Text=User.Kpl[1]+KupTrazi.Run(tkupci);
		}
		

		public void Glava_Leave(object sender, System.EventArgs e)
		{
			if(ExitBt.Focused)return;
			// Earlier results are cleared so that each fill replaces the rows instead of appending
			// to them.
			if(Gk.Count > 0)tGk.Table.Clear();
			StringBuilder sb=new StringBuilder("SELECT Citav.Datum, Citav.KnjizenjeId, ");
			sb.Append("Citav.Opis, Citav.Iznos, Citav.DugPot, Citav.Sifra, Citav.Konto, Gk.GkId, Gk.Sifra ");
			sb.Append("FROM Citav  ");
			sb.Append("LEFT OUTER JOIN Gk ON Gk.Sifra=Citav.Sifra ");
			sb.Append("WHERE Citav.Datum BETWEEN @PoDat AND @ZaDat ");
			sb.Append("AND (Citav.Sifra = @Konto1 OR Citav.Konto = @Konto2) ");
			sb.Append("ORDER BY Citav.Datum, Citav.KnjizenjeId");
			DbCommand cmd=tGk.Da.SelectCommand;
			cmd.CommandText=sb.ToString();
			cmd.Parameters.Clear();
			AddParam(cmd,"@PoDat",PoDat.Value.Date);
			AddParam(cmd,"@ZaDat",ZaDat.Value.Date);
			AddParam(cmd,"@Konto1",mKonto);
			// The same code is bound twice, once per placeholder, so that rows match on either the
			// Sifra side or the Konto side.
			AddParam(cmd,"@Konto2",mKonto);
			tGk.Da.Fill(tGk.Table);
			double dug=0;
			double pot=0;
			for(int i=0;i<Gk.Count;++i)
			{
				double iznos=Convert.ToDouble(Gk[i]["Iznos"]);
				Gk[i].BeginEdit();
				// A row counts as a debit when the account is in Sifra and as a credit when it is
				// in Konto. Both checks run, so a row with the account on both sides adds to each
				// total and leaves the balance unchanged. Saldo is a running figure: a debit of
				// 100 followed by a credit of 30 gives 100, then 70.
				if(Gk[i]["Sifra"].ToString()==mKonto)
				{
					Gk[i]["Duguje"]=iznos;
					dug+=iznos;
				}
				if(Gk[i]["Konto"].ToString()==mKonto)
				{
					Gk[i]["Potrazuje"]=iznos;
					pot+=iznos;
				}
				Gk[i]["Saldo"]=dug-pot;
				Gk[i].EndEdit();
			}
			if(Gk.Count > 0)
				Grid.CurrentCell=Grid[0,Gk.Count-1];
			Duguje.Value=dug;
			Potrazuje.Value=pot;
			Saldo.Value=dug-pot;
		}

		private static void AddParam(DbCommand cmd,string name,object value)
		{
			DbParameter p=cmd.CreateParameter();
			p.ParameterName=name;
			// Null becomes DBNull.Value so that ADO.NET sends SQL NULL.
			p.Value=value ?? DBNull.Value;
			cmd.Parameters.Add(p);
		}

		private void PrintBt_Click(object sender, System.EventArgs e)
		{
			gkKontoRpt=new GkKontoRep(this);
			if(PrintBt.Mod == PrinterModEnum.Preview)gkKontoRpt.Preview();
			else gkKontoRpt.Print();
			// A PDF file is written after either a preview or a print.
			gkKontoRpt.CreatePdfFile();
			KontoId.Focus();
		}

		private void procesBtn1_Click(object sender, EventArgs e)
		{
			// The file name uses the raw KontoId text, not the padded mKonto.
			string fname="Kartica_"+this.KontoId.Text;
			Data.SaveDataAsXml(Gk, fname);
			ExitBt.Focus();
		}
	}
	
	public class GkKontoRep:StandardReport
	{
      GkKonto   frm;
		public GkKontoRep(GkKonto frm)
		{
			this.frm=frm;
			var fname="Kartica_"+this.frm.KontoId.Text;
			this.PdfFilePath = Udf.GetArhivaDir("GkKonto") + fname;
			dataView=frm.Gk;
			Naslov.Text=frm.Naslov.Text+" konta "+frm.KontoId.Text;
			pNaslov.Text="u razdoblju  "+frm.PoDat.Text+"  -  "+frm.ZaDat.Text;
			controlCol=3;
			Columns=frm.Grid.ColArray;
			int[] width={326,0,25,80,100,100,100};
			string[] Labels={"Ukupno",frm.Duguje.Text+" kn",
				frm.Potrazuje.Text+" kn",
				frm.Saldo.Text+" kn"};
   		SumaryBand.LabelsRow(Labels,width,null,null);
		}
	}
 }
