/*
 * Shows one invoice row in a modal dialog. The buyer, number, dates and amount are bound to the
 * row, its line items sit in an editable grid and a second grid summarises the tax rates. Run sets
 * the row and shows the form. The Load handler then binds the controls, adds a line for the amount
 * not covered by the three tax parts, and fills the tax summary from the row's rate and tax
 * fields. A button opens the matching archived PDF, or lets the user pick one when the expected
 * file is missing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;

namespace Altetro
{
	public class IfaEkran : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel Panel2;

		protected System.Windows.Forms.Panel IdRacuna;
		private System.Windows.Forms.Label Label7;
		private System.Windows.Forms.Label Label8;
		private System.Windows.Forms.Label Label9;
		public DateTimeEdit DATUM;
		public DateEdit VALUTA;
		public System.Windows.Forms.ComboBox cBox;
		public BrojEdit BROJ;
		private System.Windows.Forms.Panel Panel4;
		private System.Windows.Forms.Label Label4;
		private System.Windows.Forms.Label Label5;
		public System.Windows.Forms.TextBox Naziv;
		public System.Windows.Forms.TextBox Ulica;
		public System.Windows.Forms.TextBox KUP;
		public System.Windows.Forms.TextBox OIB;
		protected System.Windows.Forms.Panel PnIznos;
		private System.Windows.Forms.Label Label12;
		public NumEdit IZNOS;
		public System.Windows.Forms.TextBox OPIS;
		private System.Windows.Forms.Panel Panel5;
		public SaveBtn Knjizit;
		protected ExitBtn Odustat;
		private MyToolTip ToolTip1;
		protected System.Windows.Forms.HelpProvider Help;
		public System.Windows.Forms.ComboBox Koment;
		private System.Windows.Forms.Label Label3;
		public myGridView Grid;
		private myGridView Grid1;
		protected ProcesBtn Original;
		public System.Windows.Forms.TextBox Grad;
		public System.Windows.Forms.TextBox Posta;
		public System.Windows.Forms.TextBox Mod;
		private System.Windows.Forms.Label Label11;
		public System.Windows.Forms.TextBox Pob;
		protected internal System.Windows.Forms.Panel Panel1;
		private NumEdit Uplata;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Label Label2;
		private DateEdit Pdv;
		public TIfa tIfa;
		public System.Data.DataView Ifa;
		/// <summary>
		/// The row being shown; Run sets it before ShowDialog, and everything in Load reads from
		/// it.
		/// </summary>
		public System.Data.DataRowView drv;
		private TKupci tKupci;
		public System.Data.DataView Kupci;
		public XRac xRac;
		private VRacline vRacline;
		public System.Data.DataView Racline;
		private VPorez vPorez;
		public System.Data.DataView Porez;
		private bool storno;

		public IfaEkran()
		{
			tIfa = new TIfa();
			Ifa = new System.Data.DataView(tIfa.Table);
			tKupci = new TKupci();
			// Only the buyer table is filled here; the invoice, line and tax views start from
			// whatever their constructors load.
			tKupci.Da.Fill(tKupci.Table);
			Kupci = new System.Data.DataView(tKupci.Table);
			Kupci.Sort = "KUP";

			xRac = new XRac();

			vRacline = new VRacline();
			Racline = new System.Data.DataView(vRacline.Table);

			vPorez = new VPorez();
			Porez = new System.Data.DataView(vPorez.Table);

			InitializeComponent();
			
			this.Text = "Preuzimanje računa za " + User.Naziv + " - stavke";
			Help.HelpNamespace = User.WebHelp + "ifa.html";

			Knjizit.Enabled = User.Valid;

			// The column must carry a string array under "Vrij", and its order matters because
			// cBox.SelectedIndex is bound to the stored Vrsta value.
			String[] vrste = (String[])tIfa.Table.Columns["Vrsta"].ExtendedProperties["Vrij"];
			cBox.Items.AddRange(vrste);

			String[] komentari   = (String[])tIfa.Table.Columns["Koment"].ExtendedProperties["Vrij"];
			Grid.DataSource = Racline;
			Grid.ColArray = new string [] {"Ssifra", "Naz", "Kol", "Cijena", "Porez", "Uk" };
			// The designer makes Grid read-only, so this line is what lets the user edit line
			// items.
			Grid.ReadOnly = false;
			Grid.ExitTo = OPIS;
			Grid.Columns[1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

			Grid1.DataSource = Porez;
			Grid1.ColArray = new string [] {"Porez", "Osnovica", "VPorez"};
			
			// The tax grid stays unbound until GridPoreza rebinds it to a freshly built view.
			Grid1.DataSource = null;
		}

		public bool Storno
		{
			get {return storno;}
			// Only moves the cancel button; Load writes the field directly, so it does not run
			// this setter.
			set
			{
				storno = value;
				if (storno)
				{
					Odustat.Left = 566;
				}
				else
				{
					Odustat.Left = 488;
				}
			}
		}

		/// <summary>
		/// Each binding may be added only once per property, since WinForms rejects a second
		/// binding to the same property, so this runs once, from Load.
		/// </summary>
		protected void BindData()
		{
			KUP.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "KUP"));
			Naziv.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "Naziv"));
			Ulica.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "Ulica"));
			Posta.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "Posta"));
			OIB.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "OIB"));
			cBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedIndex",drv, "Vrsta"));
			BROJ.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "BROJ"));
			DATUM.DataBindings.Add(new System.Windows.Forms.Binding("Value", drv, "DATUM"));
			VALUTA.DataBindings.Add(new System.Windows.Forms.Binding("Value", drv, "VALUTA"));
			OPIS.DataBindings.Add(new System.Windows.Forms.Binding("Text",drv, "OPIS"));
			Pdv.DataBindings.Add(new System.Windows.Forms.Binding("Value", drv, "Pdv"));
			IZNOS.DataBindings.Add(new System.Windows.Forms.Binding("Value", drv, "IZNOS"));

		}
		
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
		/// Panel1 with the payment fields starts hidden and becomes visible in Load only when the
		/// row has tax.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle LjDataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle LjDataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle LjDataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle LjDataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Panel2 = new System.Windows.Forms.Panel();
			this.IdRacuna = new System.Windows.Forms.Panel();
			this.Mod = new System.Windows.Forms.TextBox(); //Model
			this.Label11 = new System.Windows.Forms.Label(); //Model description
			this.Pob = new System.Windows.Forms.TextBox(); //Payment
			this.Label7 = new System.Windows.Forms.Label(); //Invoice number
			this.Label8 = new System.Windows.Forms.Label(); //Date
			this.Label9 = new System.Windows.Forms.Label(); //Pay Due Date
			this.cBox = new System.Windows.Forms.ComboBox(); //Invoice Code
			this.Panel4 = new System.Windows.Forms.Panel();
			this.Grad = new System.Windows.Forms.TextBox();
			this.Posta = new System.Windows.Forms.TextBox(); // Buyer's PostCode
			this.Label4 = new System.Windows.Forms.Label();  //Kup
			this.Label5 = new System.Windows.Forms.Label();
			this.Naziv = new System.Windows.Forms.TextBox(); //Buyers Name
			this.Ulica = new System.Windows.Forms.TextBox(); // Buyers Address
			this.KUP = new System.Windows.Forms.TextBox(); //Buyers Code
			this.OIB = new System.Windows.Forms.TextBox(); // Buyers OIB
			this.PnIznos = new System.Windows.Forms.Panel();
			this.Koment = new System.Windows.Forms.ComboBox(); // Comment
			this.Label3 = new System.Windows.Forms.Label(); //Comment label
			this.Label12 = new System.Windows.Forms.Label(); //Txt Amount
			this.Panel5 = new System.Windows.Forms.Panel();
			this.OPIS = new System.Windows.Forms.TextBox(); //Opis
			this.Help = new System.Windows.Forms.HelpProvider();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Original = new ProcesBtn();
			this.Grid1 = new myGridView();
			this.DATUM = new DateTimeEdit();
			this.VALUTA = new DateEdit();
			this.BROJ = new BrojEdit();
			this.Knjizit = new SaveBtn();
			this.Odustat = new ExitBtn();
			this.Uplata = new NumEdit();
			this.Pdv = new DateEdit();
			this.IZNOS = new NumEdit();
			this.Grid = new myGridView();
			this.ToolTip1 = new MyToolTip(this.components);
			this.Panel2.SuspendLayout();
			this.IdRacuna.SuspendLayout();
			this.Panel4.SuspendLayout();
			this.PnIznos.SuspendLayout();
			this.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// Panel2
			// 
			this.Panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Panel2.Controls.Add(this.IdRacuna);
			this.Panel2.Controls.Add(this.Panel4);
			this.Panel2.Location = new System.Drawing.Point(0, 0);
			this.Panel2.Name = "Panel2";
			this.Panel2.Size = new System.Drawing.Size(792, 210);
			this.Panel2.TabIndex = 3;
			this.Panel2.Text = "-";
			// 
			// IdRacuna
			// 
			this.IdRacuna.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.IdRacuna.Controls.Add(this.Mod);
			this.IdRacuna.Controls.Add(this.Label11);
			this.IdRacuna.Controls.Add(this.Pob);
			this.IdRacuna.Controls.Add(this.Label7);
			this.IdRacuna.Controls.Add(this.Label8);
			this.IdRacuna.Controls.Add(this.Label9);
			this.IdRacuna.Controls.Add(this.DATUM);
			this.IdRacuna.Controls.Add(this.VALUTA);
			this.IdRacuna.Controls.Add(this.cBox);
			this.IdRacuna.Controls.Add(this.BROJ);
			this.IdRacuna.Location = new System.Drawing.Point(399, 0);
			this.IdRacuna.Name = "IdRacuna";
			this.IdRacuna.Size = new System.Drawing.Size(393, 210);
			this.IdRacuna.TabIndex = 1;
			// 
			// Mod
			// 
			this.Mod.Location = new System.Drawing.Point(168, 168);
			this.Mod.Name = "Mod";
			this.Mod.Size = new System.Drawing.Size(42, 26);
			this.Mod.TabIndex = 10;
			this.Mod.TabStop = false;
			this.Mod.Text = "";
			this.Mod.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Label11
			// 
			this.Label11.Location = new System.Drawing.Point(54, 172);
			this.Label11.Name = "Label11";
			this.Label11.Size = new System.Drawing.Size(115, 19);
			this.Label11.TabIndex = 9;
			this.Label11.Text = "Model - Poziv br.:";
			this.Label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Pob
			// 
			this.Pob.Location = new System.Drawing.Point(215, 168);
			this.Pob.Name = "Pob";
			this.Pob.Size = new System.Drawing.Size(157, 26);
			this.Pob.TabIndex = 11;
			this.Pob.TabStop = false;
			this.Pob.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Label7
			// 
			this.Label7.Location = new System.Drawing.Point(117, 61);
			this.Label7.Name = "Label7";
			this.Label7.Size = new System.Drawing.Size(89, 24);
			this.Label7.TabIndex = 0;
			this.Label7.Text = "Broj računa:";
			// 
			// Label8
			// 
			this.Label8.Location = new System.Drawing.Point(80, 105);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(104, 19);
			this.Label8.TabIndex = 1;
			this.Label8.Text = "Datum računa:";
			// 
			// Label9
			// 
			this.Label9.Location = new System.Drawing.Point(80, 135);
			this.Label9.Name = "Label9";
			this.Label9.Size = new System.Drawing.Size(88, 19);
			this.Label9.TabIndex = 2;
			this.Label9.Text = "Valuta plaćanja:";
			// 
			// cBox
			// 
			this.cBox.Location = new System.Drawing.Point(78, 19);
			this.cBox.Name = "cBox";
			this.cBox.Size = new System.Drawing.Size(243, 27);
			this.cBox.TabIndex = 0;
			this.cBox.TabStop = false;
			// 
			// Panel4
			// 
			this.Panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Panel4.Controls.Add(this.Grad);
			this.Panel4.Controls.Add(this.Posta);
			this.Panel4.Controls.Add(this.Label4);
			this.Panel4.Controls.Add(this.Label5);
			this.Panel4.Controls.Add(this.Naziv);
			this.Panel4.Controls.Add(this.Ulica);
			this.Panel4.Controls.Add(this.KUP);
			this.Panel4.Controls.Add(this.OIB);
			this.Panel4.Location = new System.Drawing.Point(0, 0);
			this.Panel4.Name = "Panel4";
			this.Panel4.Size = new System.Drawing.Size(393, 210);
			this.Panel4.TabIndex = 0;
			// 
			// Grad
			// 
			this.Grad.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Grad.Location = new System.Drawing.Point(140, 127);
			this.Grad.Name = "Grad";
			this.Grad.ReadOnly = true;
			this.Grad.Size = new System.Drawing.Size(214, 26);
			this.Grad.TabIndex = 10;
			this.Grad.TabStop = false;
			// 
			// Posta
			// 
			this.Posta.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Posta.Location = new System.Drawing.Point(34, 127);
			this.Posta.Name = "Posta";
			this.Posta.ReadOnly = true;
			this.Posta.Size = new System.Drawing.Size(90, 26);
			this.Posta.TabIndex = 9;
			this.Posta.TabStop = false;
			this.Posta.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Label4
			// 
			this.Label4.Location = new System.Drawing.Point(61, 22);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(50, 19);
			this.Label4.TabIndex = 0;
			this.Label4.Text = "Kupac:";
			this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Label5
			// 
			this.Label5.Location = new System.Drawing.Point(86, 164);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(104, 19);
			this.Label5.TabIndex = 1;
			this.Label5.Text = "OIB:";
			this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Naziv
			// 
			this.Naziv.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Naziv.Location = new System.Drawing.Point(35, 55);
			this.Naziv.Name = "Naziv";
			this.Naziv.ReadOnly = true;
			this.Naziv.Size = new System.Drawing.Size(320, 26);
			this.Naziv.TabIndex = 1;
			this.Naziv.TabStop = false;
			// 
			// Ulica
			// 
			this.Ulica.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Ulica.Location = new System.Drawing.Point(35, 91);
			this.Ulica.Name = "Ulica";
			this.Ulica.ReadOnly = true;
			this.Ulica.Size = new System.Drawing.Size(320, 26);
			this.Ulica.TabIndex = 2;
			this.Ulica.TabStop = false;
			// 
			// KUP
			// 
			this.KUP.Location = new System.Drawing.Point(116, 20);
			this.KUP.MaxLength = 3;
			this.KUP.Name = "KUP";
			this.KUP.Size = new System.Drawing.Size(35, 26);
			this.KUP.TabIndex = 0;
			this.KUP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// OIB
			// 
			this.OIB.BackColor = System.Drawing.SystemColors.HighlightText;
			this.OIB.Location = new System.Drawing.Point(197, 161);
			this.OIB.MaxLength = 13;
			this.OIB.Name = "OIB";
			this.OIB.ReadOnly = true;
			this.OIB.Size = new System.Drawing.Size(158, 26);
			this.OIB.TabIndex = 5;
			this.OIB.TabStop = false;
			// 
			// PnIznos
			// 
			this.PnIznos.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.PnIznos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PnIznos.Controls.Add(this.Panel1);
			this.PnIznos.Controls.Add(this.Koment);
			this.PnIznos.Controls.Add(this.Label3);
			this.PnIznos.Controls.Add(this.Label12);
			this.PnIznos.Controls.Add(this.IZNOS);
			this.PnIznos.Controls.Add(this.Panel5);
			this.PnIznos.Location = new System.Drawing.Point(0, 383);
			this.PnIznos.Name = "PnIznos";
			this.PnIznos.Size = new System.Drawing.Size(792, 103);
			this.PnIznos.TabIndex = 7;
			// 
			// Koment
			// 
			this.Koment.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Koment.Items.AddRange(new object[] {
														"Iskazano prema priloženoj otpremnici.",
														"U chemigraphima.",
														"U gotovom odjevnom komadu.",
														"Proizvod u cijelosti proizveden u EU.",
														"Komunandno je ostvaren PDV.",
														"Izvoz izvan EU bez poreza na dodanu vrijednost",
														"Za račun ispostavljen u EURIMA stranke doznačuju "+@"su
sredstva u EURIMA putem SWIFT EUR BIG ili domaćih euro platnih
transakcija u korist žiro računa HR0000000000000000001, platni nalog na EURO EKS."});
			this.Koment.Location = new System.Drawing.Point(83, 72);
			this.Koment.Name = "Koment";
			this.Koment.Size = new System.Drawing.Size(687, 23);
			this.Koment.TabIndex = 4;
			this.Koment.TabStop = false;
			// 
			// Label3
			// 
			this.Label3.AutoSize = true;
			this.Label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Label3.Location = new System.Drawing.Point(10, 75);
			this.Label3.Name = "LjLabel3";
			this.Label3.Size = new System.Drawing.Size(67, 15);
			this.Label3.TabIndex = 3;
			this.Label3.Text = "Komentar:";
			// 
			// Label12
			// 
			this.Label12.Location = new System.Drawing.Point(440, 32);
			this.Label12.Name = "Label12";
			this.Label12.Size = new System.Drawing.Size(136, 19);
			this.Label12.TabIndex = 1;
			this.Label12.Text = "Iznos:";
			// 
			// Panel5
			// 
			this.Panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Panel5.Location = new System.Drawing.Point(620, -72);
			this.Panel5.Name = "Panel5";
			this.Panel5.Size = new System.Drawing.Size(2, 371);
			this.Panel5.TabIndex = 19;
			this.Panel5.Text = "Panel5";
			// 
			// OPIS
			// 
			this.OPIS.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.OPIS.Location = new System.Drawing.Point(20, 337);
			this.OPIS.Name = "OPIS";
			this.OPIS.Size = new System.Drawing.Size(319, 26);
			this.OPIS.TabIndex = 6;
			// 
			// Panel1
			// 
			this.Panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Panel1.Controls.Add(this.Uplata);
			this.Panel1.Controls.Add(this.Label1);
			this.Panel1.Controls.Add(this.Label2);
			this.Panel1.Controls.Add(this.Pdv);
			this.Panel1.Location = new System.Drawing.Point(-2, -2);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(406, 74);
			this.Panel1.TabIndex = 23;
			this.Panel1.Visible = false;
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(25, 10);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(151, 19);
			this.Label1.TabIndex = 0;
			this.Label1.Text = "Datum uplate:";
			// 
			// Label2
			// 
			this.Label2.Location = new System.Drawing.Point(25, 41);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(343, 19);
			this.Label2.TabIndex = 1;
			this.Label2.Text = "Uplata po Zahtjevu za plaćanje";
			// 
			// Original
			// 
			this.Original.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.Original.BackColor = System.Drawing.SystemColors.Control;
			this.Original.ButtonColor = 0;
			this.Original.ButtonSize = 0;
			this.Original.DialogResult = System.Windows.Forms.DialogResult.None;
			this.Original.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Original.ForeColor = System.Drawing.Color.Black;
			this.Original.Location = new System.Drawing.Point(106, 500);
			this.Original.Name = "Original";
			this.Original.Size = new System.Drawing.Size(120, 30);
			this.Original.TabIndex = 0;
			this.Original.Text = "Original";
			this.Original.Click += new System.EventHandler(this.Original_Click);
			// 
			// Grid1
			// 
			this.Grid1.AdjustWidth = 0;
			this.Grid1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.Grid1.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.Grid1.ColArray = null;
			LjDataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			LjDataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
			LjDataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			LjDataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			LjDataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			LjDataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			LjDataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid1.ColumnHeadersDefaultCellStyle = LjDataGridViewCellStyle1;
			this.Grid1.ColumnHeadersHeight = 24;
			this.Grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			LjDataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			LjDataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			LjDataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			LjDataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			LjDataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			LjDataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			LjDataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid1.DefaultCellStyle = LjDataGridViewCellStyle2;
			this.Grid1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.Grid1.EnableHeadersVisualStyles = false;
			this.Grid1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Grid1.Location = new System.Drawing.Point(372, 308);
			this.Grid1.Name = "Grid1";
			this.Grid1.ReadOnly = true;
			this.Grid1.RowHeadersVisible = false;
			this.Grid1.RowHeadersWidth = 25;
			this.Grid1.RowTemplate.Height = 24;
			this.Grid1.Size = new System.Drawing.Size(420, 76);
			this.Grid1.TabIndex = 5;
			this.Grid1.TabStop = false;
			// 
			// DATUM
			// 
			this.DATUM.Format = "ddd dd-MM-yyyy";
			this.DATUM.Location = new System.Drawing.Point(189, 102);
			this.DATUM.MaxLength = 18;
			this.DATUM.Name = "DATUM";
			this.DATUM.Size = new System.Drawing.Size(130, 26);
			this.DATUM.TabIndex = 2;
			this.DATUM.Text = "sri 01-01-2007";
			this.DATUM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DATUM.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			// 
			// VALUTA
			// 
			this.VALUTA.Day = 8;
			this.VALUTA.Flags = 65536;
			this.VALUTA.Location = new System.Drawing.Point(219, 132);
			this.VALUTA.MaxLength = 10;
			this.VALUTA.Month = 6;
			this.VALUTA.Name = "VALUTA";
			this.VALUTA.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.VALUTA.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.VALUTA.Size = new System.Drawing.Size(100, 26);
			this.VALUTA.TabIndex = 3;
			this.VALUTA.Text = "08-06-2006";
			this.VALUTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.VALUTA.Value = new System.DateTime(2006, 6, 8, 0, 0, 0, 0);
			this.VALUTA.Year = 2006;
			// 
			// BROJ
			// 
			this.BROJ.Location = new System.Drawing.Point(231, 58);
			this.BROJ.MaxLength = 5;
			this.BROJ.Name = "BROJ";
			this.BROJ.Size = new System.Drawing.Size(65, 26);
			this.BROJ.TabIndex = 1;
			this.BROJ.TabStop = false;
			this.BROJ.Text = "";
			this.BROJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Knjizit
			// 
			this.Knjizit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.Knjizit.BackColor = System.Drawing.Color.Transparent;
			this.Knjizit.ButtonColor = 0;
			this.Knjizit.ButtonSize = 0;
			this.Knjizit.DialogResult = System.Windows.Forms.DialogResult.None;
			this.Knjizit.Enabled = false;
			this.Knjizit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Knjizit.ForeColor = System.Drawing.Color.Black;
			this.Knjizit.Location = new System.Drawing.Point(325, 502);
			this.Knjizit.Name = "Knjizit";
			this.Knjizit.Size = new System.Drawing.Size(120, 30);
			this.Knjizit.TabIndex = 1;
			this.Knjizit.Text = "Prihvati";
			this.Knjizit.Visible = false;
			// 
			// Odustat
			// 
			this.Odustat.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.Odustat.BackColor = System.Drawing.Color.Transparent;
			this.Odustat.ButtonColor = 0;
			this.Odustat.ButtonSize = 0;
			this.Odustat.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Odustat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Odustat.ForeColor = System.Drawing.Color.Black;
			this.Odustat.Location = new System.Drawing.Point(550, 502);
			this.Odustat.Name = "Odustat";
			this.Odustat.Size = new System.Drawing.Size(120, 30);
			this.Odustat.TabIndex = 2;
			this.Odustat.Text = "Odustani";
			// 
			// Uplata
			// 
			this.Uplata.DisplayMask = "n";
			this.Uplata.Location = new System.Drawing.Point(222, 39);
			this.Uplata.MaxLength = 15;
			this.Uplata.Name = "LjNumEdit1";
			this.Uplata.Size = new System.Drawing.Size(93, 26);
			this.Uplata.TabIndex = 3;
			this.Uplata.TabStop = false;
			this.Uplata.Text = "0.00";
			this.Uplata.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Uplata.Value = 0;
			// 
			// Pdv
			// 
			this.Pdv.Day = 1;
			this.Pdv.Flags = 65536;
			this.Pdv.Location = new System.Drawing.Point(182, 7);
			this.Pdv.MaxLength = 10;
			this.Pdv.Month = 1;
			this.Pdv.Name = "Pdv";
			this.Pdv.RangeMax = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.Pdv.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.Pdv.Size = new System.Drawing.Size(100, 26);
			this.Pdv.TabIndex = 2;
			this.Pdv.TabStop = false;
			this.Pdv.Text = "1/1/2000";
			this.Pdv.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Pdv.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.Pdv.Year = 2000;
			// 
			// IZNOS
			// 
			this.IZNOS.DisplayMask = "n";
			this.IZNOS.Location = new System.Drawing.Point(640, 28);
			this.IZNOS.MaxLength = 15;
			this.IZNOS.Name = "IZNOS";
			this.IZNOS.Size = new System.Drawing.Size(130, 26);
			this.IZNOS.TabIndex = 2;
			this.IZNOS.TabStop = false;
			this.IZNOS.Text = "0.00";
			this.IZNOS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.IZNOS.Value = 0;
			// 
			// Grid
			// 
			this.Grid.AdjustWidth = 0;
			this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.Grid.ColArray = null;
			LjDataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			LjDataGridViewCellStyle3.BackColor = System.Drawing.Color.Khaki;
			LjDataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			LjDataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			LjDataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			LjDataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			LjDataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = LjDataGridViewCellStyle3;
			this.Grid.ColumnHeadersHeight = 24;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			LjDataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			LjDataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			LjDataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			LjDataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			LjDataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			LjDataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
			LjDataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = LjDataGridViewCellStyle4;
			this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.Grid.EnableHeadersVisualStyles = false;
			this.Grid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Grid.Location = new System.Drawing.Point(0, 211);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.RowHeadersWidth = 25;
			this.Grid.RowTemplate.Height = 24;
			this.Grid.Size = new System.Drawing.Size(792, 98);
			this.Grid.TabIndex = 4;
			// 
			// ToolTip1
			// 
			this.ToolTip1.AutomaticDelay = 6000;
			this.ToolTip1.AutoPopDelay = 60000;
			this.ToolTip1.InitialDelay = 10;
			this.ToolTip1.IsBalloon = true;
			this.ToolTip1.ReshowDelay = 10;
			// 
			// IfaEkran
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(792, 549);
			this.Controls.Add(this.Original);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.Panel2);
			this.Controls.Add(this.Knjizit);
			this.Controls.Add(this.Odustat);
			this.Controls.Add(this.PnIznos);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.OPIS);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "IfaEkran";
			this.Help.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Stavke računa ";
			this.Load += new System.EventHandler(this.IfaEkran_Load);
			this.Panel2.ResumeLayout(false);
			this.IdRacuna.ResumeLayout(false);
			this.IdRacuna.PerformLayout();
			this.Panel4.ResumeLayout(false);
			this.Panel4.PerformLayout();
			this.PnIznos.ResumeLayout(false);
			this.PnIznos.PerformLayout();
			this.Panel1.ResumeLayout(false);
			this.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		[STAThread]
		static public System.Windows.Forms.DialogResult Run(System.Data.DataRowView Row)
		{
			IfaEkran Ekran = new IfaEkran();
			Ekran.drv = Row;
			// The using block disposes the form once the dialog closes and its result has been
			// taken.
			using (Ekran) return Ekran.ShowDialog();
		}

		private void IfaEkran_Load(object sender, System.EventArgs e)
		{
			BindData();
			// A zero tax total marks the invoice as storno and keeps the payment panel hidden.
			if(Convert.ToDouble(drv["Porez"])==0)
			{
				storno=true;
			}
			else
			{
				Panel1.Visible=true;
			}
			Grad.Text=MPosta.GetNaziv(Posta.Text);
			// For example, KUP "A12" and BROJ " 15 " give "A12-15".
			Pob.Text = KUP.Text + "-" + drv["BROJ"].ToString().Trim();
			// The untaxed part is the total minus the tax, for example 1000 - 250 = 750.
			double Neoporezivo = Convert.ToDouble(drv["IZNOS"])-Convert.ToDouble(drv["Porez"]);
			Uplata.Value=Neoporezivo;

			// Adds the untaxed-remainder line to Racline.
			DodajOstaleTroskove();
			GridPoreza();
			Koment.SelectedIndex=0;
			Odustat.Focus();
		}

		private void DodajOstaleTroskove()
		{
			// For example, IZNOS 1000, VisaPorez 200, KomPor 0 and UkPor 50 leave 750 as "Ostali
			// troškovi".
			double novaRaz = Convert.ToDouble(drv["IZNOS"])-Convert.ToDouble(drv["VisaPorez"])-Convert.ToDouble(drv["KomPor"])-Convert.ToDouble(drv["UkPor"]);

			// AddNew puts the line only into the in-memory view; nothing here saves it.
			System.Data.DataRowView newRow = Racline.AddNew();
			newRow["Ssifra"]	= 1;
			newRow["OPIS"]		= "Ostali troškovi";
			newRow["Cijena"]	= novaRaz;
			newRow["Porez"]		= "0% MODEL A/ROA";
			newRow["IZNOS"]		= novaRaz;
		}

		private void GridPoreza()
		{			
			// A new view is built on every call, so values set on an earlier pass do not carry
			// over.
			vPorez = new VPorez();
			Porez = new System.Data.DataView(vPorez.Table);
			
			System.Data.DataRowView drvOsn;
			// Needs at least one row in the tax table, and rows 1 and 2 as well whenever KomPor or
			// UkPor is positive.
			drvOsn=Porez[0];
			if(Convert.ToDouble(drv["VisaPorez"])>0)
			{
				drvOsn["Porez"]=Convert.ToDouble(drv["VisaStopa"]);
				drvOsn["Vporez"]=Convert.ToDouble(drv["VisaPorez"]);
			}

			if(Convert.ToDouble(drv["KomPor"])>0)
			{
				drvOsn=Porez[1];
				drvOsn["Porez"]=Convert.ToDouble(drv["KomStopa"]);
				drvOsn["Vporez"]=Convert.ToDouble(drv["KomPor"]);
			}

			if(Convert.ToDouble(drv["UkPor"])>0)
			{
				drvOsn=Porez[2];
				drvOsn["Porez"]=Convert.ToDouble(drv["UkSt"]);
				drvOsn["Vporez"]=Convert.ToDouble(drv["UkPor"]);
			}

			// Rows whose rate stays at zero are filtered out, so only the taxes present on the
			// invoice are listed.
			Porez.RowFilter="Porez>0";
			Grid1.DataSource=Porez;
		}

		private void Original_Click(object sender, System.EventArgs e)
		{
			Odustat.Focus();
			// The file name is built from the selected type index and the trimmed number. For
			// example, index 2 and number 15 give "ifa2_15".
			string slikaPDF = Udf.GetArhivaDir("MojiRacuni\\")+"ifa"+cBox.SelectedIndex+"_"+BROJ.TrimText+".pdf";
			if(!System.IO.File.Exists(slikaPDF))
			{
				DialogResult Result = Javi.Poruka(3, "Ne nalazim datoteku "+slikaPDF+"\nŽelite li je potražiti?");
				// On No the method returns early and no file dialog opens.
				if(Result == DialogResult.No) {Odustat.Focus();return;}
				System.Windows.Forms.OpenFileDialog dlgOpen = new System.Windows.Forms.OpenFileDialog();
				dlgOpen.InitialDirectory = Udf.GetArhivaDir("DZPriv");
				dlgOpen.Filter = "PDF Dokumenti (*.pdf)|*.pdf";
				if(dlgOpen.ShowDialog()==DialogResult.OK && dlgOpen.FileName.Length > 0)
				{
					slikaPDF = dlgOpen.FileName;
				}
				else
				{
					return;
				}
			}
			System.Diagnostics.Process Proc = new System.Diagnostics.Process();
			// The PDF is opened through its file association, and Close only releases the handle
			// without stopping the viewer.
			Proc.StartInfo = new System.Diagnostics.ProcessStartInfo(slikaPDF);
			Proc.Start();
			Proc.Close();
		}
	}
}
