using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Enters a supplier into the supplier table or edits one, identified by its code (the
	/// sibling of Kupac).
	/// </summary>
	public class Dobavljac : Form
	{
		private IContainer components = null;
		private Label LabSifra;
		private Label LabNaziv;
		private Label LabPartner;
		private Label LabIban;
		private Label LabPnb;
		private Label LabVrsta;
		protected TextBox tbxSifra;
		protected TextBox tbxNaziv;
		protected TextBox tbxPartner;
		protected TextBox tbxIban;
		protected TextBox tbxPnb;
		protected ComboBox cbxVrsta;
		protected SaveBtn CmdOk;
		protected ExitBtn CmdExit;
		private HelpProvider HelpProvider1;
		private TDobav tDobav;
		private DataView Dobav;
		private DataRowView Row;

		public Dobavljac()
		{
			tDobav = new TDobav();
			Dobav = new DataView(tDobav.Table);
			InitializeComponent();
			this.Text = Ime.Firma + User.Naziv + " -- Dobavljač";
			HelpProvider1.HelpNamespace = User.WebHelp + "dobavljaci.html";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.LabSifra = new Label();
			this.LabNaziv = new Label();
			this.LabPartner = new Label();
			this.LabIban = new Label();
			this.LabPnb = new Label();
			this.LabVrsta = new Label();
			this.tbxSifra = new TextBox();
			this.tbxNaziv = new TextBox();
			this.tbxPartner = new TextBox();
			this.tbxIban = new TextBox();
			this.tbxPnb = new TextBox();
			this.cbxVrsta = new ComboBox();
			this.CmdOk = new SaveBtn();
			this.CmdExit = new ExitBtn();
			this.HelpProvider1 = new HelpProvider();
			this.SuspendLayout();
			//
			// labels
			//
			this.LabSifra.Location = new Point(20, 20);
			this.LabSifra.Size = new Size(150, 24);
			this.LabSifra.Text = "Šifra dobavljača";
			this.LabNaziv.Location = new Point(20, 55);
			this.LabNaziv.Size = new Size(150, 24);
			this.LabNaziv.Text = "Naziv";
			this.LabPartner.Location = new Point(20, 90);
			this.LabPartner.Size = new Size(150, 24);
			this.LabPartner.Text = "Partner (OIB)";
			this.LabIban.Location = new Point(20, 125);
			this.LabIban.Size = new Size(150, 24);
			this.LabIban.Text = "IBAN";
			this.LabPnb.Location = new Point(20, 160);
			this.LabPnb.Size = new Size(150, 24);
			this.LabPnb.Text = "Poziv na broj";
			this.LabVrsta.Location = new Point(20, 195);
			this.LabVrsta.Size = new Size(150, 24);
			this.LabVrsta.Text = "Vrsta";
			//
			// tbxSifra
			//
			this.tbxSifra.Location = new Point(180, 18);
			this.tbxSifra.MaxLength = 10;
			this.tbxSifra.Name = "tbxSifra";
			this.tbxSifra.Size = new Size(92, 26);
			this.tbxSifra.TabIndex = 0;
			this.tbxSifra.Leave += new EventHandler(this.FormLeave);
			//
			// tbxNaziv
			//
			this.tbxNaziv.Location = new Point(180, 53);
			this.tbxNaziv.MaxLength = 60;
			this.tbxNaziv.Name = "tbxNaziv";
			this.tbxNaziv.Size = new Size(400, 26);
			this.tbxNaziv.TabIndex = 1;
			//
			// tbxPartner
			//
			this.tbxPartner.Location = new Point(180, 88);
			this.tbxPartner.MaxLength = 11;
			this.tbxPartner.Name = "tbxPartner";
			this.tbxPartner.Size = new Size(130, 26);
			this.tbxPartner.TabIndex = 2;
			//
			// tbxIban
			//
			this.tbxIban.Location = new Point(180, 123);
			this.tbxIban.MaxLength = 22;
			this.tbxIban.Name = "tbxIban";
			this.tbxIban.Size = new Size(260, 26);
			this.tbxIban.TabIndex = 3;
			//
			// tbxPnb
			//
			this.tbxPnb.Location = new Point(180, 158);
			this.tbxPnb.MaxLength = 22;
			this.tbxPnb.Name = "tbxPnb";
			this.tbxPnb.Size = new Size(260, 26);
			this.tbxPnb.TabIndex = 4;
			//
			// cbxVrsta
			//
			this.cbxVrsta.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxVrsta.Items.AddRange(new object[] { "1 - ostali", "2 - dobavljač" });
			this.cbxVrsta.Location = new Point(180, 193);
			this.cbxVrsta.Name = "cbxVrsta";
			this.cbxVrsta.Size = new Size(260, 26);
			this.cbxVrsta.TabIndex = 5;
			//
			// CmdOk
			//
			this.CmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.CmdOk.Location = new Point(92, 240);
			this.CmdOk.Name = "CmdOk";
			this.CmdOk.Size = new Size(120, 30);
			this.CmdOk.TabIndex = 6;
			this.CmdOk.Text = "Unos";
			this.CmdOk.Click += new EventHandler(this.CmdOkClick);
			//
			// CmdExit
			//
			this.CmdExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.CmdExit.DialogResult = DialogResult.Cancel;
			this.CmdExit.Location = new Point(400, 240);
			this.CmdExit.Name = "CmdExit";
			this.CmdExit.Size = new Size(120, 30);
			this.CmdExit.TabIndex = 7;
			this.CmdExit.Text = "Izlaz";
			//
			// Dobavljac
			//
			this.AutoScaleBaseSize = new Size(7, 19);
			this.ClientSize = new Size(600, 285);
			this.Controls.AddRange(new Control[] { this.LabSifra, this.LabNaziv, this.LabPartner, this.LabIban,
				this.LabPnb, this.LabVrsta, this.tbxSifra, this.tbxNaziv, this.tbxPartner, this.tbxIban,
				this.tbxPnb, this.cbxVrsta, this.CmdOk, this.CmdExit });
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.HelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
			this.HelpProvider1.SetShowHelp(this, true);
			this.Name = "Dobavljac";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormClosed += new FormClosedEventHandler(this.Dobavljac_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void Dobavljac_FormClosed(object sender, FormClosedEventArgs e)
		{
			// On any close without a save, the pending row is dropped, whether it is new or was
			// found.
			if (DialogResult != DialogResult.OK && Row != null) Row.CancelEdit();
		}

		[STAThread]
		public static DialogResult Run()
		{
			Dobavljac f = new Dobavljac();
			// Only Run loads the table. AddNew uses the caller's table as the caller left it.
			f.tDobav.Da.Fill(f.tDobav.Table);
			return f.ShowDialog();
		}

		/// <summary>
		/// Works on the caller's table; returns the saved code, or Ime.Blank when the form is
		/// left without saving.
		/// </summary>
		public static string AddNew(TDobav refTDobav, string mDob)
		{
			string s = Ime.Blank;
			Dobavljac f = new Dobavljac();
			// Replaces the table made in the constructor, so Dobav has to be rebuilt on it.
			f.tDobav = refTDobav;
			f.Dobav = new DataView(f.tDobav.Table);
			f.tbxSifra.Text = mDob;
			// Returns the code as saved, already trimmed in FormLeave.
			if (f.ShowDialog() == DialogResult.OK) s = f.tbxSifra.Text;
			return s;
		}

		/// <summary>
		/// Finds the supplier by code: an existing one fills the fields, a new code gets a
		/// pending row that Unos ends.
		/// </summary>
		private void FormLeave(object sender, EventArgs e)
		{
			// Leaving toward Izlaz skips the check, so the form can close with no code.
			if (CmdExit.Focused) return;
			tbxSifra.Text = tbxSifra.Text.Trim();
			if (tbxSifra.Text == Ime.Blank)
			{
				Javi.Poruka("Šifra ne smije biti prazna !");
				tbxSifra.Focus();
				return;
			}
			// Drops the previous lookup's pending row, so at most one new row is ever pending.
			if (Row != null) Row.CancelEdit();
			// Quotes are doubled so the code stays one literal: O'B becomes 'O''B'. The filter
			// stays on after the lookup.
			Dobav.RowFilter = "DOBID='" + tbxSifra.Text.Replace("'", "''") + "'";
			if (Dobav.Count == 0)
			{
				Row = Dobav.AddNew();
				Row["DOBID"] = tbxSifra.Text;
			}
			else Row = Dobav[0];
			tbxNaziv.Text = Row["NAZPARTNERA"].ToString().Trim();
			tbxPartner.Text = Row["PARTNER"].ToString().Trim();
			tbxIban.Text = Row["IZESD"].ToString().Trim();
			tbxPnb.Text = Row["PBODANA"].ToString().Trim();
			// Any TKOEVI other than "2", empty included, shows "1 - ostali".
			cbxVrsta.SelectedIndex = Row["TKOEVI"].ToString() == "2" ? 1 : 0;
		}

		private void CmdOkClick(object sender, EventArgs e)
		{
			// A save with no lookup done runs the lookup first, and a refused code stops here.
			if (Row == null) FormLeave(sender, e);
			if (Row == null) return;
			Row.BeginEdit();
			Row["NAZPARTNERA"] = tbxNaziv.Text;
			Row["PARTNER"] = tbxPartner.Text;
			Row["IZESD"] = tbxIban.Text;
			Row["PBODANA"] = tbxPnb.Text;
			// With nothing selected (-1) the row gets "1".
			Row["TKOEVI"] = cbxVrsta.SelectedIndex == 1 ? "2" : "1";
			Row.EndEdit();
			tDobav.Da.Update(tDobav.Table);
			DialogResult = DialogResult.OK;
		}
	}
}
