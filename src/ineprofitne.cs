/*
 * Copies a source workbook to a per-user destination file for a chosen year and half-year, then
 * fills the copy from ledger rows through Excel. The year and half fields set the period strings
 * and both paths, and leaving the source box fills in the destination and downloads the source if
 * it is missing. Processing copies the file, reloads the balance table for the old period and
 * computes balances. It then reads two ranges from the previous year's file, opens the copy,
 * checks a marker cell against PodPut, and writes header values, coded sums and totals into three
 * sheets. One VkExcel instance and the fields rf, rt, SifRad and StaJops carry state between these
 * steps, so PodaciOdLani must run before Obrazdbe_IKuF.
 */
namespace Altetro {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

    public class Ineprofitne : Form {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label5;
        private IntEdit UkGodina;
        private ExitBtn btSnimi;
        private TextBox etTipObr;
        private TextBox etPostavke;
        private Panel panel1;
        private HelpProvider helpProvider1;
        private FindBtn btnBrowse;
        private ComboBox cmbPol;
        private string ProDir = a.m.꼤꽜();
        /// <summary>
        /// Directory for the destination path: set from Udf.GetArhivaDir on leaving the panel, and
        /// replaced by the source file's directory when KorisnikBL finds a different one.
        /// </summary>
        private string Putanja;
        private string PodPut = a.m.꼤꾇();
        private ProcesBtn btnProces;
        private ProgressBar Progres;
        private Label lbTekst;
        private MyToolTip myToolTip1;
        /// <summary>
        /// Its RowFilter is switched by Procesuiraj and stays limited to the old period while the
        /// sheets are filled.
        /// </summary>
        private TBilanca tBilanca; public DataView Bilanca;
        private VkExcel vkExcel;
        /// <summary>
        /// Used both in the SQL select and in the view's RowFilter, so the loaded rows and the
        /// filtered rows match the same period.
        /// </summary>
        private string StariPeriod = a.m.꼤꽀();
        private string PeriodIme = a.m.꼤꽕();
        private string NoviPeriod = a.m.꼤꾝();
        private string StaRaspon = a.m.꼤꾌();
        private string SifRaspon = a.m.꼤꾔();
        /// <summary>
        /// Filled by PodaciOdLani from the previous year's file and left null when that file is
        /// missing, unopenable or declined; Obrazdbe_IKuF writes SifRad only when it is not null.
        /// </summary>
        private string[] SifRad;
        private string[] StaJops;
        /// <summary>
        /// Row bounds parsed by IzFKNiza, overwritten by each sheet-filling method before its loop.
        /// </summary>
        private int rf, rt;

