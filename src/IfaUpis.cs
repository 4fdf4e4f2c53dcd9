/*
 * Provides a dialog for entering incoming invoices, with one header row in Ifa, its item lines in
 * Racline, per-code tax totals in Porez, and general-ledger rows written on posting. Choosing an
 * invoice type or finishing a posting calls IfaInit, which clears the views, creates a fresh
 * header row drv and a fresh xRac, and rebinds the supplier boxes to it. Leaving the supplier code
 * field looks the supplier up and fills xRac. Leaving the grid runs Obracun, which adds up base
 * and tax per code and copies them into drv. Knjizit_Click saves drv, calls UpisUGk for the
 * ledger, and starts the next invoice.
 */
namespace Altetro {
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Drawing;
	using FirebirdSql.Data.FirebirdClient;
	public class IfaUpis : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel PnRacun;
		protected System.Windows.Forms.Panel IdRacuna;
    private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lb;
		private System.Windows.Forms.Label label1;
		public DateTimeEdit DATUM;
		public DateEdit VALUTA;
		public System.Windows.Forms.ComboBox cBox;
		public BrojEdit Broj;
		private System.Windows.Forms.Panel PnKupac;
		private System.Windows.Forms.Label lc;
		private System.Windows.Forms.Label label5;
    public System.Windows.Forms.TextBox Naziv;
		public System.Windows.Forms.TextBox Ulica;
    public System.Windows.Forms.TextBox Kup;
    public System.Windows.Forms.TextBox OIB;
    protected System.Windows.Forms.Panel PnIznos;
		private System.Windows.Forms.Label label3;
		public NumEdit IZNOS;
    public System.Windows.Forms.TextBox OPIS;
    private System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.Panel PnKonto;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox BrojKonta;
    public SaveBtn Knjizit;
    protected ExitBtn Odustat;
    private MyToolTip toolTip1;
    protected System.Windows.Forms.HelpProvider Help;
    public System.Windows.Forms.ComboBox Koment;
    private System.Windows.Forms.Label label6;
    public myGridView Grid;
    private myGridView porez;
    protected PrintBtn Stampat;
    private System.Windows.Forms.ComboBox porezCombo;
    protected System.Windows.Forms.TextBox InputOpis;
    public System.Windows.Forms.TextBox Grad;
    public System.Windows.Forms.TextBox Posta;
    public System.Windows.Forms.TextBox Mod;
    private System.Windows.Forms.Label label10;
    public System.Windows.Forms.TextBox Pob;
    public TIfa tIfa;
    public System.Data.DataView Ifa;
    public System.Data.DataRowView drv;
    private TKupci tKupci;
    public System.Data.DataView Kupci;
    public XRac xRac;
    private VRacline vRacline;
    public System.Data.DataView Racline;
    private System.Data.DataRowView drvRacline;
    private System.Windows.Forms.BindingManagerBase currencyManager;
    private VPorez vPorez;
    public System.Data.DataView Porez;
    private TKonto tKonto;
    public System.Data.DataView Konto;
    protected string mDok;
    private int tipIfa;
    private string OpisIfa;
    public DateTime mDatum = DateTime.Now;
    public double SavPorez;
    public bool AutoFak;
    protected string lnOpis = "";
		/// <summary>
		/// Loads every supplier and every account into memory before InitializeComponent, then
		/// binds the grids and fills the type and tax combos.
		/// </summary>
		public IfaUpis() {
      mDok = "IFA";
			tIfa = new TIfa();
			Ifa = new DataView(tIfa.Table);
      Ifa.Sort = "Broj";
			tKupci = new TKupci();
			tKupci.Da.Fill(tKupci.Table);
			Kupci = new DataView(tKupci.Table);
			Kupci.Sort = "Kupac";
			xRac = new XRac();
			vRacline = new VRacline();
			Racline = new DataView(vRacline.Table);
			// Line grid position changes go to currencyManager_PositionChanged, which fills
			// defaults into each newly added line.
			currencyManager = BindingContext[Racline];
			currencyManager.PositionChanged += new System.EventHandler(currencyManager_PositionChanged);
			vPorez = new VPorez();
			Porez = new DataView(vPorez.Table);

      tKonto = new TKonto();
      tKonto.Da.Fill(tKonto.Table);
      Konto = new DataView(tKonto.Table);
      Konto.Sort = "GkKonto";
			InitializeComponent();
			Text = "Upis ulaznih faktura - " + User.Naziv;
      Help.HelpNamespace = User.WebHelp + "racuni/ifa/ifaupis.html";
      Knjizit.Enabled = User.Valid;
			// The invoice type names come from the TipRacuna column's extended properties, so the
			// cBox index is the stored TipRacuna value.
			string[] formati = (string[])tIfa.Table.Columns["TipRacuna"].ExtendedProperties["Formati"];
			cBox.Items.AddRange(formati);

			formati = (string[])tIfa.Table.Columns["Racun"].ExtendedProperties["Formati"];

      PnKonto.Visible = true;
			Grid.DataSource = Racline;
			Grid.ColArray = new string[] { "Proizvod", "Naziv", "Tekst", "Cijena", "Porez", "Iznos" };
      Grid.ReadOnly = false;
      Grid.ExitTo = OPIS;
      Grid.Columns[1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

      Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			// Setting ColArray needs a data source, so porez is bound briefly and then detached
			// until Obracun binds the filtered tax view.
			porez.DataSource = Porez;
			porez.ColArray = new string[] { "NazivPoreza", "PorezOsn", "PorezIznos" };
      porez.DataSource = null;
      // The combo is filled from the unsorted Porez view, so a combo index matches the same index
      // in Porez.Table.Rows, which porezCombo_SelectedIndexChanged depends on.
      foreach (DataRowView r in Porez) {
        porezCombo.Items.Add(r["Opis"].ToString());
        }
      // This selection raises porezCombo_SelectedIndexChanged, which returns at once because no
      // line has been entered yet.
      porezCombo.SelectedIndex = 0;
      }
		/// <summary>
		/// Binds the supplier and reference boxes to xRac and the date, amount and description
		/// boxes to the Ifa view; IfaInit later swaps the xRac bindings onto each new xRac.
		/// </summary>
		protected void BindData() {
			Naziv.DataBindings.Add(new System.Windows.Forms.Binding("Text", xRac, "Naziv"));
			Ulica.DataBindings.Add(new System.Windows.Forms.Binding("Text", xRac, "Ulica"));
			Posta.DataBindings.Add(new System.Windows.Forms.Binding("Text", xRac, "Posta"));
      Grad.DataBindings.Add(new System.Windows.Forms.Binding("Text", xRac, "Grad"));
			OIB.DataBindings.Add(new System.Windows.Forms.Binding("Text", xRac, "Oib"));
			DATUM.DataBindings.Add(new System.Windows.Forms.Binding("Value", Ifa, "Datum"));
			VALUTA.DataBindings.Add(new System.Windows.Forms.Binding("Value", Ifa, "Valuta"));
      Mod.DataBindings.Add(new Binding("Text", xRac, "Mod"));
      Pob.DataBindings.Add(new Binding("Text", xRac, "Pob"));
      IZNOS.DataBindings.Add(new System.Windows.Forms.Binding("Value", Ifa, "Iznos"));
      Data.Bind(ref OPIS, Ifa, "Opis");
			}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Apart from layout, this wires the handlers; IZNOS.Validating goes to DATUM_Validating
		/// and Load goes to IfaBase_Load.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
      DataGridViewCellStyle gridStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle gridStyleA = new DataGridViewCellStyle();
      this.PnRacun = new System.Windows.Forms.Panel();
      this.IdRacuna = new System.Windows.Forms.Panel();
      this.Mod = new System.Windows.Forms.TextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.Pob = new System.Windows.Forms.TextBox();
      this.lb = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.DATUM = new DateTimeEdit();
      this.VALUTA = new DateEdit();
      this.cBox = new System.Windows.Forms.ComboBox();
      this.Broj = new BrojEdit();
      this.PnKupac = new System.Windows.Forms.Panel();
      this.Grad = new System.Windows.Forms.TextBox();
      this.Posta = new System.Windows.Forms.TextBox();
      this.lc = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.Naziv = new System.Windows.Forms.TextBox();
      this.Ulica = new System.Windows.Forms.TextBox();
      this.Kup = new System.Windows.Forms.TextBox();
      this.OIB = new System.Windows.Forms.TextBox();
      this.PnIznos = new System.Windows.Forms.Panel();
      this.Koment = new System.Windows.Forms.ComboBox();
      this.label6 = new System.Windows.Forms.Label();
      this.PnKonto = new System.Windows.Forms.Panel();
      this.label7 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.BrojKonta = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.IZNOS = new NumEdit();
      this.panel1 = new System.Windows.Forms.Panel();
      this.OPIS = new System.Windows.Forms.TextBox();
      this.Help = new System.Windows.Forms.HelpProvider();
      this.porezCombo = new System.Windows.Forms.ComboBox();
      this.InputOpis = new System.Windows.Forms.TextBox();
      this.Stampat = new PrintBtn();
      this.porez = new myGridView();
      this.Knjizit = new SaveBtn();
      this.Odustat = new ExitBtn();
      this.Grid = new myGridView();
      this.toolTip1 = new MyToolTip(this.components);
      this.PnRacun.SuspendLayout();
      this.IdRacuna.SuspendLayout();
      this.PnKupac.SuspendLayout();
      this.PnIznos.SuspendLayout();
      this.PnKonto.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.porez)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.SuspendLayout();
      // 
      // PnRacun
      // 
      this.PnRacun.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.PnRacun.Controls.Add(this.IdRacuna);
      this.PnRacun.Controls.Add(this.PnKupac);
      this.PnRacun.Location = new System.Drawing.Point(0, 0);
      this.PnRacun.Name = "PnRacun";
      this.PnRacun.Size = new System.Drawing.Size(792, 210);
      this.PnRacun.TabIndex = 0;
      this.PnRacun.Text = "panel1";
      this.PnRacun.Validated += new System.EventHandler(this.PnRacun_Validated);
      // 
      // IdRacuna
      // 
      this.IdRacuna.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.IdRacuna.Controls.Add(this.Mod);
      this.IdRacuna.Controls.Add(this.label10);
      this.IdRacuna.Controls.Add(this.Pob);
      this.IdRacuna.Controls.Add(this.lb);
      this.IdRacuna.Controls.Add(this.label4);
      this.IdRacuna.Controls.Add(this.label1);
      this.IdRacuna.Controls.Add(this.DATUM);
      this.IdRacuna.Controls.Add(this.VALUTA);
      this.IdRacuna.Controls.Add(this.cBox);
      this.IdRacuna.Controls.Add(this.Broj);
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
      this.Mod.Text = "0";
      this.Mod.TabStop = false;
      this.Mod.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(54, 172);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(115, 19);
      this.label10.TabIndex = 9;
      this.label10.Text = "Poziv na broj:";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
      // lb
      // 
      this.lb.Location = new System.Drawing.Point(117, 61);
      this.lb.Name = "lb";
      this.lb.Size = new System.Drawing.Size(89, 24);
      this.lb.TabIndex = 0;
      this.lb.Text = "Faktura br.";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(80, 105);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(104, 19);
      this.label4.TabIndex = 1;
      this.label4.Text = "Datum:";
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(80, 135);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(88, 19);
      this.label1.TabIndex = 2;
      this.label1.Text = "Valuta:";
      // 
      // DATUM
      // 
      this.DATUM.Format = "dd.MM.yyyy";
      this.DATUM.Location = new System.Drawing.Point(189, 102);
      this.DATUM.MaxLength = 18;
      this.DATUM.Name = "DATUM";
      this.DATUM.Size = new System.Drawing.Size(130, 26);
      this.DATUM.TabIndex = 2;
      this.DATUM.Text = "dd.MM.yyyy";
      this.DATUM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.DATUM.Value = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
      this.DATUM.Leave += new System.EventHandler(this.DATUM_Leave);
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
      this.VALUTA.Text = "dd.MM.yyyy";
      this.VALUTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.VALUTA.Value = new System.DateTime(2006, 6, 8, 0, 0, 0, 0);
      this.VALUTA.Year = 2006;
      // 
      // cBox
      // 
      this.cBox.Location = new System.Drawing.Point(78, 19);
      this.cBox.Name = "cBox";
      this.cBox.Size = new System.Drawing.Size(243, 27);
      this.cBox.TabIndex = 0;
      this.cBox.TabStop = false;
      this.cBox.SelectedIndexChanged += new System.EventHandler(this.cBox_SelectedIndexChanged);
      // 
      // Broj
      // 
      this.Broj.Location = new System.Drawing.Point(231, 58);
      this.Broj.MaxLength = 5;
      this.Broj.Name = "Broj";
      this.Broj.Size = new System.Drawing.Size(65, 26);
      this.Broj.TabIndex = 1;
      this.Broj.TabStop = false;
      this.Broj.Text = "0";
      this.Broj.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.Broj.Leave += new System.EventHandler(this.Broj_Leave);
      // 
      // PnKupac
      // 
      this.PnKupac.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.PnKupac.Controls.Add(this.Grad);
      this.PnKupac.Controls.Add(this.Posta);
      this.PnKupac.Controls.Add(this.lc);
      this.PnKupac.Controls.Add(this.label5);
      this.PnKupac.Controls.Add(this.Naziv);
      this.PnKupac.Controls.Add(this.Ulica);
      this.PnKupac.Controls.Add(this.Kup);
      this.PnKupac.Controls.Add(this.OIB);
      this.PnKupac.Location = new System.Drawing.Point(0, 0);
      this.PnKupac.Name = "PnKupac";
      this.PnKupac.Size = new System.Drawing.Size(393, 210);
      this.PnKupac.TabIndex = 0;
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
      // lc
      // 
      this.lc.Location = new System.Drawing.Point(61, 22);
      this.lc.Name = "lc";
      this.lc.Size = new System.Drawing.Size(50, 19);
      this.lc.TabIndex = 0;
      this.lc.Text = "Kupac";
      this.lc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(86, 164);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(104, 19);
      this.label5.TabIndex = 1;
      this.label5.Text = "OIB:";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
      this.Naziv.Validated += new System.EventHandler(this.Naziv_Validated);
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
      // Kup
      // 
      this.Kup.Location = new System.Drawing.Point(116, 20);
      this.Kup.MaxLength = 3;
      this.Kup.Name = "Kup";
      this.Kup.Size = new System.Drawing.Size(35, 26);
      this.Kup.TabIndex = 0;
      this.Kup.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.Kup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Kup_KeyDown);
      this.Kup.Leave += new System.EventHandler(this.Kup_Leave);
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
      this.PnIznos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.PnIznos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.PnIznos.Controls.Add(this.Koment);
      this.PnIznos.Controls.Add(this.label6);
      this.PnIznos.Controls.Add(this.PnKonto);
      this.PnIznos.Controls.Add(this.label3);
      this.PnIznos.Controls.Add(this.IZNOS);
      this.PnIznos.Controls.Add(this.panel1);
      this.PnIznos.Location = new System.Drawing.Point(0, 383);
      this.PnIznos.Name = "PnIznos";
      this.PnIznos.Size = new System.Drawing.Size(792, 103);
      this.PnIznos.TabIndex = 4;
      // 
      // Koment
      // 
      this.Koment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Koment.Items.AddRange(new object[] {
            "",
            "Hrana-potrošna",
            "Oprema-Investicija",
            "Energenti-električna",
            "Energenti-plin",
            "Usluge",
            "PDV obračun PS"});
      this.Koment.Location = new System.Drawing.Point(83, 72);
      this.Koment.Name = "Koment";
      this.Koment.Size = new System.Drawing.Size(687, 23);
      this.Koment.TabIndex = 4;
      this.Koment.TabStop = false;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label6.Location = new System.Drawing.Point(10, 75);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(67, 15);
      this.label6.TabIndex = 3;
      this.label6.Text = "Komentar:";
      // 
      // PnKonto
      // 
      this.PnKonto.BackColor = System.Drawing.Color.Khaki;
      this.PnKonto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.PnKonto.Controls.Add(this.label7);
      this.PnKonto.Controls.Add(this.label9);
      this.PnKonto.Controls.Add(this.BrojKonta);
      this.PnKonto.Location = new System.Drawing.Point(9, 0);
      this.PnKonto.Name = "PnKonto";
      this.PnKonto.Size = new System.Drawing.Size(410, 70);
      this.PnKonto.TabIndex = 0;
      this.PnKonto.Visible = false;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(25, 12);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(153, 19);
      this.label7.TabIndex = 0;
      this.label7.Text = "Konto:";
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(25, 39);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(375, 19);
      this.label9.TabIndex = 1;
      this.label9.Text = "204350 - Isporuka usluga";
      // 
      // BrojKonta
      // 
      this.BrojKonta.Location = new System.Drawing.Point(194, 9);
      this.BrojKonta.Name = "BrojKonta";
      this.BrojKonta.Size = new System.Drawing.Size(100, 26);
      this.BrojKonta.TabIndex = 2;
      this.BrojKonta.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrojKonta_KeyDown);
      this.BrojKonta.Validating += new System.ComponentModel.CancelEventHandler(this.BrojKonta_Validating);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(440, 32);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(136, 19);
      this.label3.TabIndex = 1;
      this.label3.Text = "Iznos:";
      // 
      // IZNOS
      // 
      this.IZNOS.DisplayMask = "#.#00,00";
      this.IZNOS.Location = new System.Drawing.Point(640, 28);
      this.IZNOS.MaxLength = 15;
      this.IZNOS.Name = "IZNOS";
      this.IZNOS.Size = new System.Drawing.Size(130, 26);
      this.IZNOS.TabIndex = 2;
      this.IZNOS.TabStop = false;
      this.IZNOS.Text = "0,00";
      this.IZNOS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.IZNOS.Value = 0D;
      this.IZNOS.Validating += new System.ComponentModel.CancelEventHandler(this.DATUM_Validating);
      // 
      // panel1
      // 
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel1.Location = new System.Drawing.Point(620, -72);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(2, 371);
      this.panel1.TabIndex = 19;
      this.panel1.Text = "panel1";
      // 
      // OPIS
      // 
      this.OPIS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.OPIS.Location = new System.Drawing.Point(20, 337);
      this.OPIS.Name = "OPIS";
      this.OPIS.Size = new System.Drawing.Size(319, 26);
      this.OPIS.TabIndex = 3;
      // 
      // porezCombo
      // 
      this.porezCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.porezCombo.FormattingEnabled = true;
      this.porezCombo.Location = new System.Drawing.Point(401, 240);
      this.porezCombo.Name = "porezCombo";
      this.porezCombo.Size = new System.Drawing.Size(379, 27);
      this.porezCombo.TabIndex = 8;
      this.porezCombo.Visible = false;
      this.porezCombo.SelectedIndexChanged += new System.EventHandler(this.porezCombo_SelectedIndexChanged);
      // 
      // InputOpis
      // 
      this.InputOpis.Location = new System.Drawing.Point(39, 240);
      this.InputOpis.MaxLength = 250;
      this.InputOpis.Multiline = true;
      this.InputOpis.Name = "InputOpis";
      this.InputOpis.Size = new System.Drawing.Size(600, 179);
      this.InputOpis.TabIndex = 0;
      this.InputOpis.Visible = false;
      this.InputOpis.Leave += new System.EventHandler(this.InputOpis_Leave);
      // 
      // Stampat
      // 
      this.Stampat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.Stampat.BackColor = System.Drawing.SystemColors.Control;
      this.Stampat.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Stampat.Location = new System.Drawing.Point(106, 500);
      this.Stampat.Mod = 0;
      this.Stampat.Name = "Stampat";
      this.Stampat.PreviewText = "Pregled računa";
      this.Stampat.PrintText = "Ispis računa";
      this.Stampat.Simplex = false;
      this.Stampat.Size = new System.Drawing.Size(120, 30);
      this.Stampat.TabIndex = 5;
      this.Stampat.Text = "Ispis računa";
      this.Stampat.Click += new System.EventHandler(this.Stampat_Click);
      // 
      // porez
      // 
      this.porez.AdjustWidth = 0;
      this.porez.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.porez.BackgroundColor = System.Drawing.SystemColors.ControlLight;
      this.porez.ColArray = null;
      headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      headerStyle.BackColor = System.Drawing.Color.Khaki;
      headerStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      headerStyle.WrapMode = DataGridViewTriState.True;
      this.porez.ColumnHeadersDefaultCellStyle = headerStyle;
      this.porez.ColumnHeadersHeight = 24;
      this.porez.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      cellStyle.BackColor = System.Drawing.SystemColors.Window;
      cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
      cellStyle.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
      cellStyle.SelectionForeColor = System.Drawing.Color.Black;
      cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.porez.DefaultCellStyle = cellStyle;
      this.porez.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.porez.EnableHeadersVisualStyles = false;
      this.porez.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.porez.Location = new System.Drawing.Point(372, 308);
      this.porez.Name = "porez";
      this.porez.ReadOnly = true;
      this.porez.RowHeadersVisible = false;
      this.porez.RowHeadersWidth = 25;
      this.porez.RowTemplate.Height = 24;
      this.porez.Size = new System.Drawing.Size(420, 76);
      this.porez.TabIndex = 2;
      this.porez.TabStop = false;
      // 
      // Knjizit
      // 
      this.Knjizit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.Knjizit.Enabled = false;
      this.Knjizit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Knjizit.Location = new System.Drawing.Point(325, 502);
      this.Knjizit.Name = "Knjizit";
      this.Knjizit.Size = new System.Drawing.Size(120, 30);
      this.Knjizit.TabIndex = 6;
      this.Knjizit.Text = "Knjiženje";
      this.Knjizit.Click += new System.EventHandler(this.Knjizit_Click);
      // 
      // Odustat
      // 
      this.Odustat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.Odustat.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Odustat.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Odustat.Location = new System.Drawing.Point(550, 502);
      this.Odustat.Name = "Odustat";
      this.Odustat.Size = new System.Drawing.Size(120, 30);
      this.Odustat.TabIndex = 7;
      this.Odustat.Text = "Odustani";
      // 
      // Grid
      // 
      this.Grid.AdjustWidth = 0;
      this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.Grid.BackgroundColor = System.Drawing.SystemColors.ControlLight;
      this.Grid.ColArray = null;
      gridStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      gridStyle.BackColor = System.Drawing.Color.Khaki;
      gridStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      gridStyle.ForeColor = System.Drawing.SystemColors.WindowText;
      gridStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      gridStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      gridStyle.WrapMode = DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = gridStyle;
      this.Grid.ColumnHeadersHeight = 24;
      this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      gridStyleA.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      gridStyleA.BackColor = System.Drawing.SystemColors.Window;
      gridStyleA.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      gridStyleA.ForeColor = System.Drawing.SystemColors.ControlText;
      gridStyleA.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
      gridStyleA.SelectionForeColor = System.Drawing.Color.Black;
      gridStyleA.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = gridStyleA;
      this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.Grid.EnableHeadersVisualStyles = false;
      this.Grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Grid.Location = new System.Drawing.Point(0, 211);
      this.Grid.Name = "Grid";
      this.Grid.ReadOnly = true;
      this.Grid.RowHeadersVisible = false;
      this.Grid.RowHeadersWidth = 25;
      this.Grid.RowTemplate.Height = 24;
      this.Grid.Size = new System.Drawing.Size(792, 98);
      this.Grid.TabIndex = 1;
      this.Grid.ColKeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_ColKeyDown);
      this.Grid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellEnter);
      this.Grid.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellLeave);
      this.Grid.Leave += new System.EventHandler(this.Grid_Leave);
      // 
      // toolTip1
      // 
      this.toolTip1.AutomaticDelay = 6000;
      this.toolTip1.AutoPopDelay = 60000;
      this.toolTip1.InitialDelay = 10;
      this.toolTip1.IsBalloon = true;
      this.toolTip1.ReshowDelay = 10;
      // 
      // IfaUpis
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
      this.ClientSize = new System.Drawing.Size(792, 549);
      this.Controls.Add(this.InputOpis);
      this.Controls.Add(this.porezCombo);
      this.Controls.Add(this.Stampat);
      this.Controls.Add(this.porez);
      this.Controls.Add(this.PnRacun);
      this.Controls.Add(this.Knjizit);
      this.Controls.Add(this.Odustat);
      this.Controls.Add(this.PnIznos);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.OPIS);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "IfaUpis";
      this.Help.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Zaprimanje faktura";
      this.Load += new System.EventHandler(this.IfaBase_Load);
      this.PnRacun.ResumeLayout(false);
      this.IdRacuna.ResumeLayout(false);
      this.IdRacuna.PerformLayout();
      this.PnKupac.ResumeLayout(false);
      this.PnKupac.PerformLayout();
      this.PnIznos.ResumeLayout(false);
      this.PnIznos.PerformLayout();
      this.PnKonto.ResumeLayout(false);
      this.PnKonto.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.porez)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
      }
		[STAThread]
		public static DialogResult Run() {
      IfaUpis f = new IfaUpis();
      f.Stampat.Visible = false;
      f.Knjizit.Left = 140;
      f.Odustat.Left = 540;
      return f.ShowDialog();
			}
		/// <summary>
		/// Runs the type handler, which calls IfaInit, before BindData, so the first bindings
		/// attach to the xRac that IfaInit created.
		/// </summary>
		protected virtual void IfaBase_Load(object sender, System.EventArgs e) {
			cBox.SelectedIndex = 0;
			cBox_SelectedIndexChanged(cBox, e);
      Koment.SelectedIndex = 0;
      xRac.Mod = "0";
      BindData();
      }
    protected void cBox_SelectedIndexChanged(object sender, System.EventArgs e) {
      // While AutoFak is set the type, number and description are left as they are.
      if (AutoFak) return;
      tipIfa = cBox.SelectedIndex;
      // The next number comes from Data.Rb, filtered by the chosen TipRacuna.
      Broj.Value = Data.Rb("Ifa", "TipRacuna=" + tipIfa.ToString());
      OPIS.TabStop = true;
      switch (tipIfa) {
        case 0:
          OpisIfa = "Ulazna faktura broj ";
          OPIS.TabStop = false;
          break;
        case 1:
          OpisIfa = "RN broj ";
          OPIS.SelectionStart = 3;
          OPIS.SelectionLength = 12;
          break;
        case 2:
          OpisIfa = "PČRA broj ";
          break;
        case 3:
          OpisIfa = "Račun broj ";
          break;
        }
      IfaInit();
      // For example, type 3 with number 17 gives the description "Račun broj 17".
      OPIS.Text = OpisIfa + Broj.Text;
      }

    /// <summary>
    /// Resets the form for a new invoice: lines and tax sums are cleared and Ifa is emptied, so it
    /// holds only the single new row drv.
    /// </summary>
    public void IfaInit() {
      Height = 600;
      xRac = new XRac { Mod = xRac.Mod };
      // Boxes bound by BindData follow the new xRac, so they show and take this invoice's values.
      foreach (Control c in new Control[] { Naziv, Ulica, Posta, Grad, OIB, Mod, Pob })
        if (c.DataBindings.Count > 0) {
          // Only boxes that already have a binding are rebound; on the first call from
          // IfaBase_Load none do yet, because BindData runs afterwards.
          string polje = c.DataBindings[0].BindingMemberInfo.BindingField;
          c.DataBindings.Clear();
          c.DataBindings.Add(new Binding("Text", xRac, polje));
          }
      if (Racline.Count > 0) vRacline.Table.Clear();
      porez.DataSource = null;
      if (Ifa.Count > 0) tIfa.Table.Clear();
      drv = Ifa.AddNew();
      drv.BeginEdit();
      drv["Datum"] = mDatum;
      drv["Broj"] = Broj.Text;
      drv["TipRacuna"] = tipIfa;
      drv["Djelatnik"] = User.Op;
      IZNOS.Value = 0;
      // The default counter account comes from User.Kpl[46]; type 1 uses User.Kpl[4] instead,
      // along with its name.
      BrojKonta.Text = User.Kpl[46];
      label9.Text = User.KplNaziv[46];
      if (tipIfa==1) {
        BrojKonta.Text = User.Kpl[4];
        label9.Text = User.KplNaziv[4];
        }
      drv.EndEdit();
      Kup.Text = "";
      Kup.Focus();
      }
    /// <summary>
    /// F2 opens the supplier search, and the code it returns is written into Kup.
    /// </summary>
    private void Kup_KeyDown(object c, System.Windows.Forms.KeyEventArgs e) {
      if (e.KeyCode == Keys.F2) {
        Kup.Text = KupTrazi.Run(tKupci);
        DATUM.Focus();
        }
      }
    public void Kup_Leave(object sender, System.EventArgs e) {
		// Moving to cancel or to the type combo skips the lookup, so the user can leave the field
		// without picking a supplier.
		if (Odustat.Focused | cBox.Focused) return;
    if (AutoFak) return;
    // Code "1" skips the supplier table: Kupac is set to "1", the name is fixed, and the amount is
    // typed directly into IZNOS.
    if (Kup.Text == "1") {
      drv.BeginEdit();
      drv["Kupac"] = "1";
      drv.EndEdit();
      xRac.Naziv = "Stalni dobavljač";
      toolTip1.SetToolTip(IZNOS, "Iznos računa");
      DATUM.Focus();
      return;
      }
    toolTip1.SetToolTip(IZNOS, "");
		// The typed code is compared as quoted text, so an empty code, letters or a cancelled
		// search find no supplier instead of making RowFilter throw.
		Kupci.RowFilter = "Convert(Id, 'System.String')='" + Kup.Text.Replace("'", "''") + "'";
		// When no supplier matches, the search dialog runs and the filter is applied again to the
		// code it returns.
		if (Kupci.Count == 0) {
			Kup.Text = KupTrazi.Run(tKupci);
			Kupci.RowFilter = "Convert(Id, 'System.String')='" + Kup.Text.Replace("'", "''") + "'";
			}
		if (!this.LoockupKup()) Kup.Focus(); else DATUM.Focus();
		// The reference joins supplier code and number, e.g. supplier 12 and number 345 give
		// "12-345".
		xRac.Pob = Kup.Text + "-" + Broj.TrimText;
    Pob.Text = xRac.Pob;
		}
	/// <summary>
	/// Copies the first supplier that matches the current Kupci filter into drv and xRac, and also
	/// sets the boxes directly; returns false when the filter matched nothing.
	/// </summary>
	public bool LoockupKup() {
		if (Kupci.Count ==0)  return false;
    drv.BeginEdit();
    drv["Kupac"] = Kupci[0]["Kupac"];
    drv.EndEdit();
		xRac.Naziv = Kupci[0]["Naziv"].ToString().Trim();
    xRac.Ulica = Kupci[0]["Ulica"].ToString().Trim();
    xRac.Posta = Kupci[0]["Posta"].ToString();
    xRac.Grad = Kupci[0]["Grad"].ToString();
    xRac.Oib = Kupci[0]["Oib"].ToString().Trim();
    xRac.TipDostave = Convert.ToInt16(Kupci[0]["TipDostave"]);
    xRac.AdresaDostave = Kupci[0]["AdresaDostave"].ToString().Trim();
    Naziv.Text = xRac.Naziv;
    Ulica.Text = xRac.Ulica;
    Posta.Text = xRac.Posta;
    Grad.Text = xRac.Grad;
    OIB.Text = xRac.Oib;
		return true;
		}
    private void Naziv_Validated(object c, System.EventArgs e) {
      if (!Naziv.Modified)
        DATUM.Focus();
      }
		private void Broj_Leave(object c, System.EventArgs e) {
      if (AutoFak)return;
      // Broj.Modified means the user typed a number by hand, and the user is told about it.
      if (Broj.Modified) Javi.Poruka("Preskočio si <F2>, sistem joj je dao novi broj.");
      xRac.Pob = Kup.Text + "-" + Broj.TrimText;
			DATUM.Focus();
			}
    /// <summary>
    /// Remembers the date in mDatum, which IfaInit uses for the next header row.
    /// </summary>
    private void DATUM_Leave(object c, System.EventArgs e) {
      mDatum = DATUM.Value;
      // For supplier "1" the due date equals the invoice date, and Shift+Tab sends focus back.
      if (Kup.Text=="1") {
        VALUTA.Text = DATUM.Text;
        SendKeys.Send("+{tab}");
        return;
        }
      // The due date adds the supplier's Grace days from the last Kupci lookup, e.g. a date of
      // 1.3. with Grace 15 gives 16.3.
      VALUTA.Value = DATUM.Value.AddDays(Convert.ToInt16(Kupci[0]["Grace"]));
      drv["Valuta"] = VALUTA.Value;
      }

    /// <summary>
    /// When the header panel loses focus, the number is written to drv and the xRac number gets a
    /// suffix, e.g. 345 becomes "345-1", or "345-IPZ" for type 1.
    /// </summary>
    private void PnRacun_Validated(object c, System.EventArgs e) {
      if (Odustat.Focused) return;
			drv["Broj"] = Broj.Text;
      xRac.Broj =Broj.TrimText + "-1";
      if (tipIfa == 1) xRac.Broj = Broj.TrimText + "-IPZ";
      if (AutoFak) return;
      if (Kup.Text == "1") {
        OPIS.Text = "Stalni dobavljač-RN broj " + Broj.TrimText;
        IZNOS.Focus();
        }
      else
        OPIS.Text = OpisIfa + Broj.TrimText;
      drv["Opis"] = OPIS.Text;
      }
		/// <summary>
		/// Fills defaults into a line the grid has just added; the new row is already counted in
		/// Racline, so the third line gets RbStavke 3.
		/// </summary>
		private void currencyManager_PositionChanged(object sender, EventArgs e) {
			if (currencyManager.Position<0) return;
			drvRacline = Racline[currencyManager.Position];
			if (drvRacline.IsNew) {
				drvRacline.BeginEdit();
				drvRacline["RbStavke"] = Racline.Count;
				drvRacline["Proizvod"] = "0";
				// lnOpis holds the text from the previous line's Opis, which Grid_CellLeave saves,
				// so a new line repeats it.
				drvRacline["Opis"] = lnOpis;
				drvRacline["DugujeVise"] = "D";
				drvRacline["Kolicina"] = 1;
				drvRacline["Porez"] = "PDV";
				// When User.PdvObracun is 2, new lines get tax code Z0 instead of PDV.
				if (User.PdvObracun==2) drvRacline["Porez"] = "Z0";
				SendKeys.Send("+{tab}");
				}
			}
		private void Grid_CellEnter(object c, System.Windows.Forms.DataGridViewCellEventArgs e) {
			// Entering the tax column shows porezCombo, which writes the chosen code back into the
			// line.
			if (e.ColumnIndex == 4) porezCombo.Visible = true;
      if (e.ColumnIndex == 5) {
        porezCombo.Visible = false;
        double vPopust = Convert.ToDouble(drvRacline["Popust"]);
        // Line amount is quantity times the discounted price, e.g. Cijena 200, Popust 10, Kolicina
        // 3 gives 180 × 3 = 540.00.
        double lnJC = Convert.ToDouble(drvRacline["Cijena"]) * ((100 - vPopust) / 100);
        drvRacline["Iznos"] = Math.Round(Convert.ToDouble(drvRacline["Kolicina"]) * lnJC, 2);
        SendKeys.Send("+{tab}");
        }
			}
		private void Grid_CellLeave(object c, System.Windows.Forms.DataGridViewCellEventArgs e) {
			if (e.ColumnIndex == 3) {
				lnOpis = drvRacline["Opis"].ToString();
				SendKeys.Send("+{tab}");
				}
			}
		/// <summary>
		/// F2 in column 1 commits the line and opens the larger InputOpis box with the cell's
		/// current text for editing.
		/// </summary>
		private void Grid_ColKeyDown(object c, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.F2 & Grid.CurrentCell.ColumnIndex == 1) {
				drvRacline.EndEdit();
				TextBox celija = (TextBox)Grid.EditingControl;
				InputOpis.Visible = true;
				InputOpis.Text = celija.Text;
				InputOpis.Focus();
				}
			}
		private void InputOpis_Leave(object c, System.EventArgs e) {
      // More than two lines of text make the form taller.
      if (InputOpis.Lines.Length > 2) Height = 650;
			Grid.Rows[Grid.CurrentCell.RowIndex].Cells["Opis"].Value = InputOpis.Text;
			Grid.Focus();
			InputOpis.Visible = false;
			}
    private void porezCombo_SelectedIndexChanged(object c, System.EventArgs e) {
      if (drvRacline == null) return;
			// Maps the combo index to a tax table row by position, which relies on both keeping
			// the order they were filled in.
			drvRacline["Porez"] = Porez.Table.Rows[porezCombo.SelectedIndex]["PorezOznaka"].ToString();
      drvRacline.EndEdit();
      Grid.Focus();
			porezCombo.Visible = false;
      }

		/// <summary>
		/// Focus moving to InputOpis or porezCombo belongs to grid editing and returns to the grid,
		/// so totals are recalculated only when the user really leaves.
		/// </summary>
		private void Grid_Leave(object c, EventArgs e) {
			if (InputOpis.Focused) return;
			if (porezCombo.Focused || ActiveControl == porezCombo) return;
			// Lines with a zero amount are dropped before the totals are computed.
			Data.DeleteZeroRow(Racline, "Iznos");
			Obracun();
			}

		/// <summary>
		/// Rebuilds the tax table, then adds each line's amount to the base of its tax code and
		/// adds its tax, rounded per line. The sums are copied into drv and the tax grid.
		/// </summary>
		public void Obracun() {
			// A new VPorez means the sums below go into a new table instead of onto the one filled
			// by the previous call.
			if (vPorez != null) vPorez = new VPorez();
			Porez = new DataView(vPorez.Table);
			Porez.RowFilter = "";
			Porez.Sort = "PorezOznaka";
			double lnOsnovica = 0;
			double lnIznosbezP = 0;
      SavPorez = 0;
      double lnIznosSaP = 0;
			foreach (DataRowView rv in Racline) {
				double lnIznos = Convert.ToDouble(rv["Iznos"]);
				double lnIznosb = Math.Round(Convert.ToDouble(rv["Cijena"]) * Convert.ToDouble(rv["Kolicina"]));
				lnOsnovica += lnIznosb;
				// Find needs the PorezOznaka sort set above; a line whose Porez code has no
				// matching rate gives -1: the user is told and the invoice is left without a total.
				int pos = Porez.Find(rv["Porez"].ToString());
				if (pos < 0) {
					Javi.Poruka("Oznaka poreza " + rv["Porez"] + " ne postoji.");
					IZNOS.Value = 0;
					return;
					}
				DataRowView porezRow = Porez[pos];
				porezRow["PorezOsn"] = Convert.ToDouble(porezRow["PorezOsn"]) + lnIznos;
				double lnPstop = Convert.ToDouble(porezRow["PorezStopa"]);
				// Tax is rounded per line, e.g. 100.00 at a 25 rate gives 25.00, so the total is a
				// sum of rounded values.
				double lnPorez = Math.Round(lnIznos * (lnPstop / 100), 2);
				porezRow["PorezIznos"] = (Convert.ToDouble(porezRow["PorezIznos"]) + lnPorez);
        // Positions 3 and 4 in the code-sorted view preselect comment entries 1 and 3.
        if (pos == 3) Koment.SelectedIndex = 1;
        if (pos == 4) Koment.SelectedIndex = 3;
				lnIznosbezP += lnIznos;
				SavPorez = SavPorez + lnPorez;
        lnIznosSaP += (lnIznos + lnPorez);
				}
			// With User.PdvObracun 2 no tax totals are kept, and the last comment entry is
			// selected.
			if (User.PdvObracun == 2) {
        Porez.Table.Clear();
        Koment.SelectedIndex = 6;
				}
      // Only codes that carry tax are shown and copied into drv.
      Porez.RowFilter = "PorezIznos <>0";
      Porez.Sort = "";
			porez.DataSource = Porez;
      drv.BeginEdit();
      // Codes starting with PDV, and any other code not starting with Cp, are stored in the drv
      // column of the same name. A Cp code instead sets Racun, OsnBezPoreza and the comment.
      foreach (DataRowView rv in Porez) {
				string oznaka = rv["PorezOznaka"].ToString();
        if (oznaka.Substring(0, 3) == "PDV") drv[oznaka] = rv["PorezIznos"];
        else if (oznaka.Substring(0, 2) == "Cp") {
					// For example, "Cp3" gives Racun 2 and selects comment entry 3, because Koment
					// has more than three items.
					int pos = Convert.ToInt16(oznaka.Substring(2));
          drv["Racun"] = pos-1;
          drv["OsnBezPoreza"] = rv["PorezOsn"];
          if (Koment.Items.Count > pos) Koment.SelectedIndex = pos;
          else Koment.SelectedIndex = 0;
          }
				else {
          var nazivPoreza = VPorez.NazivPoreza[oznaka];
          drv[oznaka] = rv["PorezIznos"];
					}
				}
			xRac.Osnovica = lnIznosbezP.ToString("#,##0.00");
      // For supplier "1" the typed IZNOS is kept; otherwise drv Iznos, which is bound to IZNOS,
      // becomes the sum with tax.
      if (Kup.Text == "1")
        drv["Opis"] = "Stalni dobavljač-RN broj " + Broj.TrimText;
      else
        drv["Iznos"] = lnIznosSaP;
			drv.EndEdit();
			if (IZNOS.Value == 0 && !AutoFak) {
				Javi.Poruka("Unos računa nije moguć jer fali iznos.");
				Broj.Focus();
				return;
				}
			}

    /// <summary>
    /// Handles IZNOS.Validating. For supplier "1" it replaces all lines with a single line whose
    /// price is the amount divided by 1.25, e.g. 125.00 gives 100.00.
    /// </summary>
    private void DATUM_Validating(object c, System.ComponentModel.CancelEventArgs e) {
      if (Kup.Text != "1") return;
      if (Racline.Count > 0) Racline.Table.Clear();
      drvRacline = Racline.AddNew();
      drvRacline["RbStavke"] = 1;
      drvRacline["Proizvod"] = "0";
      drvRacline["Opis"] = "Stalni dobavljač";
      drvRacline["DugujeVise"] = "D";
      drvRacline["Kolicina"] = 1;
      drvRacline["Porez"] = "PDV";
      drvRacline["Cijena"] = Math.Round(IZNOS.Value / 1.25, 2);
      drvRacline["Iznos"] = drvRacline["Cijena"];
      Grid.Focus();
      SendKeys.Send("{END}");
      }
    private void BrojKonta_KeyDown(object c, System.Windows.Forms.KeyEventArgs e) {
      if (e.KeyCode == Keys.F2)
        BrojKonta.Text = KontoTrazi.Run(tKonto);
      }
    /// <summary>
    /// Konto is sorted by GkKonto, so Find looks up the typed account. If it is unknown,
    /// KontoId.AddNew supplies a new value and focus stays in the field.
    /// </summary>
    private void BrojKonta_Validating(object c, System.ComponentModel.CancelEventArgs e) {
			string lsKonto = BrojKonta.Text.Trim();
			int res = Konto.Find(lsKonto);
      if (res<0) {
        Javi.Poruka("Unijeli ste nepostojeći konto. Unesite novi konto.");
        BrojKonta.Text = KontoId.AddNew(tKonto, BrojKonta.Text);
        e.Cancel = true;
        }
      else label9.Text = Konto[res]["Naziv"].ToString();
      }
    public virtual void Stampat_Click(object sender, System.EventArgs e) {
      }
		/// <summary>
		/// Posts the invoice: refuses a zero amount, writes the form values into drv, saves Ifa,
		/// writes the ledger rows, then resets for the next number.
		/// </summary>
		public virtual void Knjizit_Click(object sender, System.EventArgs e) {
			if (IZNOS.Value == 0) {
				Javi.Poruka("Račun je nemoguće unijeti jer nema iznosa!");
				return;
				}
			drv.BeginEdit();
			drv["Broj"] = Broj.Text;
			drv["Datum"] = DATUM.Value;
			drv["Kupac"] = Kup.Text;
			drv["Opis"] = OPIS.Text;
			drv["Iznos"] = IZNOS.Value;
      // Invoices from supplier "1" and invoices of type 2 are marked paid on entry, with balance
      // equal to the amount and due date equal to the invoice date.
      if (Kup.Text == "1") {
        drv["Saldo"] = drv["Iznos"];
        drv["Valuta"] = DATUM.Value;
        drv["Placeno"] = true;
        }
      if (tipIfa == 2) {
        drv["Saldo"] = drv["Iznos"];
        drv["Valuta"] = DATUM.Value;
        drv["Placeno"] = true;
        }
			drv.EndEdit();
			// Ifa is saved before UpisUGk, which reads drv Iznos and Broj for its rows.
			tIfa.Da.Update(tIfa.Table);
			UpisUGk();
			Broj.Value++;
      Pob.Text = "";
      porez.DataSource = null;
      Porez.RowFilter = "";
      int godina = DATUM.Value.Year;
      int mjesec = DATUM.Value.Month;
      int dan = DATUM.Value.Day;
      int sat = DateTime.Now.Hour;
      int minuta = DateTime.Now.Minute;
      // The next invoice keeps this invoice's date but takes the current hour and minute.
      mDatum = new DateTime(godina, mjesec, dan, sat, minuta, 0);
      IfaInit();
			Kup.Focus();
			}
		/// <summary>
		/// Writes the ledger rows for the posted invoice: one for the full amount, with BrojKonta
		/// as the transfer account, and a second for the tax total SavPorez when it is not zero.
		/// </summary>
		protected void UpisUGk() {
			TGk tGk = new TGk();
			DataView Gk = new DataView(tGk.Table);
			string lsPrijenosKonto = BrojKonta.Text;
			DataRowView rw = Gk.AddNew();
			rw.BeginEdit();

      rw["TipDok"] = mDok;
			rw["Broj"] = Broj.Text;
			rw["Datum"] = DATUM.Value;
			rw["Opis"] = OPIS.Text;
      if (Kup.Text == "1")
        rw["GkKonto"] = User.Kpl[6];
      else
        rw["GkKonto"] = User.Kpl[1] + Kup.Text;
			rw["Iznos"] = drv["Iznos"];
			rw["PrijenosKonto"] = lsPrijenosKonto;
			rw["GkPart"] = Kup.Text;
			rw.EndEdit();
      if (SavPorez != 0) {
        rw = Gk.AddNew();
        rw.BeginEdit();
        rw["TipDok"] = mDok;
        rw["Broj"] = Broj.Text;
        rw["Datum"] = DATUM.Value;

        rw["Opis"] = "Porez-Ifa broj " + drv["Broj"];
        // The tax row reverses the roles: the counter account becomes its main account and
        // User.Kpl[34] becomes its transfer account.
        rw["GkKonto"] = lsPrijenosKonto;
        rw["Iznos"] = SavPorez;
        rw["PrijenosKonto"] = User.Kpl[34];
        rw["GkPart"] = Kup.Text;
        rw.EndEdit();
        }
			tGk.Da.Update(tGk.Table);
			}
		}
	}
