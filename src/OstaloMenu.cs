/*
 * Builds a drop-down menu whose items each open a separate module through that module's static Run
 * method. Two of them open only when User.Nivo is 0. The fixed-assets submenu is a DiMenu instance
 * appended after the last separator. Setting ReadOnly disables a fixed subset of items and passes
 * the same flag down to that submenu. Every item, its text and its click handler are wired once,
 * in the constructor.
 */
using System;
using System.Windows.Forms;

namespace Altetro
{
	public class OstaloMenu : ToolStripMenuItem
	{
		/// <summary>
		/// Created by the field initializer, so it already exists when the constructor assigns it
		/// to diItem.
		/// </summary>
		private DiMenu diMenu = new DiMenu();
		public OstaloMenu()
		{
			prijavnimi = new ToolStripMenuItem();
			periodnimi = new ToolStripMenuItem();
			kalmi = new ToolStripMenuItem();
			razmi = new ToolStripMenuItem();
			topm = new ToolStripSeparator();
			primkalmi = new ToolStripMenuItem();
			excdmi = new ToolStripMenuItem();
			natjpromi = new ToolStripMenuItem();
			ptmi = new ToolStripMenuItem();
			natjppdfmi = new ToolStripMenuItem();
			spSep = new ToolStripSeparator();
			spm = new ToolStripMenuItem();
			diSep = new ToolStripSeparator();
			// diItem is the same instance as diMenu, so ReadOnly reaches the submenu
			// shown in the drop-down.
			diItem = diMenu;
			// The array order is the on-screen order, and the separators split the list into
			// groups.
			DropDownItems.AddRange(new ToolStripItem[] { prijavnimi, periodnimi, kalmi, razmi, topm, primkalmi, excdmi, natjpromi, ptmi, natjppdfmi, spSep, spm, diSep, diItem });
			Text = Cmn.Ostalo;

			prijavnimi.Text = Cmn.Prijavni;
			prijavnimi.Click += new EventHandler(prijavnimi_Click);
			periodnimi.Text = Cmn.Periodni;
			periodnimi.Click += new EventHandler(periodnimi_Click);
			kalmi.Text = Cmn.JednostavnaKamata;
			kalmi.Click += new EventHandler(kalmi_Click);
			razmi.Text = Cmn.ObracunRazlike;
			razmi.Click += new EventHandler(razmi_Click);
			topm.Text = ".";
			primkalmi.Text = Cmn.PrimjerKalendar;
			primkalmi.Click += new EventHandler(primkalmi_Click);
			excdmi.Text = Cmn.ExcelData;
			excdmi.Click += new EventHandler(excdmi_Click);
			natjpromi.Text = Cmn.Natjecaji;
			natjpromi.Click += new EventHandler(natjpromi_Click);
			ptmi.Text = Cmn.PrintTest;
			ptmi.Click += new EventHandler(ptmi_Click);
			natjppdfmi.Text = Cmn.NatjecajiIzvori;
			natjppdfmi.Click += new EventHandler(natjppdfmi_Click);
			spm.Text = Cmn.SplitDb;
			spm.Click += new EventHandler(spm_Click);
		}

		/// <summary>
		/// Defaults to false, so every item stays enabled until the setter is first called.
		/// </summary>
		private bool _readOnly;
		public bool ReadOnly
		{
			// Only four of the items here are disabled. The others stay clickable even in
			// read-only mode.
			set
			{
				_readOnly = value;

				prijavnimi.Enabled = !_readOnly;
				periodnimi.Enabled = !_readOnly;
				spm.Enabled = !_readOnly;
				kalmi.Enabled = !_readOnly;
				// The fixed-assets submenu receives the flag itself and manages its own items.
				diMenu.ReadOnly = _readOnly;
			}
			get { return _readOnly; }
		}

		#region MenusClick
		private void prijavnimi_Click(object sender, EventArgs e)
		{
			HubVir.Run();
		}

		private void periodnimi_Click(object sender, EventArgs e)
		{
			HubPeriodic.Run();
		}
		private void kalmi_Click(object sender, EventArgs e)
		{
			Kamata.Run();
		}
		private void razmi_Click(object sender, EventArgs e)
		{
			AlarmEdit.Run();
		}
		private void primkalmi_Click(object sender, EventArgs e)
		{
			// For any other level the click does nothing and shows no message.
			if (User.Nivo == 0)
				DataBws.Run();
		}
		private void excdmi_Click(object sender, EventArgs e)
		{
			// Uses the same level check as the calendar example item.
			if (User.Nivo == 0)
				ExDataBws.Run();
		}
		private void natjpromi_Click(object sender, EventArgs e)
		{
			Naslov.Run();
		}
		private void ptmi_Click(object sender, EventArgs e)
		{
			CroKalendar.Run();
		}
		private void natjppdfmi_Click(object sender, EventArgs e)
		{
			PdfDocs.Run();
		}
		private void spm_Click(object sender, EventArgs e)
		{
			FdbArhRestore.Run();
		}
		#endregion MenusClick

		/// <summary>
		/// These fields are assigned only in the constructor and are then referenced by the
		/// ReadOnly setter.
		/// </summary>
		private ToolStripMenuItem prijavnimi;
		private ToolStripMenuItem periodnimi;
		private ToolStripMenuItem kalmi;
		private ToolStripMenuItem razmi;
		private ToolStripSeparator topm;
		private ToolStripMenuItem primkalmi;
		private ToolStripMenuItem natjpromi;
		private ToolStripMenuItem natjppdfmi;
		private ToolStripMenuItem ptmi;
		private ToolStripMenuItem excdmi;
		private ToolStripSeparator spSep;
		private ToolStripMenuItem spm;
		private ToolStripSeparator diSep;
		private ToolStripMenuItem diItem;
	}
}
