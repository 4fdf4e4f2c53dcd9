/*
 * Builds invoices in a batch, one for each selected customer in a list. The list is read from
 * dan.xml into myTable, and the Zbroji column marks which rows are selected. The user picks a
 * month as month/year in tBox, and mDatum holds the last day of that month. procesBtn_Click then
 * makes a hidden IfaFak for each selected row and fills it in a fixed order: DefinirajIfu for the
 * header, DefinirajStavke for the single line, then StampatiRacun and KnjizitiRacun. Invoice
 * numbers run on from broj.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Altetro
{
	/// <summary>
	/// For continious entry
	/// </summary>
	public class IfaFakAuto : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private ExitBtn cancelBtn;
		private ProcesBtn procesBtn;
		private System.Windows.Forms.HelpProvider Help;
		private myGridView dataGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lOO;
		private System.Windows.Forms.Label label5;
		private MyToolTip toolTip;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable myTable;
		private System.Data.DataView dataView;
		/// <summary>
		/// A new, never-shown IfaFak replaces this for each selected row in procesBtn_Click.
		/// </summary>
		private IfaFak fIfa;
		private System.Windows.Forms.CheckBox cBox;
		private System.Windows.Forms.TextBox tBox;
		/// <summary>
		/// Last day of the chosen month. DefinirajIfu adds the current hour and minute to it for
		/// the invoice date, and adds the customer's RokPla days to it for the due date.
		/// </summary>
		private System.DateTime mDatum;
		/// <summary>
		/// Next invoice number. It is seeded from Data.Rb when processing starts and goes up by one
		/// after each row.
		/// </summary>
		private int broj;

		public IfaFakAuto()
		{
			myTable = new DataTable();
			// Later code reads these columns by their short names (Kup, Zbroji, Iznos, Popust,
			// OPIS).
			string[] tableColumns = {"db1.PDV.Kup","db1.PDV.Postotak","db1.PDV.Popust","db1.PDV.Zbroji", "db1.PDV.Kto" ,"db1.PDV.SK","db1.PDV.Iznos","db1.PDV.OPIS"};
			Data.AddTableColumns(myTable, tableColumns);
			dataView = new DataView(myTable);

			// myTable must belong to dataSet so that ReadXml in DefinirajPodatke fills it.
			dataSet=new DataSet();
			dataSet.Tables.Add(myTable);
			InitializeComponent();
			this.Text="Uplate najam za "+User.Naziv+" - datum UI";
			Help.HelpNamespace = User.WebHelp+ Txt.ifaAut;
			Help.SetShowHelp(this, true);
			toolTip.SetToolTip(procesBtn,"Formiranje UI");
			dataGrid.DataSource = dataView;
			dataGrid.ColArray=new string[] {"Kup","Iznos","Pop","...."};
			dataGrid.ExitTo= procesBtn;
		}
	#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// 
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.components = new System.ComponentModel.Container();
			this.Help = new System.Windows.Forms.HelpProvider();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tBox = new System.Windows.Forms.TextBox();
			this.cBox = new System.Windows.Forms.CheckBox();
			this.lOO = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.dataGrid = new myGridView();
			this.cancelBtn = new ExitBtn();
			this.procesBtn = new ProcesBtn();
			this.toolTip = new MyToolTip(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.tBox);
			this.panel1.Controls.Add(this.cBox);
			this.panel1.Controls.Add(this.lOO);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(579, 86);
			this.panel1.TabIndex = 0;
			// 
			// tBox
			// 
			this.tBox.Font = new System.Drawing.Font("Segoe UI", 15.75F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tBox.ForeColor = System.Drawing.Color.Blue;
			this.tBox.Location = new System.Drawing.Point(225, 32);
			this.tBox.Name = "tBox";
			this.tBox.Size = new System.Drawing.Size(82, 32);
			this.tBox.TabIndex = 5;
			this.tBox.TextChanged += new System.EventHandler(this.tBox_TextChanged);
			// 
			// cBox
			// 
			this.cBox.AutoSize = true;
			this.cBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cBox.Location = new System.Drawing.Point(417, 63);
			this.cBox.Name = "cBox";
			this.cBox.Size = new System.Drawing.Size(136, 23);
			this.cBox.TabIndex = 4;
			this.cBox.Text = "oznaci/odznaci sve";
			this.cBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cBox.UseVisualStyleBackColor = true;
			this.cBox.CheckedChanged += new System.EventHandler(this.cBox_CheckedChanged);
			// 
			// lOO
			// 
			this.lOO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lOO.Font = new System.Drawing.Font("Segoe UI", 15.75F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lOO.ForeColor = System.Drawing.Color.Blue;
			this.lOO.Location = new System.Drawing.Point(0, 31);
			this.lOO.Name = "lOO";
			this.lOO.Size = new System.Drawing.Size(574, 32);
			this.lOO.TabIndex = 3;
			this.lOO.Text = "Aktivni kupci";
			this.lOO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Font = new System.Drawing.Font("Segoe UI", 15.75F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label5.ForeColor = System.Drawing.Color.Blue;
			this.label5.Location = new System.Drawing.Point(1, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(572, 38);
			this.label5.TabIndex = 1;
			this.label5.Text = "Za definisanje datuma izdavanja fakture unesite tačan datum (datum%2Fmjesec%2Fgod" +
				"ina) a za kao fakture stavi zadnji dan mjeseca(mjesec%2Fgodina). <br> Isplata fak" +
				"ture je na "+
				"sljedeci datum izdavanja fakture!";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dataGrid
			// 
			this.dataGrid.AdjustWidth = 0;
			this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGrid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGrid.ColArray = null;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 12F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGrid.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGrid.EnableHeadersVisualStyles = false;
			this.dataGrid.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.dataGrid.Location = new System.Drawing.Point(0, 87);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			this.dataGrid.RowHeadersVisible = false;
			this.dataGrid.RowHeadersWidth = 25;
			this.dataGrid.RowTemplate.Height = 24;
			this.dataGrid.Size = new System.Drawing.Size(579, 247);
			this.dataGrid.TabIndex = 1;
			this.dataGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_CellEnter);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cancelBtn.Location = new System.Drawing.Point(359, 357);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(120, 30);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Esc Povratak";
			// 
			// procesBtn
			// 
			this.procesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.procesBtn.BackColor = System.Drawing.Color.Transparent;
			this.procesBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.procesBtn.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.procesBtn.ForeColor = System.Drawing.Color.Black;
			this.procesBtn.Location = new System.Drawing.Point(100, 357);
			this.procesBtn.Name = "procesBtn";
			this.procesBtn.Size = new System.Drawing.Size(120, 30);
			this.procesBtn.TabIndex = 2;
			this.procesBtn.Text = "Ins Izdaj UI";
			this.procesBtn.Click += new System.EventHandler(this.procesBtn_Click);
			this.procesBtn.Enter += new System.EventHandler(this.procesBtn_Enter);
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 6000;
			this.toolTip.AutoPopDelay = 60000;
			this.toolTip.InitialDelay = 10;
			this.toolTip.IsBalloon = true;
			this.toolTip.ReshowDelay = 10;
			// 
			// IfaFakAuto
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(580, 405);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dataGrid);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.procesBtn);
			this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "IfaFakAuto";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IfaAutomat";
			this.Load += new System.EventHandler(this.DefinirajPodatke);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.ResumeLayout(false);

		}
	#endregion
		[STAThread]
		public static DialogResult Run()
		{
			IfaFakAuto myAuto = new IfaFakAuto();
			return myAuto.ShowDialog();
		}

		private void DefinirajPodatke(object sender, System.EventArgs e)
		{   // load

			try
			{
				// If reading fails, this form closes and the single-invoice dialog opens instead.
				dataSet.ReadXml(Data.Dir+"\\dan.xml");
			}
			catch
			{
				Close();
				IfaFak.Run();
			}
			string krajMjeseca ;  // kraj prethodnog mjeseca
			DateTime dt=System.DateTime.Now;
			// Goes back one month, so by default the batch covers the previous month.
			dt=dt.AddMonths(-1);
			krajMjeseca = Udf.KrajMjeseca(dt.ToString("dd/MM/yyyy"));
			mDatum = Convert.ToDateTime(krajMjeseca);
			// Drops the first three characters (the day and its slash), which leaves the
			// month/year form that tBox_TextChanged later prefixes with "01/".
			tBox.Text=krajMjeseca.Substring(3);// izbacimo da 01/ na pocetku i dal na kraju
			lOO.Text="Odaberite kupce za koje zelite kreirati UI za mjesec "+tBox.Text;
			// Starts unchecked, so this raises cBox_CheckedChanged and marks every loaded row as
			// selected.
			cBox.Checked=true;
		}
		private void tBox_TextChanged(object sender, System.EventArgs e)
		{	// datum
			DateTime dt;
			try
			{
				// Text that is only partly typed does not parse, so mDatum keeps its last valid
				// value until the text is complete.
				dt = Convert.ToDateTime("01/"+tBox.Text);
			}
			catch 
			{
				tBox.Focus();
				return ;
			}
			string krajMjeseca = Udf.KrajMjeseca(dt.ToString("dd/MM/yyyy"));
			mDatum = Convert.ToDateTime(krajMjeseca);
			lOO.Text="Odaberite kupce za koje zelite kreirati UI za mjesec "+tBox.Text;
		}
		private void cBox_CheckedChanged(object sender, System.EventArgs e)
		{	// select all
			foreach(DataRowView redak in dataView)
			{
				redak["Zbroji"]= cBox.Checked;
				redak.EndEdit() ;
			}
		}

		private void dataGrid_CellEnter(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
				// Entering column 3 toggles the row's selection, then the current cell moves off it
				// so entering it again toggles back (SendKeys reaches no window under Mono without a
				// window manager, and a Tab from the last row left the grid for procesBtn).
				if(e.ColumnIndex!=3) return ;
				if(dataView.Count==0) return ;
				// The grid is bound to dataView, so the grid row index is also the view index.
				DataRowView x =dataView[dataGrid.CurrentRow.Index];
				x.BeginEdit(); 
				if (Convert.ToBoolean(x["Zbroji"]))
				{ 
					dataGrid.Rows[dataGrid.CurrentRow.Index ].Selected=false;
					x["Zbroji"]=false;
				}
				else  
				{
					dataGrid.Rows[dataGrid.CurrentRow.Index ].Selected=true;
					x["Zbroji"]=true;
				}
				x.EndEdit(); 
				// CurrentCell can't be changed from inside CellEnter, so the move is queued to run
				// after the handler returns.
				BeginInvoke((MethodInvoker)delegate { dataGrid.CurrentCell = dataGrid[0, e.RowIndex]; });
		    }

		private void procesBtn_Enter(object sender, System.EventArgs e)
		{	// prava
			// Hides the unselected rows as focus reaches the button, so the grid shows only what
			// will be issued.
			dataView.RowFilter="Zbroji=true";  // aktivne linije
				}

		private void procesBtn_Click(object sender, System.EventArgs e)
		{		// formiranje ui

			// The first invoice takes this number and later ones follow in order, e.g. 40, 41, 42
			// for three selected rows.
			broj=Data.Rb(User.TabKupDob,"Broj") ;
			dataView.RowFilter="Zbroji=true";  // aktivne linije
			foreach(DataRowView x in dataView)
			{
				fIfa= new IfaFak();
				fIfa.AutoFak=true;
				DefinirajIfu(x);
				DefinirajStavke(x);
				fIfa.StampatiRacun();
				fIfa.KnjizitiRacun();
				broj++;
			}
			Close();
		}
		private void DefinirajIfu(DataRowView x)
		{
			fIfa.cBox.SelectedIndex=0;
			fIfa.Koment.SelectedIndex=6;
			fIfa.Broj.Value=broj;
			int sati=System.DateTime.Now.Hour;
			int minute=System.DateTime.Now.Minute;
			fIfa.mDatum =mDatum.AddHours(sati).AddMinutes(minute);fIfa.IfaInit();
			fIfa.drv.BeginEdit(); 
			string kup= x["Kup"].ToString();
			// Doubling quotes keeps a name that contains an apostrophe from breaking the filter
			// expression. The code below reads Kupci[0], so at least one customer must match.
			fIfa.Kupci.RowFilter="Firma='"+kup.Replace("'", "''")+"'";
			fIfa.LoockupKup();
			// The form is not shown, so the fields the ledger rows are read from (UpisUGk) are
			// filled here.
			fIfa.Kup.Text=fIfa.Kupci[0]["Kupac"].ToString();
			fIfa.DATUM.Value=fIfa.mDatum;
			fIfa.drv["Fak"]=fIfa.Broj.Text;
			// Due date = mDatum + RokPla days, e.g. 30 gives a date 30 days after month end.
			// Unlike DATUM, it has no hour/minute offset.
			int rokPla=Convert.ToInt16(fIfa.Kupci[0]["RokPla"]);
			fIfa.drv["DatPla"]= mDatum.AddDays(rokPla);
			fIfa.drv["OPIS"]=x["Popust"].ToString()+" za "+tBox.Text;
			fIfa.OPIS.Text=fIfa.drv["OPIS"].ToString();
			fIfa.drv.EndEdit();
			fIfa.xRac.Broj=fIfa.Broj.TrimText+"-16";
			fIfa.xRac.Mod = Txt.model;
			fIfa.xRac.Pob = kup+"?FAKT-"+fIfa.Broj.TrimText  ;
			fIfa.xRac.Koment = fIfa.Koment.Items[6].ToString() ;
		}
		private void DefinirajStavke(DataRowView x)
		{
			// Each invoice gets exactly one line with quantity 1, priced at the row's Iznos.
			DataRowView myItem=fIfa.Racline.AddNew();
			myItem.BeginEdit();
			myItem["Rn"]=1;
			myItem["JM"]="kom";
			myItem["Cijena"]=x["Iznos"];
			myItem["Naziv"]=x["Popust"].ToString()+" za "+tBox.Text;
			myItem["OPIS"]=x["OPIS"].ToString()+" za "+tBox.Text;
			myItem["Pop"]="0";
			myItem["Kol"]=1;
			// The line's price and amount both come from Iznos (one piece); Obracun then recalculates
			// the totals.
			myItem["Iznos"]= x["Iznos"];
			myItem["Tar"]=x["Iznos"];
			myItem.EndEdit();
			// Must run after the line is added so that the form's totals include it before
			// printing.
			fIfa.Obracun();
			}
    }
}
