/*
 * Adds a menu with entries for document entry, e-invoicing, cancellation, views, opening, reports
 * and a submenu. Each entry's click handler calls the static Run of one form. The ReadOnly setter
 * enables or disables the entries that change data, and the viewing and report entries are left
 * alone.
 */
using System;
using System.Windows.Forms;

using FirebirdSql.Data.FirebirdClient;

using Altetro;

namespace Altetro
{
	/// <summary>
	/// UraMenu
	/// </summary>
	public class UraMenu: ToolStripMenuItem
	{
		private ToolStripMenuItem mUpis;
		private ToolStripMenuItem mEra;
		ToolStripMenuItem mStorno;
		ToolStripSeparator separator;
		ToolStripMenuItem mTisak;
		ToolStripMenuItem mOtv;
		ToolStripMenuItem mDob;
		ToolStripMenuItem mRev;
		ToolStripMenuItem mDokRB;
		ToolStripSeparator mSepara;
		ToolStripMenuItem mDob1;
		ToolStripMenuItem mDobavljac;
		ToolStripMenuItem mDobTisak;
		/// <summary>
		/// Starts as true, but the constructor never applies it to the items. The Enabled states
		/// only change once ReadOnly is assigned.
		/// </summary>
		bool readOnly=true;

		public UraMenu()
		{          
			mUpis = new ToolStripMenuItem();                       
			mEra = new ToolStripMenuItem();
			mStorno = new ToolStripMenuItem();
			separator = new ToolStripSeparator();						
			mTisak = new ToolStripMenuItem();
			mOtv = new ToolStripMenuItem();
			mDob = new ToolStripMenuItem();
			mRev = new ToolStripMenuItem();
			mDokRB = new ToolStripMenuItem();
			mSepara = new ToolStripSeparator();
			mDob1 = new ToolStripMenuItem();
			mDobavljac = new ToolStripMenuItem();
			mDobTisak = new ToolStripMenuItem();
			
			// mDobavljac and mDobTisak are not listed here. They appear only inside the mDob1
			// submenu.
			this.DropDownItems.AddRange(new ToolStripItem[] { 							    
				mUpis,
				mEra,
				mStorno,
				separator,
				mTisak,
				mOtv,
				mDob,															
				mRev,
				mDokRB,			 							
				mSepara,
				mDob1
								
			});
            this.Text = "&Uradbeni zapisnik";
			mUpis.Text = "&Upis";
            mUpis.Click += new EventHandler(this.UpisClick);

			mEra.Text = "E&racun";
			mEra.Click += new EventHandler(this.EracunClick);

			mStorno.Text = "&Storno";
			mStorno.Click += new EventHandler(this.StornoClick);
						
			mTisak.Text = "&Pregled";
			mTisak.Click += new EventHandler(this.TisakClick);

			mOtv.Text = "&Otvaranje";
			mOtv.Click += new EventHandler(this.OpenClick);

			mDob.Text = "Dobav&ljač - predmet";
			mDob.Click += new EventHandler(this.Otvori);

			mRev.Text = "Re&vizor - obavljeno";
			mRev.Click += new EventHandler(this.RevizorClick);

			mDokRB.Text = "&Izvještaj";
			mDokRB.Click += new EventHandler(this.DokRadBenClick);

			mDob1.DropDownItems.AddRange(new ToolStripItem[] { 							    
				mDobavljac,
				mDobTisak
			});

			mDob1.Text = "Vrsta dugotrajne iprem";
			mDobavljac.Text = "Unos";
			mDobavljac.Click += new EventHandler(this.DobavljacClick);
			mDobTisak.Text = "Pregled";
			mDobTisak.Click += new EventHandler(this.DobavljacIzvj);
		}
        /// <summary>
        /// Setting true disables entry, e-invoicing, cancellation and the submenu's entry item.
        /// Pregled, Otvaranje, the supplier and auditor views, Izvještaj and the submenu's Pregled
        /// stay enabled.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                this.readOnly = value;
                mUpis.Enabled = !readOnly;
                mEra.Enabled = !readOnly;
                mStorno.Enabled = !readOnly;
                mDobavljac.Enabled = !readOnly;
            }
        }
		
		void UpisClick(object sender, EventArgs e)
		{
			// Each handler only opens its form through Run and passes no state from the menu.
			UraUpis.Run();
		}

		void EracunClick(object sender, EventArgs e)
		{
			UraEracun.Run();
		}	
		
		void StornoClick(object sender, EventArgs e)
		{
			UraStorno.Run();
		}			

		void TisakClick(object sender, EventArgs e)
		{
			UraEkran.Run();
		}			
		 			
		void OpenClick(object sender, EventArgs e)
		{
			UraOtv.Run();
		}

		void Otvori(object sender, EventArgs e)
		{
			UraDob.Run();
		}
			 			
		void RevizorClick(object sender, EventArgs e)
		{
			UraRevOtv.Run();
		}			

		void DokRadBenClick(object sender, EventArgs e)
		{
			// Opens the register form, which runs its own query once the period and type are
			// chosen.
			UraList.Run();
		}			

		void DobavljacClick(object sender, EventArgs e)
		{
			Dobavljac.Run();
		}

		void DobavljacIzvj(object sender, EventArgs e)
		{
			DobList.Run();
		}
	}		
}
