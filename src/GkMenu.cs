/*
 * Builds the finance dropdown menu. The constructor creates the items, adds them in display order
 * and wires each click to a form's static Run call; three submenu objects, created as field
 * initialisers, go into the list directly. ReadOnly is the one shared switch: setting it disables
 * the data-entry items and passes the same flag down to the three submenus. It relies on the
 * constructor having already assigned every item field.
 */
using System;
using System.Windows.Forms;

namespace Altetro
{
	public class GkMenu:ToolStripMenuItem
	{
    ToolStripMenuItem Temeljnica;
    ToolStripMenuItem Banka;
    ToolStripMenuItem Blagajna;
    ToolStripMenuItem TemUplBlag;
    ToolStripMenuItem Prijenos;
    ToolStripSeparator       sep1;
    ToolStripMenuItem Konto;
    ToolStripMenuItem SubKonto;
    ToolStripMenuItem KontoKupdob;
    ToolStripMenuItem OsnSr;
    ToolStripMenuItem Bilanca;
    ToolStripSeparator       sep2;
    ToolStripMenuItem KontaItem;
    ToolStripMenuItem GodinaItem;
    GkBlagMenu   BlagMenu = new GkBlagMenu();     
    KontoMenu   Konta = new KontoMenu();     
    GkGodMenu   Godina = new GkGodMenu();     
    bool readOnly;
    /// <summary>
    /// Blagajna is not disabled here directly, because it is the same object as BlagMenu, whose own
    /// ReadOnly covers it. Konto, SubKonto, Bilanca and the hidden items stay enabled in read-only
    /// mode.
    /// </summary>
    public bool ReadOnly
    { get{return readOnly;} 
     set
     { readOnly=value;
       Temeljnica.Enabled =!readOnly;
       Banka.Enabled      =!readOnly;
       TemUplBlag.Enabled =!readOnly;
       Prijenos.Enabled   =!readOnly;
       BlagMenu.ReadOnly=readOnly;
       Konta.ReadOnly=readOnly;       
       Godina.ReadOnly=readOnly;       
     }
    }

    public GkMenu()
    {
		 Temeljnica = new ToolStripMenuItem();
		 Banka   = new ToolStripMenuItem();
		 // Blagajna, KontaItem and GodinaItem alias the submenu objects created above. The menu
		 // list therefore holds the submenus themselves, and a ReadOnly change on them shows up in
		 // the menu.
		 Blagajna  = BlagMenu;
		 TemUplBlag  = new ToolStripMenuItem();
		 Prijenos  = new ToolStripMenuItem();
		 sep1  = new ToolStripSeparator();
		 Konto = new ToolStripMenuItem();
		 SubKonto = new ToolStripMenuItem();
		 KontoKupdob = new ToolStripMenuItem();
		 Bilanca = new ToolStripMenuItem();
		 OsnSr = new ToolStripMenuItem();
		 sep2  = new ToolStripSeparator();
		 KontaItem = Konta;
		 GodinaItem = Godina;
#region Menu
				// The separators divide the entry items, the account items and the two trailing
				// submenus; the order of this array is the display order.
				this.DropDownItems.AddRange(
					new System.Windows.Forms.ToolStripItem[] {
					this.Temeljnica,
					this.Banka,
					this.Blagajna,
					this.TemUplBlag,
					this.Prijenos,
					this.sep1,
					this.Konto,
					this.SubKonto,
					this.KontoKupdob,
					this.Bilanca,
					this.OsnSr,
					this.sep2,
					this.KontaItem,
					this.GodinaItem});
				this.Name = "gkMenu";
				this.Size = new System.Drawing.Size(96, 20);
				this.AutoToolTip=true;
				this.ToolTipText="Finansijska knjigovodstvo";
				this.Text = "&Finansije";
				// 
				// Temeljnica
				// 
				this.Temeljnica.Text = "Žiro račun";
				this.Temeljnica.AutoToolTip = true;
				this.Temeljnica.ToolTipText = "Glavna knjiga";
              this.Temeljnica.Click += new System.EventHandler(this.Temeljnica_Click);
				// 
				// Banka
				// 
				this.Banka.Text = "Banka";
				this.Banka.AutoToolTip = true;
				this.Banka.ToolTipText = "Unos temeljnica banke";
				this.Banka.Click += new System.EventHandler(this.Banka_Click);
				// 
				// Blagajna
				// 
				this.Blagajna.Text = "Blagajna";
				// Setting Text and Click through the alias configures the BlagMenu object itself.
				this.Blagajna.Click += new System.EventHandler(this.Blagajna_Click);
				// 
				// TemUplBlag
				// 
				this.TemUplBlag.Text = "Temeljnica-Uplatnice-Blagajna";
				this.TemUplBlag.Click += new System.EventHandler(this.TemUplBlag_Click);
				// 
				// Prijenos
				// 
				this.Prijenos.Text = "Prijenos podataka";
				this.Prijenos.Click += new System.EventHandler(this.Prijenos_Click);
				// 
				//Konto
				// 
				this.Konto.Text = "Konta i Sub konta";
				this.Konto.Click += new System.EventHandler(this.Konto_Click);
				// 
				// SubKonto
				// 
				this.SubKonto.Text = "Sub konto";
				this.SubKonto.Click += new System.EventHandler(this.SubKonto_Click);
				// 
				// KontoKupdob
				// 
				this.KontoKupdob.Text = "Konto kupci/dobavljači";
				this.KontoKupdob.Click += new System.EventHandler(this.KontoKupdob_Click);
				// Hidden items stay in DropDownItems, so they keep their position and appear again
				// once Visible is set to true.
				this.KontoKupdob.Visible = false;
				// 
				// Bilanca
				// 
			    this.Bilanca.Text = "Bilanca";
				this.Bilanca.Click += new System.EventHandler(Bilanca_Click);
				// 
				// OsnSr
				// 
				this.OsnSr.Text = "Osnovna sredstva";
				this.OsnSr.Click += new System.EventHandler(this.OsnSr_Click);
				this.OsnSr.Visible = false;
#endregion
    }

    private void Temeljnica_Click(object sender, System.EventArgs e)
    {	GkZiro.Run();
	}

    private void Blagajna_Click(object sender, System.EventArgs e)
    {	GkBlagajna.Run();
	}

    private void TemUplBlag_Click(object sender, System.EventArgs e)
    {	GkTem.Run();
	}

    private void Prijenos_Click(object sender, System.EventArgs e)
    {	GkPrijeboj.Run();
	}

    private void Banka_Click(object sender, System.EventArgs e)
    {	GkBanka.Run();
	}

    private void Konto_Click(object sender, System.EventArgs e)
    {	GkKonto.Run();
	}

    /// <summary>
    /// Opens the same account card form as the Konto item, so both entries lead to GkKonto.
    /// </summary>
    private void SubKonto_Click(object sender, System.EventArgs e)
    {	GkKonto.Run();
	}

    private void KontoKupdob_Click(object sender, System.EventArgs e)
    {}

	private void Bilanca_Click(object sender, EventArgs e)
	{
		GkBil.Run(); 
	}

    private void OsnSr_Click(object sender, System.EventArgs e)
    {}
 }
 
}
