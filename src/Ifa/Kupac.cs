using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Enters a customer into the customer table or edits one, identified by its code (the
	/// counterpart of KontoId).
	/// </summary>
	public class Kupac : Form
	{
		private IContainer components = null;
		private Label LabSifra;
		private Label LabNaziv;
		private Label LabUlica;
		private Label LabPosta;
		private Label LabOib;
		private Label LabDostava;
		private Label LabAdresa;
		private Label LabGrace;
		protected TextBox tbxSifra;
		protected TextBox tbxNaziv;
		protected TextBox tbxUlica;
		protected TextBox tbxPosta;
		protected TextBox tbxGrad;
		protected TextBox tbxOib;
		protected ComboBox cbxDostava;
		protected TextBox tbxAdresa;
		protected IntEdit Grace;
		protected SaveBtn CmdOk;
		protected ExitBtn CmdExit;
		private HelpProvider HelpProvider1;
		private TKupci tKupci;
		private DataView Kupci;
		private DataRowView Row;

		public Kupac()
		{
			tKupci = new TKupci();
			Kupci = new DataView(tKupci.Table);
			InitializeComponent();
			this.Text = Ime.Firma + User.Naziv + " -- Kupac";
			HelpProvider1.HelpNamespace = User.WebHelp + m.Kupci2;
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
			this.LabUlica = new Label();
			this.LabPosta = new Label();
			this.LabOib = new Label();
			this.LabDostava = new Label();
			this.LabAdresa = new Label();
			this.LabGrace = new Label();
			this.tbxSifra = new TextBox();
			this.tbxNaziv = new TextBox();
			this.tbxUlica = new TextBox();
			this.tbxPosta = new TextBox();
			this.tbxGrad = new TextBox();
			this.tbxOib = new TextBox();
			this.cbxDostava = new ComboBox();
			this.tbxAdresa = new TextBox();
			this.Grace = new IntEdit();
			this.CmdOk = new SaveBtn();
			this.CmdExit = new ExitBtn();
			this.HelpProvider1 = new HelpProvider();
			this.SuspendLayout();
			//
			// labels
			//
			this.LabSifra.Location = new Point(20, 20);
			this.LabSifra.Size = new Size(150, 24);
			this.LabSifra.Text = "Šifra kupca";
			this.LabNaziv.Location = new Point(20, 55);
			this.LabNaziv.Size = new Size(150, 24);
			this.LabNaziv.Text = "Naziv";
			this.LabUlica.Location = new Point(20, 90);
			this.LabUlica.Size = new Size(150, 24);
			this.LabUlica.Text = "Ulica";
			this.LabPosta.Location = new Point(20, 125);
			this.LabPosta.Size = new Size(150, 24);
			this.LabPosta.Text = "Pošta i mjesto";
			this.LabOib.Location = new Point(20, 160);
			this.LabOib.Size = new Size(150, 24);
			this.LabOib.Text = "OIB";
			this.LabDostava.Location = new Point(20, 195);
			this.LabDostava.Size = new Size(150, 24);
			this.LabDostava.Text = "Dostava računa";
			this.LabAdresa.Location = new Point(20, 230);
			this.LabAdresa.Size = new Size(150, 24);
			this.LabAdresa.Text = "E-mail dostave";
			this.LabGrace.Location = new Point(20, 265);
			this.LabGrace.Size = new Size(150, 24);
			this.LabGrace.Text = "Rok plaćanja";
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
			// tbxUlica
			//
			this.tbxUlica.Location = new Point(180, 88);
			this.tbxUlica.MaxLength = 60;
			this.tbxUlica.Name = "tbxUlica";
			this.tbxUlica.Size = new Size(400, 26);
			this.tbxUlica.TabIndex = 2;
			//
			// tbxPosta
			//
			this.tbxPosta.Location = new Point(180, 123);
			this.tbxPosta.MaxLength = 10;
			this.tbxPosta.Name = "tbxPosta";
			this.tbxPosta.Size = new Size(70, 26);
			this.tbxPosta.TabIndex = 3;
			//
			// tbxGrad
			//
			this.tbxGrad.Location = new Point(260, 123);
			this.tbxGrad.MaxLength = 40;
			this.tbxGrad.Name = "tbxGrad";
			this.tbxGrad.Size = new Size(320, 26);
			this.tbxGrad.TabIndex = 4;
			//
			// tbxOib
			//
			this.tbxOib.Location = new Point(180, 158);
			this.tbxOib.MaxLength = 11;
			this.tbxOib.Name = "tbxOib";
			this.tbxOib.Size = new Size(130, 26);
			this.tbxOib.TabIndex = 5;
			//
			// cbxDostava
			//
			this.cbxDostava.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxDostava.Items.AddRange(new object[] { "0 - ispis", "1 - ispis", "2 - e-mail i jedna kopija", "3 - e-mail i ispis" });
			this.cbxDostava.Location = new Point(180, 193);
			this.cbxDostava.Name = "cbxDostava";
			this.cbxDostava.Size = new Size(260, 26);
			this.cbxDostava.TabIndex = 6;
			//
			// tbxAdresa
			//
			this.tbxAdresa.Location = new Point(180, 228);
			this.tbxAdresa.MaxLength = 100;
			this.tbxAdresa.Name = "tbxAdresa";
			this.tbxAdresa.Size = new Size(400, 26);
			this.tbxAdresa.TabIndex = 7;
			//
			// Grace
			//
			this.Grace.Location = new Point(180, 263);
			this.Grace.Name = "Grace";
			this.Grace.Size = new Size(60, 26);
			this.Grace.TabIndex = 8;
			//
			// CmdOk
			//
			this.CmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.CmdOk.Location = new Point(92, 310);
			this.CmdOk.Name = "CmdOk";
			this.CmdOk.Size = new Size(120, 30);
			this.CmdOk.TabIndex = 9;
			this.CmdOk.Text = "Unos";
			this.CmdOk.Click += new EventHandler(this.CmdOkClick);
			//
			// CmdExit
			//
			this.CmdExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.CmdExit.DialogResult = DialogResult.Cancel;
			this.CmdExit.Location = new Point(400, 310);
			this.CmdExit.Name = "CmdExit";
			this.CmdExit.Size = new Size(120, 30);
			this.CmdExit.TabIndex = 10;
			this.CmdExit.Text = "Izlaz";
			//
			// Kupac
			//
			this.AutoScaleBaseSize = new Size(7, 19);
			this.ClientSize = new Size(600, 355);
			this.Controls.AddRange(new Control[] { this.LabSifra, this.LabNaziv, this.LabUlica, this.LabPosta,
				this.LabOib, this.LabDostava, this.LabAdresa, this.LabGrace, this.tbxSifra, this.tbxNaziv,
				this.tbxUlica, this.tbxPosta, this.tbxGrad, this.tbxOib, this.cbxDostava, this.tbxAdresa,
				this.Grace, this.CmdOk, this.CmdExit });
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.HelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
			this.HelpProvider1.SetShowHelp(this, true);
			this.Name = "Kupac";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormClosed += new FormClosedEventHandler(this.Kupac_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void Kupac_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Unless Unos succeeded, the pending edit is cancelled. A row added for a new code is
			// discarded with it.
			if (DialogResult != DialogResult.OK && Row != null) Row.CancelEdit();
		}

		[STAThread]
		public static DialogResult Run()
		{
			Kupac f = new Kupac();
			// The whole table is loaded so the code filter can find existing customers.
			f.tKupci.Da.Fill(f.tKupci.Table);
			return f.ShowDialog();
		}

		/// <summary>
		/// Works on the caller's table, so the new customer shows in the caller's views; returns
		/// the saved code, or Ime.Blank when the form is left without saving.
		/// </summary>
		public static string AddNew(TKupci refTKupci, string mKupac)
		{
			string sifra = Ime.Blank;
			Kupac f = new Kupac();
			// The table is not filled here. Existing codes are found only among rows the caller
			// already holds.
			f.tKupci = refTKupci;
			f.Kupci = new DataView(f.tKupci.Table);
			f.tbxSifra.Text = mKupac;
			if (f.ShowDialog() == DialogResult.OK) sifra = f.tbxSifra.Text;
			return sifra;
		}

		/// <summary>
		/// Finds the customer by code: an existing one fills the fields, a new code gets a new
		/// row.
		/// </summary>
		private void FormLeave(object sender, EventArgs e)
		{
			// Moving to Izlaz skips the check, so the form can be left with an empty code.
			if (CmdExit.Focused) return;
			tbxSifra.Text = tbxSifra.Text.Trim();
			if (tbxSifra.Text == Ime.Blank)
			{
				Javi.Poruka("Šifra ne smije biti prazna !");
				tbxSifra.Focus();
				return;
			}
			// The pending edit of the previous code is cancelled first, so retyping the code
			// leaves no stray new row.
			if (Row != null) Row.CancelEdit();
			// Quotes are doubled to keep the filter valid, e.g. O'Neil becomes 'O''Neil'.
			Kupci.RowFilter = m.Sifra + "='" + tbxSifra.Text.Replace("'", "''") + "'";
			// A new code gets a pending row that Unos ends and leaving without saving drops.
			if (Kupci.Count == 0)
			{
				Row = Kupci.AddNew();
				Row[m.Sifra] = tbxSifra.Text;
			}
			else Row = Kupci[0];
			tbxNaziv.Text = Row[m.Naziv].ToString().Trim();
			tbxUlica.Text = Row[m.Adresa].ToString().Trim();
			tbxPosta.Text = Row["POSTA"].ToString().Trim();
			tbxGrad.Text = Row[m.Mjesto].ToString().Trim();
			tbxOib.Text = Row[m.KOIB].ToString().Trim();
			// A stored value must be 0 to 3 to match the four list entries. Null shows as 0.
			cbxDostava.SelectedIndex = Row["TIPDOSTAVE"] == DBNull.Value ? 0 : Convert.ToInt32(Row["TIPDOSTAVE"]);
			tbxAdresa.Text = Row["ADRESADOSTAVE"].ToString().Trim();
			Grace.Value = Row["GRACE"] == DBNull.Value ? 0 : Convert.ToInt32(Row["GRACE"]);
		}

		private void CmdOkClick(object sender, EventArgs e)
		{
			// Unos pressed without leaving the code box runs the lookup first. An empty code
			// leaves Row null and nothing is saved.
			if (Row == null) FormLeave(sender, e);
			if (Row == null) return;
			Row.BeginEdit();
			Row[m.Naziv] = tbxNaziv.Text;
			Row[m.Adresa] = tbxUlica.Text;
			Row["POSTA"] = tbxPosta.Text;
			Row[m.Mjesto] = tbxGrad.Text;
			Row[m.KOIB] = tbxOib.Text;
			Row["TIPDOSTAVE"] = cbxDostava.SelectedIndex < 0 ? 0 : cbxDostava.SelectedIndex;
			Row["ADRESADOSTAVE"] = tbxAdresa.Text;
			// Both columns receive the same payment term.
			Row["GRACE"] = Row["ROKPLA"] = Grace.Value;
			Row.EndEdit();
			tKupci.Da.Update(tKupci.Table);
			DialogResult = DialogResult.OK;
		}
	}
}
