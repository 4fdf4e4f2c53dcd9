/*
 * A modal form that loads rows for the chosen Godina item into tIfa's table and shows them in a
 * read-only grid through the sorted view Ifa. Picking a cBox item filters that view. SumComboBox
 * then walks the visible rows and writes into each one a difference of two amounts, running
 * per-group totals and an age in days. It also puts the grand totals into three NumEdit boxes.
 * Changing Godina refills cBox, reloads the table and recomputes; Shown triggers the first load.
 * IfaKupRep prints the form's current view, columns and displayed totals.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Altetro
{
    public class IfaKup : Form
    {
        private System.ComponentModel.Container components = null;
        private Panel panelTop;
        public ComboBox Godina;
        private Label labelGodina;
        public myGridView Grid;
        private Label labelTvrtka;
        public ComboFindItem cBox;
        private ExitBtn exitBtn;
        private Label labelUkupno;
        public NumEdit SumIZNOS;
        public NumEdit SumPLACENO;
        public NumEdit SumRAZLIKA;
        private PrintBtn printBtn;
        private HelpProvider helpProvider;
        protected TIfa tIfa;
        /// <summary>
        /// Sorted view over tIfa's table. The grid, SumComboBox and IfaKupRep all read it, so its
        /// RowFilter decides which rows are summed and printed.
        /// </summary>
        public DataView Ifa;
        private double sumIznos = 0;
        private double sumPlaceno = 0;
        /// <summary>
        /// Stays true until the first Godina load ends, so cBox changes before then set the filter
        /// without summing.
        /// </summary>
        private bool loading = true;

        public IfaKup()
        {
            tIfa = new TIfa();
            string[] stupci = new string[] { a.m.꽞꼵(), a.m.꽞꼱(), a.m.꽞꼫(), a.m.꽞꽢(), a.m.꽞꽣(), a.m.꽞꽆() };
            // Adds these columns to the table before any fill.
            Data.AddTableColumns(tIfa.Table, stupci);

            Ifa = new DataView(tIfa.Table);
            Ifa.Sort = a.m.꽞꼸();

            InitializeComponent();

            this.Text = a.m.꽅() + User.Naziv + a.m.꽞꾁();
            helpProvider.HelpNamespace = User.WebHelp + a.m.꽞꼣();
            helpProvider.SetShowHelp(this, true);

            Data.ListaGodina(a.m.꽷꽂(), ref Godina);

            Grid.DataSource = Ifa;
            Grid.AdjustWidth = 1;
            Grid.ColArray = new string[] { a.m.꽞꽅(), a.m.꾓(), a.m.꽞꽪(), a.m.꽝(), a.m.꾑(), a.m.꽞꼽(), a.m.꽞꽤() };
            SumIZNOS.Width = 100;
            SumPLACENO.Width = 100;
            SumRAZLIKA.Width = 90;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.panelTop = new Panel();
            this.cBox = new ComboFindItem();
            this.Godina = new ComboBox();
            this.labelGodina = new Label();
            this.labelTvrtka = new Label();
            this.Grid = new myGridView();
            this.SumRAZLIKA = new NumEdit();
            this.SumPLACENO = new NumEdit();
            this.SumIZNOS = new NumEdit();
            this.labelUkupno = new Label();
            this.printBtn = new PrintBtn();
            this.exitBtn = new ExitBtn();
            this.helpProvider = new HelpProvider();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTop.Controls.Add(this.cBox);
            this.panelTop.Controls.Add(this.Godina);
            this.panelTop.Controls.Add(this.labelGodina);
            this.panelTop.Controls.Add(this.labelTvrtka);
            this.panelTop.Font = new Font(a.m.꽓(), 14.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = a.m.꽱꽡();
            this.panelTop.Size = new System.Drawing.Size(780, 56);
            this.panelTop.TabIndex = 0;
            // 
            // cBox
            // 
            this.cBox.Items.AddRange(new object[] {
            a.m.꼶()});
            this.cBox.Location = new System.Drawing.Point(170, 11);
            this.cBox.Name = a.m.꽷꼵();
            this.cBox.Size = new System.Drawing.Size(328, 30);
            this.cBox.TabIndex = 0;
            this.cBox.SelectedIndexChanged += new System.EventHandler(cBox_SelectedIndexChanged);
            // 
            // Godina
            // 
            this.Godina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Godina.Location = new System.Drawing.Point(568, 11);
            this.Godina.MaxDropDownItems = 4;
            this.Godina.Name = a.m.꽿꼳();
            this.Godina.Size = new System.Drawing.Size(72, 30);
            this.Godina.TabIndex = 1;
            this.Godina.TabStop = false;
            this.Godina.SelectedIndexChanged += new System.EventHandler(Godina_SelectedIndexChanged);
            // 
            // labelGodina
            // 
            this.labelGodina.Location = new System.Drawing.Point(536, 19);
            this.labelGodina.Name = a.m.꽷꽼();
            this.labelGodina.Size = new System.Drawing.Size(176, 22);
            this.labelGodina.TabIndex = 0;
            this.labelGodina.Text = a.m.꽞꽓();
            // 
            // labelTvrtka
            // 
            this.labelTvrtka.Location = new System.Drawing.Point(34, 18);
            this.labelTvrtka.Name = a.m.꽞꽳();
            this.labelTvrtka.Size = new System.Drawing.Size(130, 19);
            this.labelTvrtka.TabIndex = 9;
            this.labelTvrtka.Text = a.m.꽟();
            this.labelTvrtka.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Grid
            // 
            this.Grid.AdjustWidth = 0;
            this.Grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.Grid.ColArray = null;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Khaki;
            dataGridViewCellStyle1.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeight = 24;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Grid.Location = new System.Drawing.Point(0, 56);
            this.Grid.Name = a.m.꾈();
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowHeadersWidth = 25;
            this.Grid.RowTemplate.Height = 24;
            this.Grid.Size = new System.Drawing.Size(781, 422);
            this.Grid.TabIndex = 1;
            this.Grid.TabStop = false;
            // 
            // SumRAZLIKA
            // 
            this.SumRAZLIKA.DisplayMask = a.m.꾕();
            this.SumRAZLIKA.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.SumRAZLIKA.Location = new System.Drawing.Point(632, 480);
            this.SumRAZLIKA.MaxLength = 13;
            this.SumRAZLIKA.Name = a.m.꼪();
            this.SumRAZLIKA.Size = new System.Drawing.Size(130, 26);
            this.SumRAZLIKA.TabIndex = 20;
            this.SumRAZLIKA.Text = a.m.꽭();
            this.SumRAZLIKA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SumRAZLIKA.Value = 0D;
            // 
            // SumPLACENO
            // 
            this.SumPLACENO.DisplayMask = a.m.꾕();
            this.SumPLACENO.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.SumPLACENO.Location = new System.Drawing.Point(483, 480);
            this.SumPLACENO.MaxLength = 13;
            this.SumPLACENO.Name = a.m.꼩();
            this.SumPLACENO.Size = new System.Drawing.Size(130, 26);
            this.SumPLACENO.TabIndex = 19;
            this.SumPLACENO.Text = a.m.꽭();
            this.SumPLACENO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SumPLACENO.Value = 0D;
            // 
            // SumIZNOS
            // 
            this.SumIZNOS.DisplayMask = a.m.꾕();
            this.SumIZNOS.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.SumIZNOS.Location = new System.Drawing.Point(381, 480);
            this.SumIZNOS.MaxLength = 13;
            this.SumIZNOS.Name = a.m.꼾();
            this.SumIZNOS.Size = new System.Drawing.Size(130, 26);
            this.SumIZNOS.TabIndex = 18;
            this.SumIZNOS.Text = a.m.꽭();
            this.SumIZNOS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SumIZNOS.Value = 0D;
            // 
            // labelUkupno
            // 
            this.labelUkupno.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.labelUkupno.Location = new System.Drawing.Point(276, 480);
            this.labelUkupno.Name = a.m.꾍꽲();
            this.labelUkupno.Size = new System.Drawing.Size(100, 23);
            this.labelUkupno.TabIndex = 17;
            this.labelUkupno.Text = a.m.꽿꼶();
            this.labelUkupno.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // printBtn
            // 
            this.printBtn.BackColor = System.Drawing.SystemColors.Control;
            this.printBtn.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.printBtn.Location = new System.Drawing.Point(128, 520);
            this.printBtn.Mod = 0;
            this.printBtn.Name = a.m.꽌();
            this.printBtn.PreviewText = a.m.꽾();
            this.printBtn.PrintText = a.m.꽘();
            this.printBtn.Simplex = false;
            this.printBtn.Size = new System.Drawing.Size(120, 30);
            this.printBtn.TabIndex = 15;
            this.printBtn.Text = a.m.꽘();
            this.printBtn.Click += new System.EventHandler(printBtn_Click);
            // 
            // exitBtn
            // 
            this.exitBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exitBtn.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.exitBtn.Location = new System.Drawing.Point(544, 521);
            this.exitBtn.Name = a.m.꽬();
            this.exitBtn.Size = new System.Drawing.Size(120, 30);
            this.exitBtn.TabIndex = 2;
            this.exitBtn.Text = a.m.꼻();
            // 
            // IfaKup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(781, 566);
            this.Controls.Add(this.SumRAZLIKA);
            this.Controls.Add(this.SumPLACENO);
            this.Controls.Add(this.SumIZNOS);
            this.Controls.Add(this.labelUkupno);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.exitBtn);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.panelTop);
            this.Font = new Font(a.m.꽓(), 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = a.m.꽞꽸();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = a.m.꽞꽸();
            this.Shown += new System.EventHandler(this.IfaKup_Shown);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        [STAThread]
        public static DialogResult Run()
        {
            // The constructor already fills Godina. If it has no items, the dialog is never shown
            // and Cancel is returned.
            IfaKup iFaKup = new IfaKup();

            if (iFaKup.Godina.Items.Count > 0)
                return iFaKup.ShowDialog();
            else
                return DialogResult.Cancel;
        }

        private void IfaKup_Shown(object sender, EventArgs e)
        {
            // Runs the first load once the form is visible instead of in the constructor.
            Godina_SelectedIndexChanged(this, e);
        }

        /// <summary>
        /// Walks the rows in view order. A group restarts whenever the key column differs from the
        /// previous row's, so equal keys accumulate together only when they are adjacent. For
        /// example, rows A(100, 40), A(50, 50), B(20, 0) get running values 150/90/60, then
        /// 150/100/50, then a reset to 20/0/20. The grand totals are 170, 90 and 80.
        /// </summary>
        private void SumComboBox()
        {
            sumIznos = 0;
            sumPlaceno = 0;
            double sIznos = 0;
            double sPlaceno = 0;
            double ukupnaRazlika = 0;
            double sRazlika = 0;

            // An empty view gives no company and zero totals; this runs on every year change and
            // on every company pick once loading is over.
            string tvrtka = Ifa.Count > 0 ? Ifa[0][a.m.꼞()].ToString() : "";
            foreach (DataRowView r in Ifa)
            {
                double iznos = Convert.ToDouble(r[a.m.꼺()]);
                double placeno = Convert.ToDouble(r[a.m.꽀()]);
                double dugovanje;

                dugovanje = iznos - placeno;

                DateTime datum = Convert.ToDateTime(r[a.m.꾂()]);
                // For a date that is not yet past, the age column keeps whatever value the fill
                // gave it.
                if (DateTime.Now > datum)
                    r[a.m.꽉()] = (DateTime.Now - datum).Days;

                if (r[a.m.꼞()].ToString() != tvrtka)
                {
                    sIznos = 0;
                    sPlaceno = 0;
                    sRazlika = 0;
                    tvrtka = r[a.m.꼞()].ToString();
                }

                sIznos += iznos;
                sPlaceno += placeno;
                sRazlika += dugovanje;

                sumIznos += iznos;
                sumPlaceno += placeno;
                ukupnaRazlika += dugovanje;

                // These writes go into the underlying table rows, so the grid shows the computed
                // values directly.
                r[a.m.꽁()] = dugovanje;
                r[a.m.꼾()] = sIznos;
                r[a.m.꼩()] = sPlaceno;
                r[a.m.꼪()] = sRazlika;
            }

            // With a filter active, these totals cover only the filtered rows.
            SumIZNOS.Value = sumIznos;
            SumPLACENO.Value = sumPlaceno;
            SumRAZLIKA.Value = ukupnaRazlika;
        }

        private void Godina_SelectedIndexChanged(object sender, EventArgs e)
        {
            StringBuilder s = new StringBuilder(a.m.꽞꽰());
            s.Append(a.m.꽞꼿());
            s.Append(a.m.꽞꼶() + Godina.Text + a.m.꽂());
            s.Append(a.m.꽞꼴() + Godina.Text + a.m.꽞꼯());
            // The first query refills the cBox choices for the selected Godina.
            Data.FillComboFindBox(ref cBox, a.m.꼶(), s.ToString());

            s = new StringBuilder(a.m.꽞꽟());
            s.Append(a.m.꽞꾋());
            s.Append(a.m.꽞꼿());
            s.Append(a.m.꽞꼶() + Godina.Text + a.m.꽂());
            s.Append(a.m.꽞꼴() + Godina.Text + a.m.꽞꼢());
            // A fill adds to what the table holds, so without this the previous selection's rows
            // would remain.
            Ifa.Table.Clear();

            tIfa.Da.SelectCommand.CommandText = s.ToString();
            tIfa.Da.Fill(tIfa.Table);

            SumComboBox();
            loading = false;
        }

        private void cBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 removes the filter. Any later item filters the view on its text.
            if (cBox.SelectedIndex > 0)
            {
                Ifa.RowFilter = a.m.꽒() + cBox.SelectedItem.ToString() + a.m.꽂();
                // Moves the current cell to the last visible row of the filtered view, if it has
                // one.
                if (Ifa.Count > 0) Grid.CurrentCell = Grid[0, Ifa.Count - 1];
            }
            else
                Ifa.RowFilter = a.m.꼣();
            if (!loading)
                SumComboBox();
        }

        private void printBtn_Click(object sender, EventArgs e)
        {
            // Builds the report from the form's state at the moment of the click.
            IfaKupRep rep = new IfaKupRep(this);
            if (printBtn.Mod == PrinterModEnum.Preview)
                rep.Preview();
            else
                rep.Print();
        }
    }

    public class IfaKupRep : ComboReport
    {
        private IfaKup form;

        public IfaKupRep(IfaKup Rform)
        {
            GroupHeader.Labels[0].Text = a.m.꾅꾑();

            form = Rform;

            PrintMargins = new System.Drawing.Printing.Margins(50, 50, 20, 40);

            Naslov.Text = a.m.꼵꽁();
            pNaslov.Text = a.m.꼵꾂() + form.Godina.Text + a.m.꼡꾛();
            // A picked cBox item gives a title naming it and sets Svi to false. Otherwise Svi is
            // true.
            if (form.cBox.SelectedIndex > 0)
            {
                pNaslov.Text = a.m.꼵꽉() + form.cBox.SelectedItem.ToString().Trim() + a.m.꼵꼾() + form.Godina.Text + a.m.꼡꾛();
                Svi = false;
            }
            else
                Svi = true;

            dataView = form.Ifa;
            Columns = form.Grid.ColArray;

            SumaryBand.Labels[0].Text = a.m.꼵꼩();
            SumaryBand.Labels[0].Left -= 150;
            SumaryBand.Labels[0].Width += 120;
            SumaryBand.Labels[0].Alignment = 2;
            // Uses the NumEdit boxes' formatted text, not the raw sums.
            SumaryBand.Labels[1].Text = form.SumIZNOS.Text;
            SumaryBand.Labels[1].IsData = 0;
            SumaryBand.Labels[2].Text = form.SumPLACENO.Text;
            SumaryBand.Labels[2].IsData = 0;
        }
    }
}
