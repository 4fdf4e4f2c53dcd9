using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Base form of the incoming invoice entry (UraUpis): the fields of one invoice, the
	/// supplier (DobId, F2 searches), the VAT rate (cBox) with the base boxes per rate, and the
	/// posting panel PnKonto. Upis calls the virtual Upisat_Click, which the subclass fills.
	/// </summary>
	public class UraBase : Form
	{
		/// <summary>
		/// A piece of the window title.
		/// </summary>
		protected class Natpis
		{
			string tekst;
			public Natpis(string s) { tekst = s; }
			public string Tisk() { return tekst; }
		}

		protected Natpis Naz = new Natpis("Ulazni računi - ");
		protected Natpis Sif = new Natpis(" - upis");

		protected bool Uvod = false;
		protected int stopaPdv;
		protected double Porez;
		protected DataRowView row;
		protected TUra tUra;
		protected DataView Ura;
		protected TDobav tDobav;
		protected DataView Dobav;
		protected TKonto tKonto;
		protected DataView Konto;
		protected string mDok = "URA";
		protected string mDob = "";

		protected HelpProvider helpProvider;
		protected Panel PnKonto;
		protected CheckBox Ppo;
		protected CheckBox Zatvorit;
		protected ComboBox cBox;
		protected ComboBox VrstaEU;
		protected ComboBox Vrsta;
		protected NumEdit PdPorez;
		protected NumEdit BezOdbit;
		protected NumEdit Iznos;
		protected NumEdit Postotak;
		protected NumEdit OSNOVA;
		protected NumEdit OSNOVA13;
		protected NumEdit OSNOVA5;
		protected BrojEdit Broj;
		protected DateEdit Datum;
		protected DateEdit DatPla;
		protected TextBox DobId;
		protected TextBox ExBroj;
		protected TextBox Valuta;
		protected TextBox Opis;
		protected TextBox Konto1;
		protected TextBox Konto2;
		protected Label DobNaziv;
		protected SaveBtn Upisat;
		protected ExitBtn Izlaz;

		public UraBase()
		{
			tUra = new TUra();
			// Valuta is written as its text dd.MM.yyyy, which the table reads in this culture.
			tUra.Table.Locale = new CultureInfo("hr-HR");
			Ura = new DataView(tUra.Table);
			tDobav = new TDobav();
			tDobav.Da.Fill(tDobav.Table);
			Dobav = new DataView(tDobav.Table);
			tKonto = new TKonto();
			tKonto.Da.Fill(tKonto.Table);
			Konto = new DataView(tKonto.Table);
			InitializeComponent();
			Datum.Value = DateTime.Today;
			DatPla.Value = DateTime.Today;
			// Broj, Datum and DatPla exist only after InitializeComponent, so these lines must
			// follow it.
			Broj.Value = SljedeciBroj();
			// UraInit copies Datum.Text into Valuta, so Datum has to be set first.
			UraInit();
		}

		/// <summary>
		/// Next number of an incoming invoice in the year User.Godina.
		/// </summary>
		public static int SljedeciBroj()
		{
			// BROJ is cast to a number, so the highest value counts, not the last in text order:
			// with 9 and 41 stored the next is 42. A year with no invoices gives NULL, so
			// numbering starts at 1.
			FbCommand cmd = new FbCommand("SELECT MAX(CAST(BROJ AS INTEGER)) FROM URA WHERE EXTRACT(YEAR FROM DATUM) = @Godina", Data.Connection);
			cmd.Parameters.AddWithValue("@Godina", User.Godina);
			object o = cmd.ExecuteScalar();
			return (o == DBNull.Value ? 0 : Convert.ToInt32(o)) + 1;
		}

		private Label NoviNatpis(string tekst, int x, int y, int w)
		{
			Label l = new Label();
			l.Location = new Point(x, y);
			l.Size = new Size(w, 24);
			l.Text = tekst;
			return l;
		}

		private void InitializeComponent()
		{
			this.helpProvider = new HelpProvider();
			this.PnKonto = new Panel();
			this.Ppo = new CheckBox();
			this.Zatvorit = new CheckBox();
			this.cBox = new ComboBox();
			this.VrstaEU = new ComboBox();
			this.Vrsta = new ComboBox();
			this.PdPorez = new NumEdit();
			this.BezOdbit = new NumEdit();
			this.Iznos = new NumEdit();
			this.Postotak = new NumEdit();
			this.OSNOVA = new NumEdit();
			this.OSNOVA13 = new NumEdit();
			this.OSNOVA5 = new NumEdit();
			this.Broj = new BrojEdit();
			this.Datum = new DateEdit();
			this.DatPla = new DateEdit();
			this.DobId = new TextBox();
			this.ExBroj = new TextBox();
			this.Valuta = new TextBox();
			this.Opis = new TextBox();
			this.Konto1 = new TextBox();
			this.Konto2 = new TextBox();
			this.DobNaziv = new Label();
			this.Upisat = new SaveBtn();
			this.Izlaz = new ExitBtn();
			this.PnKonto.SuspendLayout();
			this.SuspendLayout();
			//
			// Broj
			//
			this.Broj.Location = new Point(200, 15);
			this.Broj.Name = "Broj";
			this.Broj.ReadOnly = true;
			this.Broj.Size = new Size(100, 26);
			this.Broj.TabStop = false;
			//
			// Datum
			//
			this.Datum.Location = new Point(500, 15);
			this.Datum.Name = "Datum";
			this.Datum.Size = new Size(120, 26);
			this.Datum.TabIndex = 0;
			this.Datum.Leave += new EventHandler(this.Datum_Leave);
			//
			// DobId
			//
			this.DobId.Location = new Point(200, 50);
			this.DobId.MaxLength = 10;
			this.DobId.Name = "DobId";
			this.DobId.Size = new Size(100, 26);
			this.DobId.TabIndex = 1;
			this.DobId.KeyDown += new KeyEventHandler(this.DobId_KeyDown);
			this.DobId.Leave += new EventHandler(this.DobId_Leave);
			//
			// DobNaziv
			//
			this.DobNaziv.Location = new Point(310, 52);
			this.DobNaziv.Name = "DobNaziv";
			this.DobNaziv.Size = new Size(460, 24);
			//
			// ExBroj
			//
			this.ExBroj.Location = new Point(200, 85);
			this.ExBroj.MaxLength = 30;
			this.ExBroj.Name = "ExBroj";
			this.ExBroj.Size = new Size(200, 26);
			this.ExBroj.TabIndex = 2;
			//
			// Valuta
			//
			this.Valuta.Location = new Point(500, 85);
			this.Valuta.MaxLength = 10;
			this.Valuta.Name = "Valuta";
			this.Valuta.Size = new Size(120, 26);
			this.Valuta.TabIndex = 3;
			//
			// Opis
			//
			this.Opis.Location = new Point(200, 120);
			this.Opis.MaxLength = 100;
			this.Opis.Name = "Opis";
			this.Opis.Size = new Size(570, 26);
			this.Opis.TabIndex = 4;
			//
			// cBox
			//
			this.cBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBox.Items.AddRange(new object[] { "0 %", "5 %", "13 %", "25 %" });
			this.cBox.Location = new Point(200, 160);
			this.cBox.Name = "cBox";
			this.cBox.Size = new Size(100, 26);
			this.cBox.TabIndex = 5;
			this.cBox.SelectedIndex = 3;
			this.cBox.SelectedIndexChanged += new EventHandler(this.cBox_SelectedIndexChanged);
			//
			// VrstaEU
			//
			this.VrstaEU.DropDownStyle = ComboBoxStyle.DropDownList;
			this.VrstaEU.Items.AddRange(new object[] { "0 - tuzemni", "1 - EU", "2 - inozemni" });
			this.VrstaEU.Location = new Point(500, 160);
			this.VrstaEU.Name = "VrstaEU";
			this.VrstaEU.Size = new Size(160, 26);
			this.VrstaEU.TabIndex = 6;
			this.VrstaEU.SelectedIndex = 0;
			//
			// OSNOVA5, OSNOVA13, OSNOVA
			//
			this.OSNOVA5.Location = new Point(200, 200);
			this.OSNOVA5.Name = "OSNOVA5";
			this.OSNOVA5.Size = new Size(130, 26);
			this.OSNOVA5.TabIndex = 7;
			this.OSNOVA5.Validated += new EventHandler(this.Osnova_Validated);
			this.OSNOVA13.Location = new Point(400, 200);
			this.OSNOVA13.Name = "OSNOVA13";
			this.OSNOVA13.Size = new Size(130, 26);
			this.OSNOVA13.TabIndex = 8;
			this.OSNOVA13.Validated += new EventHandler(this.Osnova_Validated);
			this.OSNOVA.Location = new Point(620, 200);
			this.OSNOVA.Name = "OSNOVA";
			this.OSNOVA.Size = new Size(130, 26);
			this.OSNOVA.TabIndex = 9;
			this.OSNOVA.Validated += new EventHandler(this.Osnova_Validated);
			//
			// BezOdbit
			//
			this.BezOdbit.Location = new Point(200, 240);
			this.BezOdbit.Name = "BezOdbit";
			this.BezOdbit.Size = new Size(130, 26);
			this.BezOdbit.TabIndex = 10;
			this.BezOdbit.Validated += new EventHandler(this.Osnova_Validated);
			//
			// PdPorez
			//
			this.PdPorez.Location = new Point(400, 240);
			this.PdPorez.Name = "PdPorez";
			this.PdPorez.Size = new Size(130, 26);
			this.PdPorez.TabIndex = 11;
			//
			// Iznos
			//
			this.Iznos.Location = new Point(620, 240);
			this.Iznos.Name = "Iznos";
			this.Iznos.Size = new Size(130, 26);
			this.Iznos.TabIndex = 12;
			//
			// Ppo
			//
			this.Ppo.Location = new Point(200, 280);
			this.Ppo.Name = "Ppo";
			this.Ppo.Size = new Size(250, 26);
			this.Ppo.TabIndex = 13;
			this.Ppo.Text = "Prijenos porezne obveze";
			this.Ppo.Visible = false;
			//
			// Zatvorit
			//
			this.Zatvorit.Location = new Point(200, 315);
			this.Zatvorit.Name = "Zatvorit";
			this.Zatvorit.Size = new Size(250, 26);
			this.Zatvorit.TabIndex = 14;
			this.Zatvorit.Text = "Plaćeno, datum plaćanja";
			//
			// DatPla
			//
			this.DatPla.Location = new Point(500, 315);
			this.DatPla.Name = "DatPla";
			this.DatPla.Size = new Size(120, 26);
			this.DatPla.TabIndex = 15;
			//
			// PnKonto
			//
			this.PnKonto.BorderStyle = BorderStyle.Fixed3D;
			this.PnKonto.Location = new Point(10, 360);
			this.PnKonto.Name = "PnKonto";
			this.PnKonto.Size = new Size(770, 160);
			this.PnKonto.TabIndex = 16;
			this.Vrsta.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Vrsta.Items.AddRange(new object[] { "0 - trošak", "1 - plaćeno", "2 - raspodjela", "3 - plaćeno i raspodjela", "4 - porez bez odbitka" });
			this.Vrsta.Location = new Point(190, 10);
			this.Vrsta.Name = "Vrsta";
			this.Vrsta.Size = new Size(260, 26);
			this.Vrsta.TabIndex = 0;
			this.Vrsta.SelectedIndex = 0;
			this.Konto1.Location = new Point(190, 50);
			this.Konto1.MaxLength = 10;
			this.Konto1.Name = "Konto1";
			this.Konto1.Size = new Size(120, 26);
			this.Konto1.TabIndex = 1;
			this.Konto1.KeyDown += new KeyEventHandler(this.Konto_KeyDown);
			this.Konto2.Location = new Point(190, 90);
			this.Konto2.MaxLength = 10;
			this.Konto2.Name = "Konto2";
			this.Konto2.Size = new Size(120, 26);
			this.Konto2.TabIndex = 2;
			this.Konto2.KeyDown += new KeyEventHandler(this.Konto_KeyDown);
			this.Postotak.Location = new Point(500, 90);
			this.Postotak.Name = "Postotak";
			this.Postotak.Size = new Size(80, 26);
			this.Postotak.TabIndex = 3;
			this.PnKonto.Controls.AddRange(new Control[] { NoviNatpis("Knjiženje", 10, 12, 170), this.Vrsta,
				NoviNatpis("Konto troška", 10, 52, 170), this.Konto1,
				NoviNatpis("Konto raspodjele", 10, 92, 170), this.Konto2,
				NoviNatpis("Postotak", 400, 92, 90), this.Postotak });
			//
			// Upisat
			//
			this.Upisat.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.Upisat.Location = new Point(100, 570);
			this.Upisat.Name = "Upisat";
			this.Upisat.Size = new Size(120, 30);
			this.Upisat.TabIndex = 17;
			this.Upisat.Text = "Upis";
			this.Upisat.Click += new EventHandler(this.Upis_Click);
			//
			// Izlaz
			//
			this.Izlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Izlaz.DialogResult = DialogResult.Cancel;
			this.Izlaz.Location = new Point(570, 570);
			this.Izlaz.Name = "Izlaz";
			this.Izlaz.Size = new Size(120, 30);
			this.Izlaz.TabIndex = 18;
			this.Izlaz.Text = "Izlaz";
			//
			// UraBase
			//
			this.Controls.AddRange(new Control[] { NoviNatpis("Broj", 10, 17, 180), this.Broj,
				NoviNatpis("Datum", 400, 17, 90), this.Datum,
				NoviNatpis("Dobavljač (F2)", 10, 52, 180), this.DobId, this.DobNaziv,
				NoviNatpis("Broj računa dobavljača", 10, 87, 180), this.ExBroj,
				NoviNatpis("Valuta", 400, 87, 90), this.Valuta,
				NoviNatpis("Opis", 10, 122, 180), this.Opis,
				NoviNatpis("Stopa PDV", 10, 162, 180), this.cBox,
				NoviNatpis("Vrsta", 400, 162, 90), this.VrstaEU,
				NoviNatpis("Osnovica 5/13/25 %", 10, 202, 180), this.OSNOVA5, this.OSNOVA13, this.OSNOVA,
				NoviNatpis("PDV bez odbitka", 10, 242, 180), this.BezOdbit,
				NoviNatpis("PDV", 340, 242, 55), this.PdPorez,
				NoviNatpis("Iznos", 540, 242, 75), this.Iznos,
				this.Ppo, this.Zatvorit, this.DatPla, this.PnKonto, this.Upisat, this.Izlaz });
			this.Name = "UraBase";
			this.PnKonto.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Starts a new invoice: a new row in Ura and empty amount fields. The supplier just
		/// used (mDob) stays in DobId.
		/// </summary>
		protected void UraInit()
		{
			row = Ura.AddNew();
			// mDob lets consecutive invoices of one supplier skip retyping the code.
			DobId.Text = mDob;
			ExBroj.Text = "";
			Opis.Text = "";
			Valuta.Text = Datum.Text;
			PdPorez.Value = 0;
			BezOdbit.Value = 0;
			Iznos.Value = 0;
			Zatvorit.Checked = false;
		}

		/// <summary>
		/// Sets the rate (stopaPdv 0..3 and Porez in percent) and opens only the base box of
		/// that rate.
		/// </summary>
		protected void cBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			stopaPdv = cBox.SelectedIndex;
			// Indexed by the cBox position, so this array must keep the order of the cBox items.
			// Rates 0 % and 25 % share the OSNOVA box.
			double[] stope = { 0, 5, 13, 25 };
			Porez = stope[stopaPdv];
			OSNOVA5.Enabled = stopaPdv == 1;
			OSNOVA13.Enabled = stopaPdv == 2;
			OSNOVA.Enabled = stopaPdv == 0 || stopaPdv == 3;
			Racunaj();
		}

		/// <summary>
		/// Tax = base * rate, the part without deduction taken out of PdPorez; Iznos = base +
		/// tax. For 1000.00 at 25 % this gives 250.00 and 1250.00.
		/// </summary>
		protected void Racunaj()
		{
			double osnova = OSNOVA.Value;
			if (stopaPdv == 1) osnova = OSNOVA5.Value;
			if (stopaPdv == 2) osnova = OSNOVA13.Value;
			// The tax is rounded to cents before anything uses it. At 13 % on 1000.00 with
			// BezOdbit 30.00, PdPorez is 100.00 and Iznos is 1130.00, because Iznos keeps the full
			// tax.
			double pdv = Math.Round(osnova * Porez / 100, 2);
			PdPorez.Value = pdv - BezOdbit.Value;
			Iznos.Value = osnova + pdv;
		}

		private void Osnova_Validated(object sender, EventArgs e)
		{
			Racunaj();
		}

		private void Datum_Leave(object sender, EventArgs e)
		{
			// A due date the user has already typed is kept.
			if (Valuta.Text.Trim() == "") Valuta.Text = Datum.Text;
		}

		private void DobId_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2) DobId.Text = DobTrazi.Run(tDobav);
		}

		/// <summary>
		/// Narrows Dobav to the typed supplier, so Dobav[0] is that supplier; an unknown code
		/// may be entered as a new supplier.
		/// </summary>
		private void DobId_Leave(object sender, EventArgs e)
		{
			// Leaving for Izlaz skips the lookup and the new-supplier prompt, so the form can
			// close without them.
			if (Izlaz.Focused) return;
			DobId.Text = DobId.Text.Trim();
			// Quotes are doubled because the code sits inside a filter literal.
			Dobav.RowFilter = "DOBID='" + DobId.Text.Replace("'", "''") + "'";
			if (Dobav.Count == 0 && DobId.Text != "")
			{
				if (Javi.Poruka(3, "Dobavljač " + DobId.Text + " ne postoji.\r\n Unijeti novog ?") == DialogResult.Yes)
					Dobavljac.AddNew(tDobav, DobId.Text);
			}
			// Count is read again, so the name shows only if a matching row exists after the
			// prompt.
			if (Dobav.Count > 0) DobNaziv.Text = Dobav[0]["NAZPARTNERA"].ToString();
			else DobNaziv.Text = "";
		}

		private void Konto_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2) ((TextBox)sender).Text = KontoTrazi.Run(tKonto);
		}

		private void Upis_Click(object sender, EventArgs e)
		{
			// This relies on the filter set in DobId_Leave for the current DobId text.
			if (Dobav.Count == 0 || DobId.Text == "")
			{
				Javi.Poruka("Dobavljač nije unesen !");
				DobId.Focus();
				return;
			}
			Upisat_Click(sender, e);
		}

		protected virtual void Upisat_Click(object sender, EventArgs e)
		{
		}
	}
}
