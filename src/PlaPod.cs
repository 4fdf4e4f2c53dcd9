/*
 * A Windows Forms dialog that totals one month's payroll rows and turns the totals into payment
 * orders and posting entries. Leaving the month box (Mjesec_Leave) loads the matching Isplata rows
 * and the net-pay groups, filters the Pladef view to that month and calls Fill() to sum the rows
 * into the amount editors. The Print button prints or previews through PlaPodPrt. The Save button
 * writes payment orders to TVir (Save_7_4a), builds posting rows for TGk from the same totals,
 * prints them, saves them and closes the form. Saving relies on Mjesec_Leave having run first,
 * because it reads the Sdc text, the summed editors, TempTabPod12 and row 0 of the filtered
 * PladefDV.
 */
namespace Altetro
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class PlaPod : Form
    {
        private IContainer components;
        private PrintBtn printBtn1;
        private SaveBtn saveBtn1;
        private ExitBtn exitBtn1;
        private Label lblMjesecIsplate;
        public TextBox Mjesec;
        private Label label2;
        private Label label5;
        public NumEdit SBRUTO;
        private Panel panel1;
        private Label label10;
        private Label label15;
        private Label label24;
        private myGridView gridView1;
        public NumEdit MIO;
        public NumEdit SMIO1;
        public NumEdit SSTUP2;
        public NumEdit SPOREZ;
        private Label label25;
        public NumEdit NETO;
        private Panel panel2;
        private Label label36;
        private Label label48;
        private Label label26;
        private Label label23;
        public NumEdit ZDRA;
        public NumEdit ZAPO;
        public NumEdit SZDRA2;
        public NumEdit SZDRADOP;
        public NumEdit SPRIJEVOZ;
        public NumEdit OZLJEDA;
        public NumEdit SZAPO2;
        public NumEdit SREFUND;
        private Label label17;
        public NumEdit ISPLATA;
        private Panel panel3;
        private MyToolTip myToolTip1;
        /// <summary>
        /// Per-payee net-pay sums for the chosen month; the grid shows its Naz and Gkod columns,
        /// and Save_7_4a writes one net-pay order for each of its rows.
        /// </summary>
        private DataTable TempTabPod12;
        private HelpProvider hlpPlaPod;
        private NumEdit SPOREZN;
        private Label label22;
        public NumEdit ZAPOINV;
        public NumEdit SZAPOINV;
        private Label label27;
        private TIsplate Isplata;
        /// <summary>
        /// Unfiltered view over Isplata.Table, so its Count is the number of rows the last month
        /// query loaded.
        /// </summary>
        private DataView PodDV;
        private TPladef Pladef;
        /// <summary>
        /// After Mjesec_Leave sets RowFilter, row 0 of this view is the chosen month's definition
        /// row, and the save code reads its ISPLATA and Datum dates from it.
        /// </summary>
        private DataView PladefDV;
        /// <summary>
        /// Month text with a slash after the first two characters, e.g. "0524" gives "05/24";
        /// appended to every order and posting description.
        /// </summary>
        private string Sdc;
        /// <summary>
        /// Month text in the Dc form used by both queries (see Mjesec_Leave).
        /// </summary>
        private string Sdc1;

        /// <summary>
        /// Loads the Pladef definitions once, builds the layout, then sets the default month and
        /// binds the rate editors; nothing is summed until the month box is left.
        /// </summary>
        public PlaPod()
        {
            this.Isplata = new TIsplate();
            this.PodDV = new DataView(this.Isplata.Table);
            this.Pladef = new TPladef();
            this.Pladef.Da.Fill(this.Pladef.Table);
            this.PladefDV = new DataView(this.Pladef.Table);
            this.InitializeComponent();
            // Runs after InitializeComponent, so this title replaces the one assigned at the end
            // of that method.
            this.Text = "Obrazac Bl6-a    " + User.Naziv + "   Razdoblje isplate:  dd.mm.gggg.-dd.mm.gggg.";
            this.hlpPlaPod.HelpNamespace = User.WebHelp + "Place.htm";
            this.hlpPlaPod.SetShowHelp(this, true);
            // Defaults the month to the last Pladef row in view order.
            this.Mjesec.Text = this.PladefDV[this.PladefDV.Count - 1]["Mjesec"].ToString();
            this.TempTabPod12 = new DataTable("Iznos");
            string[] columnNames = new string[] { "Gkod", "Naz", "UserId" };
            Data.AddTableColumns(this.TempTabPod12, columnNames);
            DataView view = new DataView(this.TempTabPod12);
            this.gridView1.DataSource = view;
            this.gridView1.ColArray = new string[] { "Naz", "Gkod" };
            // Binding after InitializeComponent means the bound rate values replace the designer's
            // 0.0 defaults.
            this.BindPladef();
        }

        private void BindPladef()
        {
            // These editors follow the current row of PladefDV, so after the month filter is
            // applied they show that month's rates.
            this.MIO.DataBindings.Add(new Binding("Value", this.PladefDV, "MIO"));
            this.ZDRA.DataBindings.Add(new Binding("Value", this.PladefDV, "ZDRA"));
            this.ZAPO.DataBindings.Add(new Binding("Value", this.PladefDV, "ZAPO"));
            this.ZAPOINV.DataBindings.Add(new Binding("Value", this.PladefDV, "ZAPOINV"));
            this.OZLJEDA.DataBindings.Add(new Binding("Value", this.PladefDV, "OZLJEDA"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel3 holds the month box and gross pay, panel1 the employee
        /// contributions, tax and net pay, and panel2 the employer contributions, allowances and
        /// payout. It also wires the Save, Print, month Leave and Activated handlers. exitBtn1
        /// closes the dialog through its Cancel DialogResult and has no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            this.Label4 = new Label();
            this.saveBtn1 = new SaveBtn();
            this.exitBtn1 = new ExitBtn();
            this.panel1 = new Panel();
            this.gridView1 = new myGridView();
            this.label15 = new Label();
            this.MIO = new NumEdit();
            this.SMIO1 = new NumEdit();
            this.SSTUP2 = new NumEdit();
            this.SPOREZ = new NumEdit();
            this.label24 = new Label();
            this.label10 = new Label();
            this.NETO = new NumEdit();
            this.label25 = new Label();
            this.panel2 = new Panel();

            this.SPOREZN = new NumEdit();
            this.label22 = new Label();

            this.ZAPOINV = new NumEdit();
            this.SZAPOINV = new NumEdit();
            this.label27 = new Label();
            this.ZDRA = new NumEdit();
            this.SZDRA2 = new NumEdit();
            this.ZAPO = new NumEdit();
            this.SZAPO2 = new NumEdit();
            this.OZLJEDA = new NumEdit();
            this.SZDRADOP = new NumEdit();
            this.SREFUND = new NumEdit();
            this.SPRIJEVOZ = new NumEdit();
            this.ISPLATA = new NumEdit();
            this.label23 = new Label();
            this.label36 = new Label();
            this.label48 = new Label();
            this.label17 = new Label();
            this.label26 = new Label();
            this.panel3 = new Panel();
            this.SBRUTO = new NumEdit();
            this.label2 = new Label();
            this.label5 = new Label();
            this.Mjesec = new TextBox();
            this.lblMjesecIsplate = new Label();
            this.myToolTip1 = new MyToolTip(this.components);
            this.printBtn1 = new PrintBtn();
            this.printBtn1.BackColor = System.Drawing.SystemColors.Control;
            this.hlpPlaPod = new HelpProvider();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.gridView1).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            base.SuspendLayout();
            this.Label4.Location = new Point(0, 1);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(0x22d, 30);
            this.Label4.TabIndex = 0;
            this.Label4.Text = "Strana 6/2-a - ED (OSNOVE ZA ISPLATU PLAĆE):";
            this.saveBtn1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.saveBtn1.Font = new Font("ARIAL CE", 12f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.saveBtn1.Location = new Point(0xdd, 0x242);
            this.saveBtn1.Name = "saveBtn1";
            this.saveBtn1.Size = new Size(0x78, 0x1e);
            this.saveBtn1.TabIndex = 4;
            this.saveBtn1.Text = "&Spremi";
            this.saveBtn1.Click += new EventHandler(this.saveBtn1_Click);
            this.exitBtn1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.exitBtn1.DialogResult = DialogResult.Cancel;
            this.exitBtn1.Font = new Font("ARIAL CE", 12f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.exitBtn1.Location = new Point(0x178, 0x242);
            this.exitBtn1.Name = "exitBtn1";
            this.exitBtn1.Size = new Size(0x78, 0x1e);
            this.exitBtn1.TabIndex = 5;
            this.exitBtn1.Text = "&Odustani";
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.gridView1);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.MIO);
            this.panel1.Controls.Add(this.SMIO1);
            this.panel1.Controls.Add(this.SSTUP2);
            this.panel1.Controls.Add(this.SPOREZ);
            this.panel1.Controls.Add(this.label24);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.NETO);
            this.panel1.Controls.Add(this.label25);
            this.panel1.Location = new Point(0, 0x73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x22f, 0xcb);
            this.panel1.TabIndex = 1;
            this.gridView1.AdjustWidth = 0;
            this.gridView1.BackgroundColor = SystemColors.ControlLight;
            this.gridView1.ColArray = null;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = Color.Khaki;
            style.Font = new Font("ARIAL CE", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.gridView1.ColumnHeadersDefaultCellStyle = style;
            this.gridView1.ColumnHeadersHeight = 0x18;
            this.gridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = SystemColors.Window;
            style2.Font = new Font("ARIAL CE", 12f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            style2.ForeColor = SystemColors.ControlText;
            style2.SelectionBackColor = Color.LightSkyBlue;
            style2.SelectionForeColor = Color.Black;
            style2.WrapMode = DataGridViewTriState.False;
            this.gridView1.DefaultCellStyle = style2;
            this.gridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.gridView1.EnableHeadersVisualStyles = false;
            this.gridView1.Font = new Font("ARIAL CE", 12f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.gridView1.Location = new Point(0xbd, 60);
            this.gridView1.Name = "gridView1";
            this.gridView1.ReadOnly = true;
            this.gridView1.RowHeadersVisible = false;
            this.gridView1.RowHeadersWidth = 0x19;
            this.gridView1.Size = new Size(0x16f, 0x4e);
            this.gridView1.TabIndex = 3;
            this.label15.Location = new Point(1, 0x38);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x22d, 0x1c);
            this.label15.TabIndex = 2;
            this.label15.Text = "Strana 6/2-b - ZO (Doprinosi na plaću):";
            this.MIO.DisplayMask = "###,###,##0.00";
            this.MIO.Location = new Point(350, 4);
            this.MIO.MaxLength = 13;
            this.MIO.Name = "MIO";
            this.MIO.Size = new Size(50, 0x1a);
            this.MIO.TabIndex = 0;
            this.MIO.Text = "0.00";
            this.MIO.TextAlign = HorizontalAlignment.Right;
            this.MIO.Value = 0.0;
            this.SMIO1.DisplayMask = "###,###,##0.00";
            this.SMIO1.Location = new Point(420, 4);
            this.SMIO1.MaxLength = 13;
            this.SMIO1.Name = "SMIO1";
            this.SMIO1.Size = new Size(120, 0x1a);
            this.SMIO1.TabIndex = 1;
            this.SMIO1.Text = "0.00";
            this.SMIO1.TextAlign = HorizontalAlignment.Right;
            this.SMIO1.Value = 0.0;
            this.SSTUP2.DisplayMask = "###,###,##0.00";
            this.SSTUP2.Location = new Point(420, 0x20);
            this.SSTUP2.MaxLength = 13;
            this.SSTUP2.Name = "SSTUP2";
            this.SSTUP2.Size = new Size(120, 0x1a);
            this.SSTUP2.TabIndex = 2;
            this.SSTUP2.Text = "0.00";
            this.SSTUP2.TextAlign = HorizontalAlignment.Right;
            this.SSTUP2.Value = 0.0;
            this.SPOREZ.DisplayMask = "###,###,##0.00";
            this.SPOREZ.Location = new Point(420, 0x8d);
            this.SPOREZ.MaxLength = 13;
            this.SPOREZ.Name = "SPOREZ";
            this.SPOREZ.Size = new Size(120, 0x1a);
            this.SPOREZ.TabIndex = 4;
            this.SPOREZ.Text = "0.00";
            this.SPOREZ.TextAlign = HorizontalAlignment.Right;
            this.SPOREZ.Value = 0.0;
            this.label24.Location = new Point(1, 0);
            this.label24.Name = "label24";
            this.label24.Size = new Size(0x22d, 0x1c);
            this.label24.TabIndex = 0;
            this.label24.Text = "Strana 6/2-a - ED (OSNOVE ZA ISPLATU PLAĆE):";
            this.label10.Location = new Point(1, 0x1c);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x22d, 0x1c);
            this.label10.TabIndex = 1;
            this.label10.Text = "Strana 6/2-b - ZO (Doprinosi na plaću):";
            this.NETO.DisplayMask = "###,###,##0.00";
            this.NETO.Location = new Point(420, 0xac);
            this.NETO.MaxLength = 13;
            this.NETO.Name = "NETO";
            this.NETO.Size = new Size(120, 0x1a);
            this.NETO.TabIndex = 5;
            this.NETO.Text = "0.00";
            this.NETO.TextAlign = HorizontalAlignment.Right;
            this.NETO.Value = 0.0;
            this.label25.BackColor = SystemColors.Info;
            this.label25.BorderStyle = BorderStyle.Fixed3D;
            this.label25.Font = new Font("ARIAL CE", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.label25.Location = new Point(0, 0xa8);
            this.label25.Name = "label25";
            this.label25.Size = new Size(0x22f, 0x23);
            this.label25.TabIndex = 7;
            this.label25.Text = "Za isplatu picnineNETO:";
            this.label25.TextAlign = ContentAlignment.MiddleLeft;

            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.ZAPOINV);
            this.panel2.Controls.Add(this.SZAPOINV);
            this.panel2.Controls.Add(this.label27);
            this.panel2.Controls.Add(this.SPOREZN);
            this.panel2.Controls.Add(this.label22);
            this.panel2.Controls.Add(this.ZDRA);
            this.panel2.Controls.Add(this.SZDRA2);
            this.panel2.Controls.Add(this.ZAPO);
            this.panel2.Controls.Add(this.SZAPO2);
            this.panel2.Controls.Add(this.OZLJEDA);
            this.panel2.Controls.Add(this.SZDRADOP);
            this.panel2.Controls.Add(this.SREFUND);
            this.panel2.Controls.Add(this.SPRIJEVOZ);
            this.panel2.Controls.Add(this.ISPLATA);
            this.panel2.Controls.Add(this.Label4);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.label36);
            this.panel2.Controls.Add(this.label48);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label26);
            this.panel2.Location = new Point(0, 0x13e);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x22f, 240);
            this.panel2.TabIndex = 2;
            this.panel2.Text = "panel2";
            this.SPOREZN.DisplayMask = "###,###,##0.00";
            this.SPOREZN.Location = new Point(0x1a4, 0xaf);
            this.SPOREZN.MaxLength = 13;
            this.SPOREZN.Name = "SPOREZN";
            this.SPOREZN.Size = new Size(0x78, 0x1a);
            this.SPOREZN.TabIndex = 14;
            this.SPOREZN.Text = "0.00";
            this.SPOREZN.TextAlign = HorizontalAlignment.Right;
            this.SPOREZN.Value = 0.0;
            this.label22.Location = new Point(0, 0xaf);
            this.label22.Name = "label22";
            this.label22.Size = new Size(0x22d, 30);
            this.label22.TabIndex = 13;
            this.label22.Text = "Iznos stanja akumuliranih obustava ostalih sudionika ili trećih s osnove povučenog akontacijskog poreza i prireza porezu:";
            this.ZAPOINV.DisplayMask = "###,###,##0.00";
            this.ZAPOINV.Location = new Point(350, 0x3d);
            this.ZAPOINV.MaxLength = 13;
            this.ZAPOINV.Name = "ZAPOINV";
            this.ZAPOINV.Size = new Size(50, 0x1a);
            this.ZAPOINV.TabIndex = 15;
            this.ZAPOINV.Text = "0.00";
            this.ZAPOINV.TextAlign = HorizontalAlignment.Right;
            this.ZAPOINV.Value = 0.0;
            this.SZAPOINV.DisplayMask = "###,###,##0.00";
            this.SZAPOINV.Location = new Point(0x1a3, 0x3d);
            this.SZAPOINV.MaxLength = 13;
            this.SZAPOINV.Name = "SZAPOINV";
            this.SZAPOINV.Size = new Size(120, 0x1a);
            this.SZAPOINV.TabIndex = 0x10;
            this.SZAPOINV.Text = "0.00";
            this.SZAPOINV.TextAlign = HorizontalAlignment.Right;
            this.SZAPOINV.Value = 0.0;
            this.label27.Location = new Point(-1, 0x3a);
            this.label27.Name = "label27";
            this.label27.Size = new Size(0x22d, 30);
            this.label27.TabIndex = 0x11;
            this.label27.Text = "Strana 7/3-a:                     Doprinosi radnika na plaću:    (1013+1014)";
            this.ZDRA.DisplayMask = "###,###,##0.00";
            this.ZDRA.Location = new Point(350, 4);
            this.ZDRA.MaxLength = 13;
            this.ZDRA.Name = "ZDRA";
            this.ZDRA.Size = new Size(50, 0x1a);
            this.ZDRA.TabIndex = 0;
            this.ZDRA.Text = "0.00";
            this.ZDRA.TextAlign = HorizontalAlignment.Right;
            this.ZDRA.Value = 0.0;
            this.SZDRA2.DisplayMask = "###,###,##0.00";
            this.SZDRA2.Location = new Point(420, 4);
            this.SZDRA2.MaxLength = 13;
            this.SZDRA2.Name = "SZDRA2";
            this.SZDRA2.Size = new Size(120, 0x1a);
            this.SZDRA2.TabIndex = 1;
            this.SZDRA2.Text = "0.00";
            this.SZDRA2.TextAlign = HorizontalAlignment.Right;
            this.SZDRA2.Value = 0.0;
            this.ZAPO.DisplayMask = "###,###,##0.00";
            this.ZAPO.Location = new Point(350, 0x21);
            this.ZAPO.MaxLength = 13;
            this.ZAPO.Name = "ZAPO";
            this.ZAPO.Size = new Size(50, 0x1a);
            this.ZAPO.TabIndex = 2;
            this.ZAPO.Text = "0.00";
            this.ZAPO.TextAlign = HorizontalAlignment.Right;
            this.ZAPO.Value = 0.0;
            this.SZAPO2.DisplayMask = "###,###,##0.00";
            this.SZAPO2.Location = new Point(420, 0x21);
            this.SZAPO2.MaxLength = 13;
            this.SZAPO2.Name = "SZAPO2";
            this.SZAPO2.Size = new Size(120, 0x1a);
            this.SZAPO2.TabIndex = 3;
            this.SZAPO2.Text = "0.00";
            this.SZAPO2.TextAlign = HorizontalAlignment.Right;
            this.SZAPO2.Value = 0.0;
            this.OZLJEDA.DisplayMask = "###,###,##0.00";
            this.OZLJEDA.Location = new Point(350, 0x59);
            this.OZLJEDA.MaxLength = 13;
            this.OZLJEDA.Name = "OZLJEDA";
            this.OZLJEDA.Size = new Size(50, 0x1a);
            this.OZLJEDA.TabIndex = 4;
            this.OZLJEDA.Text = "0.00";
            this.OZLJEDA.TextAlign = HorizontalAlignment.Right;
            this.OZLJEDA.Value = 0.0;
            this.SZDRADOP.DisplayMask = "###,###,##0.00";
            this.SZDRADOP.Location = new Point(420, 0x59);
            this.SZDRADOP.MaxLength = 13;
            this.SZDRADOP.Name = "SZDRADOP";
            this.SZDRADOP.Size = new Size(120, 0x1a);
            this.SZDRADOP.TabIndex = 5;
            this.SZDRADOP.Text = "0.00";
            this.SZDRADOP.TextAlign = HorizontalAlignment.Right;
            this.SZDRADOP.Value = 0.0;
            this.SREFUND.DisplayMask = "###,###,##0.00";
            this.SREFUND.Location = new Point(420, 0x92);
            this.SREFUND.MaxLength = 13;
            this.SREFUND.Name = "SREFUND";
            this.SREFUND.Size = new Size(120, 0x1a);
            this.SREFUND.TabIndex = 7;
            this.SREFUND.Text = "0.00";
            this.SREFUND.TextAlign = HorizontalAlignment.Right;
            this.SREFUND.Value = 0.0;
            this.SPRIJEVOZ.DisplayMask = "###,###,##0.00";
            this.SPRIJEVOZ.Location = new Point(420, 0x75);
            this.SPRIJEVOZ.MaxLength = 13;
            this.SPRIJEVOZ.Name = "SPRIJEVOZ";
            this.SPRIJEVOZ.Size = new Size(120, 0x1a);
            this.SPRIJEVOZ.TabIndex = 6;
            this.SPRIJEVOZ.Text = "0.00";
            this.SPRIJEVOZ.TextAlign = HorizontalAlignment.Right;
            this.SPRIJEVOZ.Value = 0.0;
            this.ISPLATA.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ISPLATA.DisplayMask = "###,###,##0.00";
            this.ISPLATA.Font = new Font("ARIAL CE", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.ISPLATA.Location = new Point(420, 0xd0);
            this.ISPLATA.MaxLength = 13;
            this.ISPLATA.Name = "ISPLATA";
            this.ISPLATA.Size = new Size(120, 0x1a);
            this.ISPLATA.TabIndex = 8;
            this.ISPLATA.Text = "0.00";
            this.ISPLATA.TextAlign = HorizontalAlignment.Right;
            this.ISPLATA.Value = 0.0;
            this.label23.Location = new Point(0, 30);
            this.label23.Name = "label23";
            this.label23.Size = new Size(0x22d, 30);
            this.label23.TabIndex = 3;
            this.label23.Text = "Strana 6.7 i 7/3-c: Doprinosi poslodavca na plaću:    (1032+1033-1031)";
            this.label36.Location = new Point(0, 0x57);
            this.label36.Name = "label36";
            this.label36.Size = new Size(0x22d, 30);
            this.label36.TabIndex = 2;
            this.label36.Text = "Strana 6.13 i 7/4: Regresi za korištenje godišnjg odmora:        (1040+1041-1039)";
            this.label48.Location = new Point(0, 0x91);
            this.label48.Name = "label48";
            this.label48.Size = new Size(0x22d, 30);
            this.label48.TabIndex = 1;
            this.label48.Text = "Naknade za prijevoz na posao i s posla:     (1030+1029-1028)";
            this.label17.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label17.BackColor = SystemColors.Info;
            this.label17.BorderStyle = BorderStyle.Fixed3D;
            this.label17.Font = new Font("ARIAL CE", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.label17.Location = new Point(0, 0xcd);
            this.label17.Name = "label17";
            this.label17.Size = new Size(0x22f, 0x23);
            this.label17.TabIndex = 10;
            this.label17.Text = "Za isplatu plaće  ISPLATA:";
            this.label17.TextAlign = ContentAlignment.MiddleCenter;
            this.label26.Location = new Point(0, 0x75);
            this.label26.Name = "label26";
            this.label26.Size = new Size(0x22d, 30);
            this.label26.TabIndex = 4;
            this.label26.Text = "Strana 6.9 i 7/3-b: Doprinosi poslodavca na plaću:     (1021+1020-1019)";
            this.panel3.Controls.Add(this.SBRUTO);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.Mjesec);
            this.panel3.Controls.Add(this.lblMjesecIsplate);
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(560, 0x73);
            this.panel3.TabIndex = 0;
            this.SBRUTO.DisplayMask = "###,###,##0.00";
            this.SBRUTO.Location = new Point(0x1a5, 0x55);
            this.SBRUTO.MaxLength = 13;
            this.SBRUTO.Name = "SBRUTO";
            this.SBRUTO.Size = new Size(120, 0x1a);
            this.SBRUTO.TabIndex = 1;
            this.SBRUTO.Text = "0.00";
            this.SBRUTO.TextAlign = HorizontalAlignment.Right;
            this.SBRUTO.Value = 0.0;
            this.label2.BackColor = SystemColors.Info;
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.Font = new Font("ARIAL CE", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.label2.Location = new Point(0, 80);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x22f, 0x23);
            this.label2.TabIndex = 15;
            this.label2.Text = "Bruto plaća (obračunata):";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.label5.BackColor = SystemColors.Control;
            this.label5.BorderStyle = BorderStyle.Fixed3D;
            this.label5.Font = new Font("ARIAL CE", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.label5.Location = new Point(0, 60);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x22f, 20);
            this.label5.TabIndex = 14;
            this.label5.Text = "P L A Ć E";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            this.Mjesec.Font = new Font("ARIAL CE", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.Mjesec.Location = new Point(0x18a, 0x10);
            this.Mjesec.Name = "Mjesec";
            this.Mjesec.Size = new Size(50, 0x1d);
            this.Mjesec.TabIndex = 0;
            this.Mjesec.TextAlign = HorizontalAlignment.Center;
            this.Mjesec.Leave += new EventHandler(this.Mjesec_Leave);
            this.lblMjesecIsplate.BackColor = SystemColors.Control;
            this.lblMjesecIsplate.BorderStyle = BorderStyle.Fixed3D;
            this.lblMjesecIsplate.Font = new Font("ARIAL CE", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.lblMjesecIsplate.Location = new Point(0, 1);
            this.lblMjesecIsplate.Name = "Label3";
            this.lblMjesecIsplate.Size = new Size(0x22f, 0x3b);
            this.lblMjesecIsplate.TabIndex = 0;
            this.lblMjesecIsplate.Text = "OBRAZAC Bl6-a      ZA ISPLATU PLAĆE";
            this.lblMjesecIsplate.TextAlign = ContentAlignment.MiddleCenter;
            this.myToolTip1.AutomaticDelay = 0x1770;
            this.myToolTip1.AutoPopDelay = 60000;
            this.myToolTip1.InitialDelay = 10;
            this.myToolTip1.IsBalloon = true;
            this.myToolTip1.ReshowDelay = 10;
            this.printBtn1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.printBtn1.Font = new Font("ARIAL CE", 12f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.printBtn1.Location = new Point(0x40, 0x242);
            this.printBtn1.Mod = 0;
            this.printBtn1.Name = "printBtn1";
            this.printBtn1.PreviewText = "&Pregled";
            this.printBtn1.PrintText = "&Ispis";
            this.printBtn1.Simplex = false;
            this.printBtn1.Size = new Size(120, 30);
            this.printBtn1.TabIndex = 6;
            this.printBtn1.Text = "&Ispis";
            this.printBtn1.Click += new EventHandler(this.printBtn1_Click);
            base.AutoScaleBaseSize = new Size(7, 0x13);
            base.ClientSize = new Size(0x22f, 0x271);
            base.Controls.Add(this.printBtn1);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.saveBtn1);
            base.Controls.Add(this.exitBtn1);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.panel2);
            base.Font = new Font("ARIAL CE", 12f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            base.Name = "PlaPod";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Obrazac migracija, plaće i primici (12):";
            base.Activated += new EventHandler(this.PlaPod_Activated);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.gridView1).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            base.ResumeLayout(false);
        }

        [STAThread]
        public static DialogResult Run()
        {
            // Shows the form modally; the result is Cancel when the form is closed with exitBtn1.
            PlaPod pod = new PlaPod();
            return pod.ShowDialog();
        }

        private void PlaPod_Activated(object sender, EventArgs e)
        {
        }

        private void Mjesec_Leave(object sender, EventArgs e)
        {
            // Leaving the field to press Cancel must not run the query or show the "no data"
            // message, nor must a month of fewer than two characters, which Substring can't split.
            if (!this.exitBtn1.Focused && this.Mjesec.Text.Length >= 2)
            {
                // Sdc1 moves the first two characters to the end, e.g. "0524" becomes "2405".
                this.Sdc1 = this.Mjesec.Text.Substring(2) + this.Mjesec.Text.Substring(0, 2);
                // Doubles each single quote so the month text stays inside the quoted literal of
                // both queries below.
                string safeSdc1 = this.Sdc1.Replace("'", "''");
                StringBuilder builder = new StringBuilder("SELECT  *   ");
                builder.Append("FROM  Isplata,  Vir   ");
                // Joins payroll rows to Vir on Gkod=Svr, drops Stat '1290' and rows whose Ziro
                // characters 9 to 14 are all zeros.
                builder.Append(" Where  Gkod=Svr AND   Stat<>'1290'   ");
                builder.Append("AND SUBSTRING(Ziro FROM 9 FOR 6)<>'000000'  ");
                // With no % or _ in the month text, this LIKE matches only Dc equal to it.
                builder.Append("AND Dc like '" + safeSdc1 + "'");
                builder.Append(" order by Val");
                this.Isplata.Da.SelectCommand.CommandText = builder.ToString();
                // Fill adds to the rows already in the table, so an earlier month's rows are
                // cleared first or they would be summed again.
                if (this.PodDV.Count > 0)
                {
                    this.Isplata.Table.Clear();
                }
                this.Isplata.Da.Fill(this.Isplata.Table);
                this.Sdc = this.Mjesec.Text.Substring(0, 2) + "/" + this.Mjesec.Text.Substring(2);
                // Count is read after the fill, so it reflects only the newly requested month.
                if (this.PodDV.Count == 0)
                {
                    Javi.Poruka("Nema podataka za zadano razdoblje!");
                    this.exitBtn1.Focus();
                }
                else
                {
                    // Narrows Pladef to the chosen month so row 0 and the bound rate editors refer
                    // to it; the month text is inserted unquoted into the filter expression.
                    this.PladefDV.RowFilter = "Mjesec=" + this.Mjesec.Text;
                    this.Fill();
                    this.TempTabPod12.Clear();
                    // Groups net amounts by Gkod and Nsvr for Val '00' and Fizo 0 rows of the
                    // month; each resulting row becomes one net-pay order on save.
                    string strupitSys = "Select Gkod, Nsvr, sum(Iznos) as Iznos from isplata where Val='00' and Dc like '" + safeSdc1 + "' and Fizo=0 Group by Gkod, Nsvr Order By Nsvr";
                    Data.FillTable(this.TempTabPod12, strupitSys);
                    this.printBtn1.Focus();
                }
            }
        }

        /// <summary>
        /// Sums the loaded payroll rows into the editors, then derives NETO and ISPLATA from those
        /// sums.
        /// </summary>
        private void Fill()
        {
            // Every total is reset first, so entering a month again does not add onto the previous
            // month's totals.
            this.SBRUTO.Value = 0.0;
            this.SMIO1.Value = 0.0;
            this.SSTUP2.Value = 0.0;
            this.SPOREZ.Value = 0.0;
            this.SZDRA2.Value = 0.0;
            this.SZDRADOP.Value = 0.0;
            this.SZAPO2.Value = 0.0;
            this.SZAPOINV.Value = 0.0;
            this.SPRIJEVOZ.Value = 0.0;
            this.SREFUND.Value = 0.0;
            this.SPOREZN.Value = 0.0;
            foreach (DataRowView view in this.PodDV)
            {
                this.SBRUTO.Value += Convert.ToDouble(view["ObrPl"]);
                this.SMIO1.Value += Convert.ToDouble(view["MIO"]);
                this.SSTUP2.Value += Convert.ToDouble(view["MIO2"]);
                // Tax is the row's Iznos plus ZOST2.
                this.SPOREZ.Value += Convert.ToDouble(view["Iznos"]) + Convert.ToDouble(view["ZOST2"]);
                this.SZDRA2.Value += Convert.ToDouble(view["ZDRA"]);
                this.SZDRADOP.Value += Convert.ToDouble(view["Zapb1"]);
                this.SZAPO2.Value += Convert.ToDouble(view["ZAPO"]);
                this.SZAPOINV.Value += Convert.ToDouble(view["ZAPOINV"]);
                // Each row's Nect goes to exactly one of two totals: transport when Dopzap is
                // "Da", otherwise refund.
                if (view["Dopzap"].ToString() == "Da")
                {
                    this.SPRIJEVOZ.Value += Convert.ToDouble(view["Nect"]);
                }
                else
                {
                    this.SREFUND.Value += Convert.ToDouble(view["Nect"]);
                }
                this.SPOREZN.Value += Convert.ToDouble(view["PorP"]);
            }
            // Net pay is gross minus both contribution totals and tax, e.g. 1000 - 150 - 50 - 100
            // = 700.
            this.NETO.Value = ((this.SBRUTO.Value - this.SMIO1.Value) - this.SSTUP2.Value) - this.SPOREZ.Value;
            // Payout adds the employer-side totals to gross and subtracts nothing, e.g. 1000 + 20
            // + 30 + 40 + 0 + 50 + 10 = 1150; SPOREZN is not part of it.
            this.ISPLATA.Value = (((((this.SBRUTO.Value + this.SZDRADOP.Value) + this.SZDRA2.Value) + this.SZAPO2.Value) + this.SZAPOINV.Value) + this.SPRIJEVOZ.Value) + this.SREFUND.Value;
        }

        /// <summary>
        /// A PDF is created after either the preview or the print.
        /// </summary>
        private void printBtn1_Click(object sender, EventArgs e)
        {
            PlaPodPrt print = new PlaPodPrt(this);
            if (this.printBtn1.Mod == PrinterModEnum.Preview)
            {
                print.Preview();
            }
            else
            {
                print.Print();
            }
            print.CreatePdfFile();
            this.saveBtn1.Focus();
        }

        /// <summary>
        /// Writes up to six fixed payment orders from the totals, followed by one order per
        /// TempTabPod12 row, into TVir.
        /// </summary>
        private void Save_7_4a()
        {
            string pozivNaBroj;
            TVir vir = new TVir();
            DataView view = new DataView(vir.Table);
            int redNeto = 0;
            for (int i = 1; i <= 7; i++)
            {
                double iznos = 0.0;
                string opis = "";
                string gkod = "";
                string pnb2 = "";
                // Defaults that cases 1 to 6 keep for Ziro; only case 7 replaces both.
                string ziro = "HR4710000051286941372";
                string przNaz1 = "HR4710000051286941372";
                DateTime datumIsplate = Convert.ToDateTime(this.PladefDV[0]["ISPLATA"]);
                // Reference number: the user's Oib, "00", the two-digit year and the day of the
                // year padded to three digits, e.g. day 5 gives "005".
                pozivNaBroj = User.Oib + "00" + datumIsplate.ToString("yy") + datumIsplate.DayOfYear.ToString("000");
                // Index into User.Kpl for the order's Pnb1; case 1 keeps 14, and cases 5 and 6
                // both use 20.
                int index = 14;
                switch (i)
                {
                    case 1:
                        opis = "Zaposlenik " + this.Sdc;
                        pnb2 = "Mreža " + pozivNaBroj;
                        gkod = "HR68120010011906392";
                        przNaz1 = "HR4710000051286941372";
                        iznos = this.SMIO1.Value;
                        break;

                    case 2:
                        opis = "Zaposlenik " + this.Sdc;
                        pnb2 = "Mreža mirovinsko III " + pozivNaBroj;
                        index = 15;
                        gkod = "HR52767010011921188";
                        przNaz1 = "HR4710000051286941372";
                        iznos = this.SSTUP2.Value;
                        break;

                    case 3:
                        pnb2 = "Mreža prirez " + pozivNaBroj;
                        index = 18;
                        opis = "Zaposlenik " + this.Sdc;
                        gkod = "HR1610000011984403849";
                        przNaz1 = "HR4710000051286941372";
                        iznos = this.SZDRA2.Value;
                        break;

                    case 4:
                        index = 19;
                        pnb2 = "Mreža dopr za zdravstv " + pozivNaBroj;
                        opis = "PRIH OD ZDRAV STED U KORIST REP " + this.Sdc;
                        gkod = "HR86780010011927138";
                        przNaz1 = "HR4710000051286941372";
                        iznos = this.SZDRADOP.Value;
                        break;

                    case 5:
                        index = 20;
                        pnb2 = "Mreža doz prij za zap " + pozivNaBroj;
                        opis = "Zaposlenik " + this.Sdc;
                        gkod = "HR68120010011906392";
                        przNaz1 = "HR4710000051286941372";
                        iznos = this.SZAPO2.Value;
                        break;

                    case 6:
                        index = 20;
                        pnb2 = "Mreža  INVDOZ za zap   " + pozivNaBroj;
                        opis = "Zaposlenik " + this.Sdc;
                        gkod = "HR68120010011906392";
                        przNaz1 = "HR4710000051286941372";
                        iznos = this.SZAPOINV.Value;
                        break;

                    // Case 7 reads TempTabPod12 row redNeto. The payee account is derived from that
                    // row's Gkod, and the payer and payee roles are swapped relative to cases 1 to
                    // 6.
                    case 7:
                        {
                            // With no net-pay rows iznos stays 0, so no order is written.
                            if (this.TempTabPod12.Rows.Count == 0) break;
                            index = 16;
                            pnb2 = "Mreža neto plaća " + pozivNaBroj;
                            string gkodRadnika = this.TempTabPod12.Rows[redNeto]["Gkod"].ToString().Trim();
                            opis = "Zaposlenik svr:" + gkodRadnika + "    Razdoblje:" + this.Sdc;
                            string partija = Udf.Model11("00000" + this.TempTabPod12.Rows[redNeto]["Gkod"].ToString() + "0000000");
                            przNaz1 = Udf.IbanFromZiro("2407000" + partija);
                            gkod = "HR4710000051286941372";
                            ziro = gkodRadnika;
                            iznos = Convert.ToDouble(this.TempTabPod12.Rows[redNeto]["Iznos"]);
                            break;
                        }
                }
                // Zero totals produce no order, so months without a given contribution write fewer
                // rows.
                if (iznos != 0.0)
                {
                    DataRowView nalog = view.AddNew();
                    nalog.BeginEdit();
                    nalog["Datum"] = Convert.ToDateTime(this.PladefDV[0]["ISPLATA"]);
                    nalog["Model"] = "99";
                    nalog["Pnb1"] = User.Kpl[index];
                    nalog["Naz1"] = "Firma";
                    // The description is cut to 36 characters.
                    nalog["Osvr"] = Udf.MaxLength(opis, 36);
                    nalog["Iznos"] = iznos;
                    nalog["Gkod"] = gkod;
                    nalog["Ziro"] = ziro;
                    nalog["PrzNaz1"] = przNaz1;
                    nalog["Firva"] = "00";
                    nalog["Pnb2"] = pnb2;
                    nalog["IDPlac"] = 0;
                    nalog.EndEdit();
                    // Saves after each added order, so orders written before a failing one are
                    // already stored.
                    vir.Da.Update(vir.Table);
                }
                // Repeats case 7 once per net-pay row by stepping i back. With 3 rows, case 7 runs
                // for redNeto 0, 1 and 2; after the third, redNeto is 3, which is not below 3, so
                // the loop ends. With 0 rows it runs once and writes nothing.
                if (i == 7)
                {
                    redNeto++;
                    if (redNeto < this.TempTabPod12.Rows.Count)
                    {
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: payment orders are written first, then the posting rows are numbered,
        /// printed and saved. The form then closes.
        /// </summary>
        private void saveBtn1_Click(object sender, EventArgs e)
        {
            this.Save_7_4a();
            TGk gk = new TGk();
            string[] columnNames = new string[] { "Na1" };
            Data.AddTableColumns(gk.Table, columnNames);
            DataView view = new DataView(gk.Table);
            // One sequence number from Data.Rb is shared by every posting row of this save.
            int id = Data.Rb("RB6", "SYS");
            string rb = Udf.LeadSpace(id.ToString(), 5);
            this.Fill(view, rb);
            GkTemRep rep = new GkTemRep(view);
            rep.Print();
            rep.CreatePdfFile();
            // The report and PDF come from the view before the rows are written to the database;
            // clearing afterwards leaves the table empty.
            gk.Da.Update(gk.Table);
            gk.Table.Clear();
            this.Mjesec.Focus();
            base.Close();
        }

        /// <summary>
        /// Adds one posting row per non-zero total among eleven, with Pnb and Prz taken from
        /// User.Kpl at each case's indexes.
        /// </summary>
        private void Fill(DataView MyDataView, string RB)
        {
            // Posting uses Pladef's Datum, while payment orders use its ISPLATA date.
            DateTime datumKnjizenja = Convert.ToDateTime(this.PladefDV[0]["Datum"]);
            int rbk = 0;
            int kplPnb = 25;
            int kplPrz = 8;
            double iznos = 0.0;
            string opis = "";
            for (int i = 1; i <= 11; i++)
            {
                switch (i)
                {
                    case 1:
                        opis = "NETO PLAĆA " + this.Sdc;
                        kplPnb = 10;
                        iznos = this.NETO.Value;
                        kplPrz = 11;
                        break;

                    case 2:
                        opis = "NAKNADE OSIGURANIKU PLAĆE U SLJCU BOLOVANJA  " + this.Sdc;
                        kplPnb = 11;
                        iznos = this.SPOREZN.Value;
                        kplPrz = 12;
                        break;

                    case 3:
                        opis = "PRIH IZ ST OD IZMET NA PLAĆU " + this.Sdc;
                        kplPnb = 13;
                        iznos = this.SMIO1.Value;
                        kplPrz = 14;
                        break;

                    case 4:
                        opis = "PRIH IZ ST OD IZMET NA PLAĆU " + this.Sdc;
                        kplPnb = 13;
                        iznos = this.SSTUP2.Value;
                        kplPrz = 15;
                        break;

                    case 5:
                        opis = "PRIH IZ ST OD IZMET NA PLAĆU " + this.Sdc;
                        kplPnb = 13;
                        iznos = this.SPOREZ.Value;
                        kplPrz = 16;
                        break;

                    case 6:
                        opis = "PRIH OD PRIREZA ST SREDSTAVA " + this.Sdc;
                        kplPnb = 17;
                        iznos = this.SZDRA2.Value;
                        kplPrz = 18;
                        break;

                    case 7:
                        opis = "PRIH OD ZDRAV STED U KORIST REP " + this.Sdc;
                        kplPnb = 27;
                        iznos = this.SZDRADOP.Value;
                        kplPrz = 19;
                        break;

                    case 8:
                        opis = "PRIH IZ ST OD ZAP DOPRINOS " + this.Sdc;
                        kplPnb = 26;
                        iznos = this.SZAPO2.Value;
                        kplPrz = 20;
                        break;

                    case 9:
                        opis = "PRIH IZ ST OD ZAP DOPRINOS " + this.Sdc;
                        kplPnb = 26;
                        iznos = this.SZAPOINV.Value;
                        kplPrz = 20;
                        break;

                    case 10:
                        opis = "NAKNADA TROŠKOVA PREVOZA I DNEVNIH (SLUŽBENIH) PUTOVANJA " + this.Sdc;
                        kplPnb = 21;
                        iznos = this.SPRIJEVOZ.Value;
                        kplPrz = 22;
                        break;

                    case 11:
                        opis = "NAKNADA ZA IZGUBLJENI DOHODAK " + this.Sdc;
                        kplPnb = 23;
                        iznos = this.SREFUND.Value;
                        kplPrz = 24;
                        break;
                }
                // Rbk counts only written rows, so it has no gaps. If only cases 1, 3 and 10 are
                // non-zero, they get Rbk 1, 2 and 3.
                if (iznos != 0.0)
                {
                    rbk++;
                    DataRowView view = MyDataView.AddNew();
                    view.BeginEdit();
                    view["Rbk"] = rbk;
                    view["Vir"] = "0000";
                    view["Rb"] = RB;
                    view["Datum"] = datumKnjizenja;
                    view["Osvr"] = opis;
                    view["Pnb"] = User.Kpl[kplPnb];
                    view["Iznos"] = iznos;
                    view["Prz"] = User.Kpl[kplPrz];
                    view["Svr"] = "";
                    view["OBS"] = User.Op;
                    view.EndEdit();
                }
            }
        }

        /// <summary>
        /// Declared here but placed inside panel2 by InitializeComponent as its top heading.
        /// </summary>
        private Label Label4;
    }
}
