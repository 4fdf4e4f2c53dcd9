using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace Altetro
{
	/// <summary>
	/// Shows the incoming invoices (the sibling of IfaEkran): the list on top, the invoice of
	/// the current row below it, read-only. Original opens the archived PDF of the invoice.
	/// </summary>
	public class UraEkran : Form
	{
		protected myGridView Grid;
		protected Panel PnRacun;
		protected TextBox BROJ;
		protected TextBox DOBID;
		protected TextBox EXBROJ;
		protected TextBox OPIS;
		protected DateEdit DATUM;
		protected TextBox VALUTA;
		protected NumEdit PDPOREZ;
		protected NumEdit IZNOS;
		protected NumEdit IPLACENO;
		protected ProcesBtn Original;
		protected ExitBtn Odustat;
		protected HelpProvider Help;
		public TUra tUra;
		public DataView Ura;

		public UraEkran()
		{
			tUra = new TUra();
			// COALESCE shows in PDV the first rate column that is not NULL, so PDPOREZ wins when
			// more than one is set. Only the year User.Godina is loaded.
			tUra.Da.SelectCommand.CommandText = "SELECT URA.*, COALESCE(PDPOREZ, PP13, PP5) AS PDV FROM URA WHERE EXTRACT(YEAR FROM DATUM) = @Godina ORDER BY DATUM, ID";
			tUra.Da.SelectCommand.Parameters.AddWithValue("@Godina", User.Godina);
			tUra.Da.Fill(tUra.Table);
			Ura = new DataView(tUra.Table);
			InitializeComponent();
			this.Text = "Ulazni računi " + User.Naziv + " - pregled";
			// Help opens the ura.html topic under User.WebHelp.
			Help.HelpNamespace = User.WebHelp + "ura.html";
			Grid.DataSource = Ura;
			Grid.ColArray = new string[] { "Broj", "DobId", "ExBroj", "Datum", "Opis", "iznos" };
			// Binding needs the controls, so it runs after InitializeComponent and after the grid
			// gets Ura.
			BindData();
		}

		/// <summary>
		/// The fields share the grid's view, so they show the row the grid is on.
		/// </summary>
		protected void BindData()
		{
			BROJ.DataBindings.Add(new Binding("Text", Ura, "Broj"));
			DOBID.DataBindings.Add(new Binding("Text", Ura, "DobId"));
			EXBROJ.DataBindings.Add(new Binding("Text", Ura, "ExBroj"));
			OPIS.DataBindings.Add(new Binding("Text", Ura, "Opis"));
			DATUM.DataBindings.Add(new Binding("Value", Ura, "Datum"));
			// Display only: a NULL Valuta shows empty, a date shows as dd.MM.yyyy, and nothing is
			// written back.
			VALUTA.DataBindings.Add(new Binding("Text", Ura, "Valuta", true, DataSourceUpdateMode.Never, "", "dd.MM.yyyy"));
			PDPOREZ.DataBindings.Add(new Binding("Value", Ura, "PDV"));
			IZNOS.DataBindings.Add(new Binding("Value", Ura, "iznos"));
			IPLACENO.DataBindings.Add(new Binding("Value", Ura, "PLACENO"));
		}

		private Label Natpis(string tekst, int x, int y, int w)
		{
			Label l = new Label();
			l.Location = new Point(x, y);
			l.Size = new Size(w, 24);
			l.Text = tekst;
			return l;
		}

		private TextBox Polje(int x, int y, int w)
		{
			TextBox t = new TextBox();
			t.Location = new Point(x, y);
			t.Size = new Size(w, 26);
			t.ReadOnly = true;
			return t;
		}

		private void InitializeComponent()
		{
			this.Grid = new myGridView();
			this.PnRacun = new Panel();
			this.BROJ = Polje(150, 10, 120);
			this.DOBID = Polje(420, 10, 120);
			this.EXBROJ = Polje(150, 45, 200);
			this.OPIS = Polje(150, 115, 600);
			this.DATUM = new DateEdit();
			this.VALUTA = Polje(600, 80, 120);
			this.PDPOREZ = new NumEdit();
			this.IZNOS = new NumEdit();
			this.IPLACENO = new NumEdit();
			this.Original = new ProcesBtn();
			this.Odustat = new ExitBtn();
			this.Help = new HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.PnRacun.SuspendLayout();
			this.SuspendLayout();
			//
			// Grid
			//
			this.Grid.AdjustWidth = 0;
			this.Grid.AllowUserToAddRows = false;
			this.Grid.BackgroundColor = SystemColors.ControlLight;
			this.Grid.ColArray = null;
			this.Grid.Location = new Point(0, 0);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.Grid.Size = new Size(792, 300);
			this.Grid.TabIndex = 0;
			//
			// fields
			//
			this.DATUM.Location = new Point(150, 80);
			this.DATUM.ReadOnly = true;
			this.DATUM.Size = new Size(120, 26);
			this.PDPOREZ.Location = new Point(150, 150);
			this.PDPOREZ.ReadOnly = true;
			this.PDPOREZ.Size = new Size(130, 26);
			this.IZNOS.Location = new Point(420, 150);
			this.IZNOS.ReadOnly = true;
			this.IZNOS.Size = new Size(130, 26);
			this.IPLACENO.Location = new Point(650, 150);
			this.IPLACENO.ReadOnly = true;
			this.IPLACENO.Size = new Size(120, 26);
			//
			// PnRacun
			//
			this.PnRacun.BorderStyle = BorderStyle.Fixed3D;
			this.PnRacun.Location = new Point(0, 305);
			this.PnRacun.Name = "PnRacun";
			this.PnRacun.Size = new Size(792, 190);
			this.PnRacun.Controls.AddRange(new Control[] {
				Natpis("Broj", 10, 12, 130), this.BROJ, Natpis("Dobavljač", 300, 12, 110), this.DOBID,
				Natpis("Račun dobavljača", 10, 47, 140), this.EXBROJ,
				Natpis("Datum", 10, 82, 130), this.DATUM, Natpis("Valuta", 500, 82, 90), this.VALUTA,
				Natpis("Opis", 10, 117, 130), this.OPIS,
				Natpis("PDV", 10, 152, 130), this.PDPOREZ, Natpis("Iznos", 300, 152, 110), this.IZNOS,
				Natpis("Plaćeno", 560, 152, 85), this.IPLACENO });
			//
			// Original
			//
			this.Original.Location = new Point(100, 510);
			this.Original.Name = "Original";
			this.Original.Size = new Size(120, 30);
			this.Original.TabIndex = 1;
			this.Original.Text = "Original";
			this.Original.Click += new EventHandler(this.Original_Click);
			//
			// Odustat
			//
			this.Odustat.DialogResult = DialogResult.Cancel;
			this.Odustat.Location = new Point(570, 510);
			this.Odustat.Name = "Odustat";
			this.Odustat.Size = new Size(120, 30);
			this.Odustat.TabIndex = 2;
			this.Odustat.Text = "Izlaz";
			//
			// UraEkran
			//
			this.AutoScaleBaseSize = new Size(7, 19);
			this.ClientSize = new Size(792, 555);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.PnRacun);
			this.Controls.Add(this.Original);
			this.Controls.Add(this.Odustat);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Help.SetHelpNavigator(this, HelpNavigator.Topic);
			this.Help.SetShowHelp(this, true);
			this.Name = "UraEkran";
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.PnRacun.ResumeLayout(false);
			this.PnRacun.PerformLayout();
			this.ResumeLayout(false);
		}

		[STAThread]
		public static DialogResult Run()
		{
			UraEkran f = new UraEkran();
			return f.ShowDialog();
		}

		/// <summary>
		/// Opens the scanned or received original kept in the archive folder "DZUra" under
		/// the supplier's invoice number; when it is not there the user may look for it.
		/// </summary>
		private void Original_Click(object sender, EventArgs e)
		{
			// No separator is added, so the folder string has to end with one. DobId D100 with
			// invoice R-7 looks for D100-R-7.pdf.
			string slikaPDF = Udf.GetArhivaDir("DZUra") + DOBID.Text.Trim() + "-" + EXBROJ.Text.Trim() + ".pdf";
			if (!System.IO.File.Exists(slikaPDF))
			{
				if (Javi.Poruka(3, "Ne nalazim datoteku " + slikaPDF + "\nŽelite li je potražiti?") == DialogResult.No) return;
				OpenFileDialog dlgOpen = new OpenFileDialog();
				dlgOpen.InitialDirectory = Udf.GetArhivaDir("DZUra");
				dlgOpen.Filter = "PDF Dokumenti (*.pdf)|*.pdf";
				// Cancelling the dialog ends without opening anything.
				if (dlgOpen.ShowDialog() != DialogResult.OK) return;
				slikaPDF = dlgOpen.FileName;
			}
			// The PDF opens in the program the system associates with it.
			System.Diagnostics.Process.Start(slikaPDF);
		}
	}
}
