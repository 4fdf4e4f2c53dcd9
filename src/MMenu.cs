/*
 * Starts the program, shows the main window with its seven top menus and, on load, applies
 * per-user rights to them. Main fills the shared User settings and reads the configuration, which
 * decides whether the program runs at all and whether it works in multi-user mode. The constructor
 * builds the menus, sets the title and background and fills the shared User.Kpl account table. The
 * Load handler then runs startup work and either asks for a user id or adjusts the menus at once.
 * The ReadOnly property pushes one flag down to most of the submenus.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro
{
	public class MMenu : System.Windows.Forms.Form
	{
        /// <summary>
        /// Each menu object is created when its field is initialized, before the constructor body
        /// runs, so all of them exist by the time InitializeComponent places them in the strip.
        /// </summary>
        GkMenu gk = new GkMenu();
        UraMenu ura = new UraMenu();
        IfaMenu ifa = new IfaMenu();
        PlaMenu pla = new PlaMenu();
        InepMenu inep = new InepMenu();
        OstaloMenu ostalo = new OstaloMenu();
        /// <summary>
        /// Created in the constructor instead of here because SetMenu needs a reference to this
        /// form.
        /// </summary>
        SetMenu set;
        public MMenu()
        {
            // Must run before InitializeComponent, which puts set into the menu strip together
            // with the other menus.
            set = new SetMenu(this);
            InitializeComponent();			
            // User.Ime may already have been replaced in Main when the configuration reports more
            // than one user.
            Text = "Altetro od " + User.Ime + " (f2017)";
            BackgroundImage = Udf.GetImageFromResx("Altetro.utils.ponos.png");
            SetYear.NowYear();
            // Fills the shared account slots while the form is being built, so they are ready
            // before MMenu_Load and any submenu can use them.
            Kpl();
        }

        System.ComponentModel.IContainer components;
		MenuStrip MenuStrip;
		ToolStripMenuItem gkMenu;
		ToolStripMenuItem uraMenu;
		ToolStripMenuItem ifaMenu;
		ToolStripMenuItem plaMenu;
		ToolStripMenuItem inepMenu;
		ToolStripMenuItem ostaloMenu;
		ToolStripMenuItem setMenu;
		StatusStrip statusBar;


		[STAThread]
		static void Main() 
		{
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            User.ImePrograma = "Altetro"; 
            User.Ime = "Altetro"; 
            User.DataBase = "Altetro"; 
            User.Naziv = "Altetro"; 
            User.Djelatnost = "stolari"; 
            // The configuration result controls startup: a negative value ends Main before any
            // window opens, and a value above 1 switches the program name and later turns on the
            // user-id prompt in MMenu_Load.
            User.MultiUser = ConfigData.GetCfgData();
            if (User.MultiUser < 0) return;
            if (User.MultiUser > 1)
            {
                User.ImePrograma = "uhpUtils";
                User.Ime = "uhpUtils";
            }
            Web.CheckWeb();
            Application.Run(new MMenu());
		}

        /// <summary>
        /// Setting this copies the flag to the gk, ura, ifa, pla, ostalo and set menus; the backing
        /// field keeps the last value for the getter.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                gk.ReadOnly = readOnly;
                ura.ReadOnly = readOnly;
                ifa.ReadOnly = readOnly;
                pla.ReadOnly = readOnly;
                ostalo.ReadOnly = readOnly;
                set.ReadOnly = readOnly;
            }
        }
        bool readOnly = false;
        protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{			
			this.MenuStrip= new System.Windows.Forms.MenuStrip();
            gkMenu = gk;
            uraMenu = ura;
            ifaMenu = ifa;
            plaMenu = pla;
            inepMenu = inep;
            ostaloMenu = ostalo;
            setMenu = set;
			this.statusBar = new System.Windows.Forms.StatusStrip();
            this.SuspendLayout();
            //
            // MenuStrip
            //
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.gkMenu, this.uraMenu, this.ifaMenu, 
                this.plaMenu, this.inepMenu, this.ostaloMenu, this.setMenu});
            //
            // statusBar
            //
            this.statusBar.Location = new System.Drawing.Point(0, 544);
            this.statusBar.Name = "statusBar";
            this.statusBar.ShowItemToolTips = true;
            this.statusBar.Size = new System.Drawing.Size(792, 22);
            this.statusBar.TabIndex = 2;
            this.statusBar.Text = "statusBar";
            //
            // MMenu
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.MenuStrip);
            this.MainMenuStrip = this.MenuStrip;
            this.Name = "MMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Text = "MMenu";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MMenu_Load);
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// In multi-user mode the user-id step runs with this form passed in, and AdjustMenu is not
		/// called here; otherwise the user-id item is hidden and the menus are adjusted at once.
		/// </summary>
		void MMenu_Load(object sender, EventArgs e)
		{
            if (User.versionDownload) Web.NoteVersion();
            StartProg.Run();
            if (User.MultiUser > 1) SetUserId.Run(this);
            else
            {
                set.miSetUserId.Visible = false;
                AdjustMenu();
            }
		}

        /// <summary>
        /// Applies table rights and the on-disk table, then assigns User.ReadOnly through the
        /// property so the flag reaches the submenus, and finally starts the alarms.
        /// </summary>
        public void AdjustMenu()
		{
			Udm.Adjust.TableRights();
            TFdb.OnDiskTable();
			ReadOnly = User.ReadOnly;
			AlarmOn.Run();
		}

        /// <summary>
        /// Writes account-number and label pairs into the shared User.Kpl and User.KplNaziv tables
        /// at fixed indices 1 to 69; index 0 is never written here. Slots set to an empty string
        /// get no label. UraUpis.Evidencija reads slots 2, 9, 32, 33 and 35.
        /// </summary>
        void Kpl()
        {
            User.Kpl[1] = "324102";
            User.KplNaziv[1] = "Banka";
            User.Kpl[2] = "121102";
            User.KplNaziv[2] = "Banka";
            User.Kpl[3] = "130102";
            User.KplNaziv[3] = "Blagajna";
            User.Kpl[4] = "131102";
            User.KplNaziv[4] = "Blagajna";
            User.Kpl[5] = "131012";
            User.KplNaziv[5] = "Blagajna";
            User.Kpl[6] = "132102";
            User.KplNaziv[6] = "132102";
            User.Kpl[7] = "132505";
            User.KplNaziv[7] = "razd_po_id";
            User.Kpl[8] = "132540";
            User.KplNaziv[8] = "sitan_inven";
            User.Kpl[9] = "1401";
            User.KplNaziv[9] = "1401";
            User.Kpl[10] = "150102";
            User.KplNaziv[10] = "Potraživanja";
            User.Kpl[11] = "150202";
            User.KplNaziv[11] = "Potraživanja";
            User.Kpl[12] = "151102";
            User.KplNaziv[12] = "kartice";
            User.Kpl[13] = "152102";
            User.KplNaziv[13] = "zaposlenici";
            User.Kpl[14] = "153102";
            User.KplNaziv[14] = "Ostala_kratk";
            User.Kpl[15] = "152501";
            User.KplNaziv[15] = "Zaposlenici";
            User.Kpl[16] = "153102";
            User.KplNaziv[16] = "Ostala kratkoročna potraživanja";
            User.Kpl[17] = "153502";
            User.KplNaziv[17] = "Ostala";
            User.Kpl[18] = "153552";
            User.KplNaziv[18] = "Sitan invent";
            User.Kpl[19] = "151012";
            User.KplNaziv[19] = "Kartice";
            User.Kpl[20] = "155012";
            User.KplNaziv[20] = "Ostala";
            User.Kpl[21] = "151290";
            User.KplNaziv[21] = "Braunhable";
            User.Kpl[22] = "151215";
            User.KplNaziv[22] = "Gupc";
            User.Kpl[23] = "151216";
            User.KplNaziv[23] = "Gupc";
            User.Kpl[24] = "153540";
            User.KplNaziv[24] = "Drobni";
            User.Kpl[25] = "102";
            User.KplNaziv[25] = "DIHW"; 
            User.Kpl[26] = "151002";
            User.KplNaziv[26] = "PDV_5po";
            User.Kpl[27] = "153502";
            User.KplNaziv[27] = "PDV_13po";
            User.Kpl[28] = "";
            User.Kpl[29] = "";
            User.Kpl[30] = "";
            User.Kpl[31] = "";
            User.Kpl[32] = "";
            User.Kpl[33] = "";
            User.Kpl[34] = "";
            User.Kpl[35] = "";
            User.Kpl[36] = "";
            User.Kpl[37] = "";
            User.Kpl[38] = "";
            User.Kpl[39] = "";
            User.Kpl[40] = "";
            User.Kpl[41] = "";
            User.Kpl[42] = "";
            User.Kpl[43] = "";
            User.Kpl[44] = "";
            User.Kpl[45] = "";
            User.Kpl[46] = "";
            User.Kpl[47] = "";
            User.Kpl[48] = "";
            User.Kpl[49] = "";
            User.Kpl[50] = "";
            User.Kpl[51] = "";
            User.Kpl[52] = "";
            User.Kpl[53] = "";
            User.Kpl[54] = "";
            User.Kpl[55] = "";
            User.Kpl[55] = "";
            User.Kpl[56] = "";
            User.Kpl[57] = "";
            User.Kpl[58] = "";
            User.Kpl[59] = "";
            // The second group of filled slots starts at index 60.
            User.Kpl[60] = "202102";
            User.KplNaziv[60] = "Dobavljačina";
            User.Kpl[61] = "2499292";
            User.KplNaziv[61] = "PDV-Ulazni";
            User.Kpl[62] = "3c";
            User.KplNaziv[62] = "im11489c";
            User.Kpl[63] = "237102";
            User.KplNaziv[63] = "primljeni_kred";
            User.Kpl[64] = "238102";
            User.KplNaziv[64] = "primljeni_kred";
            User.Kpl[65] = "238102";
            User.KplNaziv[65] = "obvez zajama";
            User.Kpl[66] = "243102";
            User.KplNaziv[66] = "243102";
            User.Kpl[67] = "";
            User.Kpl[68] = "";
            User.Kpl[69] = "2693sihvd";
            User.KplNaziv[69] = "338102";
        }
	}
}
