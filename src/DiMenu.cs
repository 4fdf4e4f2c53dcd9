/*
 * Adds a fixed-assets submenu of five items whose handlers open Dimovina, DiOtpis, the card and
 * the write-off journal through their static Run methods. The journal item's visibility depends on
 * User.PdvObracun, and ReadOnly switches the editing items as a group.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Altetro
{
	public partial class DiMenu : ToolStripMenuItem
	{
		private ToolStripMenuItem miImovina;
		private ToolStripMenuItem miOtpis;
		private ToolStripMenuItem miTemeljnice;
		private ToolStripMenuItem miKartica;
		private ToolStripMenuItem miOtpisTem;

		private bool readOnly = false;

		public DiMenu()
		{
			this.miImovina = new ToolStripMenuItem();
			this.miOtpis = new ToolStripMenuItem();
			this.miTemeljnice = new ToolStripMenuItem();
			this.miKartica = new ToolStripMenuItem();
			this.miOtpisTem = new ToolStripMenuItem();

			this.DropDownItems.AddRange(new ToolStripItem[] {this.miImovina, miOtpis, miTemeljnice, miKartica, miOtpisTem});

		this.Text = msgAmortizacija;
		this.miImovina.Text = msgInventurna;
			this.miImovina.Click += new EventHandler(DimovinaClick);

			this.miOtpis.Text = msgOtpis;
			this.miOtpis.Image = Udf.GetImageFromResx(msgInventurnaPng);
				this.miOtpis.Click += new EventHandler(DiOtpisClick);
			
			this.miTemeljnice.Text = msgTemeljnice;
			this.miTemeljnice.Click += new System.EventHandler(this.TemeljniceClick);
			// With PdvObracun above 1 the item is hidden, although it is still created, added and
			// wired.
			if (User.PdvObracun > 1)
			{
				this.miTemeljnice.Visible = false;
			}

			this.miKartica.Text = msgKartica;
			this.miKartica.Click += new System.EventHandler(this.DiKarticaClick);

			this.miOtpisTem.Text = msgOtpisTem;
			this.miOtpisTem.Click += new System.EventHandler(this.DiOtpisTemClick);
		}

		/// <summary>
		/// Setting this enables or disables four items together. miKartica is left out, so the card
		/// stays available when the menu is read-only.
		/// </summary>
		public bool ReadOnly
		{
			get{return readOnly;}
			set
			{
				readOnly = value;
				miImovina.Enabled = !readOnly;
				miOtpis.Enabled = !readOnly;
				miTemeljnice.Enabled = !readOnly;
				miOtpisTem.Enabled = !readOnly;
			}
		}

		void DimovinaClick(object sender, EventArgs e)
		{
			Dimovina.Run();
		}

		void DiOtpisClick(object sender, EventArgs e)
		{
			DiOtpis.Run();
		}

		void TemeljniceClick(object sender, EventArgs e)
		{
		}

		void DiKarticaClick(object sender, EventArgs e)
		{
			DiKartica.Run();
		}

		void DiOtpisTemClick(object sender, EventArgs e)
		{
			DiOtpisTem.Run();
		}
	}
}