        /// <summary>
        /// The two columns are added before the DataView is built over the table, and the view is
        /// sorted by ID.
        /// </summary>
        public Ineprofitne() {
            tBilanca = new TBilanca();
            String[] sl = { a.m.꼤꾈(), a.m.꼤꽌() };
            Data.AddTableColumns(tBilanca.Table, sl);
            Bilanca = new DataView(tBilanca.Table);
            Bilanca.Sort = "ID";            
            this.InitializeComponent();
            this.Text = a.m.꽅() + User.Naziv + a.m.꼤꽾();
            helpProvider1.HelpNamespace = User.WebHelp + a.m.꼤꽘();
            btnProces.Enabled = User.Valid;
            DateTime Tek = DateTime.Now;
            cmbPol.SelectedIndex = 0;
            UkGodina.Text = Tek.Year.ToString();
            // Default period: from July on, the current year and half 1; in any earlier month, the
            // previous year and half 2.
            if (Tek.Month < 7) {
                cmbPol.SelectedIndex = 1;
                UkGodina.Text = (Tek.Year - 1).ToString();
            }
            UkGodina.Focus();
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Besides layout, this wires panel Leave to UkGodinaBL, source-box Leave to KorisnikBL,
        /// and the browse and process clicks; btSnimi closes the dialog with Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbPol = new System.Windows.Forms.ComboBox();
            this.UkGodina = new Altetro.IntEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnBrowse = new Altetro.FindBtn();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.etTipObr = new System.Windows.Forms.TextBox();
            this.etPostavke = new System.Windows.Forms.TextBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.btnProces = new Altetro.ProcesBtn();
            this.Progres = new System.Windows.Forms.ProgressBar();
            this.lbTekst = new System.Windows.Forms.Label();
            this.btSnimi = new Altetro.ExitBtn();
            this.myToolTip1 = new Altetro.MyToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.cmbPol);
            this.panel1.Controls.Add(this.UkGodina);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(557, 79);
            this.panel1.TabIndex = 0;
            this.panel1.Leave += new System.EventHandler(this.UkGodinaBL);
            // 
            // cmbPol
            // 
            this.cmbPol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPol.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmbPol.ForeColor = System.Drawing.Color.Navy;
            this.cmbPol.FormattingEnabled = true;
            this.cmbPol.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cmbPol.Location = new System.Drawing.Point(181, 42);
            this.cmbPol.Name = "cmbPol";
            this.cmbPol.Size = new System.Drawing.Size(43, 30);
            this.cmbPol.TabIndex = 1;
            // 
            // UkGodina
            // 
            this.UkGodina.DisplayMask = a.m.꼣();
            this.UkGodina.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.UkGodina.ForeColor = System.Drawing.Color.Navy;
            this.UkGodina.Location = new System.Drawing.Point(332, 42);
            this.UkGodina.MaxLength = 4;
            this.UkGodina.Name = "UkGodina";
            this.UkGodina.Size = new System.Drawing.Size(57, 29);
            this.UkGodina.TabIndex = 2;
            this.UkGodina.Text = "0";
            this.UkGodina.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(2, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(553, 22);
            this.label1.TabIndex = 9;
            this.label1.Text = "Do ukupne godine i polugodišta";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(2, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(554, 33);
            this.label2.TabIndex = 10;
            this.label2.Text = "Upisati razdoblje u koje želite da premjestite podatke";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(508, 90);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.TabIndex = 13;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowseCF);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 19);
            this.label3.TabIndex = 11;
            this.label3.Text = "Izvorni file";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 132);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 19);
            this.label5.TabIndex = 12;
            this.label5.Text = "Odredišni file";
            // 
            // etTipObr
            // 
            this.etTipObr.Location = new System.Drawing.Point(85, 91);
            this.etTipObr.Name = "etTipObr";
            this.etTipObr.Size = new System.Drawing.Size(423, 26);
            this.etTipObr.TabIndex = 2;
            this.myToolTip1.SetToolTip(this.etTipObr, "Ako skinete arhivu sa www.program.example ovaj file. se autosastavlja");
            this.etTipObr.Leave += new System.EventHandler(this.KorisnikBL);
            // 
            // etPostavke
            // 
            this.etPostavke.Location = new System.Drawing.Point(101, 130);
            this.etPostavke.Name = "etPostavke";
            this.etPostavke.Size = new System.Drawing.Size(442, 26);
            this.etPostavke.TabIndex = 3;
            this.etPostavke.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnProces
            // 
            this.btnProces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnProces.Location = new System.Drawing.Point(100, 208);
            this.btnProces.Name = "btnProces";
            this.btnProces.ButtonSize = 1;
            this.btnProces.TabIndex = 5;
            this.btnProces.Text = "Premjesti";
            this.btnProces.Click += new System.EventHandler(this.Procesuiraj);
            // 
            // Progres
            // 
            this.Progres.Location = new System.Drawing.Point(16, 170);
            this.Progres.Name = "Progres";
            this.Progres.Size = new System.Drawing.Size(527, 10);
            this.Progres.TabIndex = 7;
            // 
            // lbTekst
            // 
            this.lbTekst.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbTekst.Location = new System.Drawing.Point(12, 183);
            this.lbTekst.Name = "lbTekst";
            this.lbTekst.Size = new System.Drawing.Size(531, 18);
            this.lbTekst.TabIndex = 12;
            this.lbTekst.Text = "......................";
            // 
            // btSnimi
            // 
            this.btSnimi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSnimi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btSnimi.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btSnimi.Location = new System.Drawing.Point(354, 208);
            this.btSnimi.Name = "btSnimi";
            this.btSnimi.ButtonSize = 1;
            this.btSnimi.TabIndex = 6;
            this.btSnimi.Text = "Izlaz";
            // 
            // myToolTip1
            // 
            this.myToolTip1.AutomaticDelay = 6000;
            this.myToolTip1.AutoPopDelay = 60000;
            this.myToolTip1.InitialDelay = 10;
            this.myToolTip1.IsBalloon = true;
            this.myToolTip1.ReshowDelay = 10;
            // 
            // Ineprofitne
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.ClientSize = new System.Drawing.Size(557, 252);
            this.Controls.Add(this.lbTekst);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.Progres);
            this.Controls.Add(this.btnProces);
            this.Controls.Add(this.btSnimi);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.etTipObr);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.etPostavke);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "Ineprofitne";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "Premjesti FINA Podatke iz .. u";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shows the form modally and returns its result, which is Cancel when btSnimi closes it.
        /// </summary>
        [STAThread]
        public static DialogResult Run() {
            Ineprofitne frm = new Ineprofitne();
            return frm.ShowDialog();
        }

        /// <summary>
        /// Runs when focus leaves the year/half panel, so the periods and both paths only change
        /// once the user tabs or clicks out of it.
        /// </summary>
        private void UkGodinaBL(object sender, EventArgs e) {
            PeriodIme = UkGodina.Text + a.m.꽱꽘() + cmbPol.Text;
            NoviPeriod = a.m.꽿꽬() + UkGodina.Text;
            StariPeriod = a.m.꼤꽉() + UkGodina.Text;
            // The old period's prefix depends on today's month, not on the half picked in cmbPol.
            if (DateTime.Now.Month < 7)
                StariPeriod = a.m.꽿꾚() + UkGodina.Text;

            Putanja = Udf.GetArhivaDir(a.m.꼤꼾(), UkGodina.Text);
            etTipObr.Text = Putanja + a.m.꼤꼩() + ProDir + a.m.꼤꼪();
            etPostavke.Text = Putanja + User.Naziv + a.m.꼤꽽() + PeriodIme + a.m.꼤꼥();
            etTipObr.Focus();
        }
        private void KorisnikBL(object sender, EventArgs e) {
            // Skipped while the exit or browse button has focus, so clicking them neither rewrites
            // the destination nor starts a download.
            if (btSnimi.Focused || btnBrowse.Focused) return;
            string NewProDir = Udf.DirFromPath(etTipObr.Text) + a.m.꼤꼬();
            // The destination is rebuilt only when the source directory changes, so a hand-edited
            // destination survives when the directory is the same.
            if (NewProDir != Putanja) {
                Putanja = NewProDir;
                etPostavke.Text = Putanja + User.Naziv + a.m.꼤꽽() + PeriodIme + 
                                                        a.m.꼤꼥();
            }
            // A missing source is fetched from a fixed address into the typed path; any download
            // exception is not caught here.
            if (File.Exists(etTipObr.Text) == false) {
                WebClient wc = new WebClient();
                string url = a.m.꼤꾜();
                wc.DownloadFile(url, etTipObr.Text);
            }
        }

        private void btnBrowseCF(object sender, System.EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog() {
                InitialDirectory = Putanja,
                Filter = a.m.꼤꽗()
            };
            // Focus returns to the source box either way, so its Leave handler runs once the user
            // moves on.
            if (ofd.ShowDialog() == DialogResult.OK) {
                if (ofd.FileName.Length > 0) {
                    etTipObr.Text = ofd.FileName;
                    etTipObr.Focus();
                    return;
                }
            }
            etTipObr.Focus();
        }

        /// <summary>
        /// Opens the file in a new Excel instance, reads a marker cell and returns true only if the
        /// text after the separator is contained in PodPut; both the close and stop calls follow
        /// the check.
        /// </summary>
        private bool OpenKsef(out string newprodir, string fn) {
            bool r = false;
            string retstr = ""; newprodir = "";
            vkExcel = new VkExcel(false);
            retstr = vkExcel.OpenFile(fn, "");
            if (retstr != a.m.꼤꾉()) {
                Javi.Poruka(2, a.m.꾖꽥() + fn + a.m.꾖꽱());
                return r;
            }
            vkExcel.GetExcelSheets();
            vkExcel.FindExcelWorksheet(a.m.꾖꾍());
            string celija = vkExcel.GetCellValue(a.m.꾖꽿());
            // When the separator is absent, IndexOf gives -1 and Substring(0) takes the whole
            // cell.
            int i0 = celija.IndexOf(a.m.꾖꾅());
            string userb = celija.Substring(i0 + 1).Trim();
            if (PodPut.IndexOf(userb) > -1)
                r = true;
            else Javi.Poruka(fn + a.m.꾖꾙());

            vkExcel.CloseFile();
            vkExcel.stopExcel();
            return r;
        }
        private void Procesuiraj(object sender, System.EventArgs e) {
            string etp = etPostavke.Text;
            // An existing destination is deleted only after the user confirms; otherwise its
            // folder is created if needed before copying.
            if (File.Exists(etp)) {
                if (Javi.Pitaj(a.m.꾖꽷() + etp + a.m.꾖꽞()) == DialogResult.No) {
                    btSnimi.Focus();
                    return;
                }
                File.Delete(etp);
            }
            else {
                string bp = Udf.DirFromPath(etp);
                if (!Directory.Exists(bp)) {
                    Directory.CreateDirectory(bp);
                }
            }
            // File.Copy throws if the source is missing, and the copied file stays in place if a
            // later check returns early.
            File.Copy(etTipObr.Text, etp);
            // The period clause of an earlier run is cut off before this one is added, and its
            // rows are cleared, so a second run loads the period once.
            tBilanca.Da.SelectCommand.CommandText = tBilanca.Da.SelectCommand.CommandText.Split(new string[] { a.m.꽿꼤() }, StringSplitOptions.None)[0] + 
                                                        a.m.꽿꼤() + StariPeriod +
                                                        a.m.꽂();
            if (tBilanca.Table.Rows.Count > 0) tBilanca.Table.Clear();
            tBilanca.Da.Fill(tBilanca.Table);
            // Only rows of the old period count; an empty result stops processing with a message.
            Bilanca.RowFilter = a.m.꾖꼤() + StariPeriod + a.m.꽂();
            if (Bilanca.Count==0) {
                Javi.Poruka(2, a.m.꾖꾖() + StariPeriod);
                btSnimi.Focus();
                return;
            }
            // Saldo runs over the unfiltered view, then the old-period filter is restored for the
            // sums written below.
            Bilanca.RowFilter = a.m.꼣();
            VkExcel.Saldo(Bilanca);
            Bilanca.RowFilter = a.m.꾖꼤() + StariPeriod + a.m.꽂();
            Cursor = Cursors.WaitCursor;

            // This instance is used first by PodaciOdLani to read the old file and then reopened
            // on the destination, so the write flags are set only after that read.
            vkExcel = new VkExcel(false);
            PodaciOdLani();
            vkExcel.vk_read_only = false;
            vkExcel.vk_save_changes = true;
            vkExcel.vk_route_workbook = true;
            string retstr = vkExcel.OpenFile(etp, a.m.꼣());
            if (retstr !=a.m.꼤꾉()) {
                this.Cursor = Cursors.Default;
                Javi.Poruka(1, a.m.꾖꽦() + etp);
                return;
            }
            vkExcel.GetExcelSheets();
            // The destination must carry the same marker as the old file; if not, Excel is closed
            // and nothing is written.
            bool isnew =
                KsefOrPul(a.m.꾖꽿());
            if (!isnew) {
                vkExcel.CloseFile();
                vkExcel.stopExcel();
                this.Cursor = Cursors.Default;
                return;
            }

            Izvjesnica_Bilance();

            Obrazdbe_IKuF();

            Obrazdbe_Nefin();

            // Takes the tail of the path from the last occurrence of the marker string;
            // LastIndexOf returning -1 would make Substring throw.
            string pe=etp.Substring( etp.LastIndexOf(a.m.꾖꽶()));

            vkExcel.FindExcelWorksheet(a.m.꾖꾍());
            double obz = Convert.ToDouble(vkExcel.GetCellValue(a.m.꾖꾆()));

            Web.CheckProrac(pe, obz.ToString(a.m.꾙꾛()));

            lbTekst.Text = a.m.꾖꽊();
            Progres.Minimum = 0; Progres.Value = 0;
            this.Refresh();
            vkExcel.CloseFile();
            vkExcel.stopExcel();
            btSnimi.Focus();
            this.Cursor = Cursors.Default;

            Javi.Poruka(a.m.꾖꽴());
        }

        /// <summary>
        /// Checks the workbook currently open in vkExcel, not a file name: the text after the
        /// separator in the marker cell must occur in PodPut, otherwise the user is warned and
        /// false is returned.
        /// </summary>
        private bool KsefOrPul(string iKorisnik)
        {
            vkExcel.FindExcelWorksheet(a.m.꾖꾍());
            string celija = vkExcel.GetCellValue(a.m.꾖꽿());
            int i0 = celija.IndexOf(a.m.꾖꾅());
            string ix = celija.Substring(i0 + 1).Trim();
            if (PodPut.IndexOf(ix) > -1) return true;

            Javi.Poruka(a.m.꾖꽄());

            return false;
        }
        protected void PodaciOdLani() {
            lbTekst.Text = a.m.꾖꽍();
            this.Refresh();
            SifRad = null; StaJops = null;
            // Derives last year's path by replacing every occurrence of the year text in the
            // destination path, directory parts included, with the year minus one.
            string OldFilePath =
                etPostavke.Text.Replace(
                    UkGodina.Text, (UkGodina.Value - 1).ToString());
            if (!File.Exists(OldFilePath)) {
                Javi.Poruka(2, a.m.꾖꽠() + OldFilePath + a.m.꾖꾎());
                this.Refresh();
                return;
            }

            string retstr = vkExcel.OpenFile(OldFilePath, a.m.꼣());
            if (retstr != a.m.꼤꾉()) {
                Javi.Poruka(2, a.m.꾖꽥() + OldFilePath + a.m.꾖꽱());
                this.Refresh();
                return;
            }
            vkExcel.GetExcelSheets();
            bool isnew =
                 KsefOrPul(a.m.꾖꽿());
            // If the old file fails the check, it is still read when the user confirms. Answering
            // No closes it and leaves SifRad and StaJops empty.
            if(!isnew && Javi.Pitaj(OldFilePath + a.m.꾖꾛() +
                 ProDir + a.m.꾖꼨())==DialogResult.No) { vkExcel.CloseFile(); return; }
            // Two ranges are read, each with one substring of its range text replaced before
            // GetRange; the old file is closed but Excel is not stopped, since the same instance
            // opens the destination next.
            vkExcel.FindExcelWorksheet(a.m.꾖꽺());
            SifRad = null;
            string celija = SifRaspon.Replace(a.m.꾖꼼(), a.m.꾖꽙());
            SifRad = vkExcel.GetRange(celija);
            vkExcel.FindExcelWorksheet(a.m.꾖꽛());
            StaJops = null;
            celija = StaRaspon.Replace(a.m.꾖꼼(), a.m.꾖꽙());
            StaJops = vkExcel.GetRange(celija);
            vkExcel.CloseFile();


        }
      
        /// <summary>
        /// Writes period, user and contact fields plus today's formatted date into single cells; a
        /// missing sheet makes this a silent no-op.
        /// </summary>
        private void Izvjesnica_Bilance() {
            lbTekst.Text = a.m.꾖꾐();
            this.Refresh();
            
            if (!vkExcel.FindExcelWorksheet(a.m.꾖꾍())) return;
            Worksheet wst =vkExcel.excelSheets.get__Default(a.m.꾖꾍());

            vkExcel.SetCellValue(a.m.꾖꽡(), a.m.꽿꽬() + UkGodina.Text);
            vkExcel.SetCellValue(a.m.꾖꽎(), StariPeriod);
            vkExcel.SetCellValue(a.m.꾖꽫(), User.Naziv);
            vkExcel.SetCellValue(a.m.꾖꾀(), User.Posta);
            vkExcel.SetCellValue(a.m.꾖꽯(), User.Mjesto);
            vkExcel.SetCellValue(a.m.꾖꽻(), User.Hzzo);
            vkExcel.SetCellValue(a.m.꾖꾊(), User.Ulica);
            vkExcel.SetCellValue(a.m.꾖꽧(), User.MatBroj);
            vkExcel.SetCellValue(a.m.꾖꼠(), User.Iban);
            vkExcel.SetCellValue(a.m.꾖꼡(), User.Oib);
            vkExcel.SetCellValue(a.m.꾖꽚(), User.Djelatnost);
            vkExcel.SetCellValue(a.m.꾖꽐(), PeriodIme);
            vkExcel.SetCellValue(a.m.꾖꾗(), User.Opcina);
            vkExcel.SetCellValue(a.m.꾖꼦(), User.Zupanija);
            vkExcel.SetCellValue(a.m.꾖꽵(), User.Direktor);
            vkExcel.SetCellValue(a.m.꾖꾘(), DateTime.Now.ToString(a.m.꾜()));
            vkExcel.SetCellValue(a.m.꾖꽏(), User.Obrada);
            vkExcel.SetCellValue(a.m.꾖꽃(), User.Tel);
            vkExcel.SetCellValue(a.m.꾖꽮(), User.Fax);
            vkExcel.SetCellValue(a.m.꾖꾒(), User.Email);

        }
        /// <summary>
        /// Walks the rows given by SifRaspon, copying last year's values row by row and writing
        /// group sums, then three totals for one group.
        /// </summary>
        private void Obrazdbe_IKuF() {
            lbTekst.Text = a.m.꾖꽼();
            this.Refresh();
             
            if (!vkExcel.FindExcelWorksheet(a.m.꾖꽺())) return;
            Worksheet wst =
               vkExcel.excelSheets.get__Default(a.m.꾖꽺());
            IzFKNiza(SifRaspon, out rf, out rt);
            string[] Siffre = vkExcel.GetRange(SifRaspon);
            int i;
            Progres.Minimum = rf; Progres.Maximum = rt; 
            string trenSif = a.m.꼣(); string tren2 = a.m.꼣();
            // Siffre and SifRad are indexed by i - rf, so each range must yield rt - rf + 1
            // entries; the progress bar uses the same bounds.
            for (i = rf; i <= rt; i++) {
                Progres.Value = i;
                if (SifRad != null) {
                    vkExcel.SetCellValue(a.m.꾖꼭() + i.ToString(), SifRad[(i - rf)]);
                }
                string ls = Siffre[(i - rf)];
                // A sum is written only on the first row of a run of equal consecutive codes;
                // repeated codes below it get none.
                if (ls != trenSif) {
                    trenSif = ls;
                    tren2 = VkExcel.GetSumGrupa(Bilanca, ls, a.m.꾅꽼()); 
                    vkExcel.SetCellValue(a.m.꾖꽙() + i.ToString(), tren2);
                }
            }
            tren2 = VkExcel.GetSumGrupa(Bilanca, a.m.꾖꽲(), a.m.꾖꼷());
            vkExcel.SetCellValue(a.m.꾖꼮(), tren2);
            tren2 = VkExcel.GetSumGrupa(Bilanca, a.m.꾖꽲(), a.m.꽿꽶());
            vkExcel.SetCellValue(a.m.꾖꼵(), tren2);
            tren2 = VkExcel.GetSumGrupa(Bilanca, a.m.꾖꽲(), a.m.꽿꾆());
            vkExcel.SetCellValue(a.m.꾖꼱(), tren2);
        }
        /// <summary>
        /// Unlike Obrazdbe_IKuF, every row gets two sums, with no skipping of repeated codes.
        /// </summary>
        private void Obrazdbe_Nefin() {
            lbTekst.Text = a.m.꾖꼫();
            this.Refresh();
            
             if (!vkExcel.FindExcelWorksheet(a.m.꾖꽢())) return;
            Worksheet wst =
              vkExcel.excelSheets.get__Default(a.m.꾖꽢());
            string Abro = a.m.꾖꽣();
            IzFKNiza(Abro, out rf, out rt);
            string[] Siffre = vkExcel.GetRange(Abro);
            int i;
            Progres.Minimum = rf; Progres.Maximum = rt ;
            for (i = rf; i <= rt; i++) {
                Progres.Value = i;
                string Ss = Siffre[(i - rf)];
                string tren2 = VkExcel.GetSumGrupa(Bilanca, Ss, a.m.꾖꼷());
                vkExcel.SetCellValue(a.m.꾖꼭() + i.ToString(), tren2);
                tren2 = VkExcel.GetSumGrupa(Bilanca, Ss, a.m.꾅꽼());
                vkExcel.SetCellValue(a.m.꾖꽙() + i.ToString(), tren2);
            }

        }
        
        /// <summary>
        /// Sums one of two columns over rows matching Grupa, chosen by its first digit: above 5
        /// picks the second column, so a group starting with 7 uses it and one starting with 3 does
        /// not.
        /// </summary>
        public static string KashGrupa(DataView Kesh, string Grupa) {
            short s1;
            try {
                s1 = Convert.ToInt16(Grupa.Substring(0, 1));
            }
            catch {
                // A non-digit or empty Grupa makes the conversion or Substring throw, and the
                // catch returns the same value used to reset the filter.
                return a.m.꼣();
            }

            string fn =a.m.꾖꽆();
            if (s1 > 5)
                fn = a.m.꾖꼸();

            Kesh.RowFilter = String.Format(a.m.꾖꾁(), Grupa);
            double r = 0.0;
            foreach (DataRowView v in Kesh) {
                r += Convert.ToDouble(v[fn]);
            }
            // The caller's earlier RowFilter is not restored; the view is left with this reset
            // filter.
            Kesh.RowFilter = a.m.꼣();
            return r.ToString(a.m.꾖꼣());
        }

        /// <summary>
        /// Parses the start and end row numbers from range text: rf is the characters between index
        /// 1 and the separator, and rt starts two characters past the separator's position.
        /// </summary>
        private void IzFKNiza(string IzK, out int rf, out int rt) {
            int i = IzK.IndexOf(a.m.꾖꾅());
            // A missing separator gives i = -1, and Substring then throws
            // ArgumentOutOfRangeException.
            rf = Convert.ToInt32(IzK.Substring(1, i - 1));
            rt = Convert.ToInt32(IzK.Substring(i + 2));
        }
    }
}
