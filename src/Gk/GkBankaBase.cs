using System;
using System.Data;
using System.Windows.Forms;

namespace Altetro
{
	/// <summary>
	/// Unos izvoda banke: po retku odobrenje (poziv na broj), konto duguje (KONTO), iznos, konto
	/// potrazuje (RBR) i racun koji se zatvara. Spremi knjizi retke u glavnu knjigu i zatvara racune.
	/// </summary>
	public class GkBankaBase : Form
	{
		protected Label							lDatum;
		protected DateEdit						Datum;
		protected myGridView					Grid;
		protected SaveBtn						bSpremi;
		protected ExitBtn						bIzlaz;

		protected string						mKonto		= "";
		protected string						mIbanKonto;			// konto banke
		protected DataView						Konto;
		protected DataView						Dobav;
		protected TUra							tUra;
		protected DataView						Ura;
		protected TGk							tGk;
		protected DataView						Gk;					// stavke izvoda
		protected DataRowView					row;				// tekuca stavka

		public GkBankaBase()
		{
			// Read once in the constructor; it becomes the default Duguje konto of every new row.
			mIbanKonto						= User.Kpl[7];

			TKonto tKonto					= new TKonto		();
			tKonto.Da						.Fill				(tKonto.Table);
			Konto							= new DataView		(tKonto.Table)
											{ Sort = "sifra"	};

			TDobav tDobav					= new TDobav		();
			tDobav.Da						.Fill				(tDobav.Table);
			Dobav							= new DataView		(tDobav.Table);

			tUra							= new TUra			();
			tUra.Da							.Fill				(tUra.Table);
			Ura								= new DataView		(tUra.Table);

			tGk								= new TGk			();

			DataTable t						= new DataTable		();
			t.Columns.Add("ODOBRENJE",	typeof(string)).Caption = "Odobrenje";
			t.Columns.Add("KONTO",		typeof(string)).Caption = "Duguje";
			t.Columns.Add("IZNOS",		typeof(double)).Caption = "Iznos";
			t.Columns.Add("RBR",		typeof(string)).Caption = "Potražuje";
			t.Columns.Add("KNJIGENZ",	typeof(string)).Caption = "Račun";
			t.Columns.Add("DATUMVAL",	typeof(string)).Caption = "Dospijeće";
			t.Columns.Add("VRDOK",		typeof(string)).Caption = "Vrsta";
			t.Columns.Add("SALDO",		typeof(int));
			t.Columns.Add("K1TOK",		typeof(string));
			// New rows start with "" instead of DBNull. This must run before 571, which overrides
			// KONTO.
			foreach (DataColumn c in t.Columns) if (c.DataType == typeof(string)) c.DefaultValue = "";
			t.Columns["KONTO"].DefaultValue	= mIbanKonto;
			t.Columns["IZNOS"].DefaultValue	= 0.0;
			t.Columns["SALDO"].DefaultValue	= -1;
			Gk								= new DataView		(t);

			InitializeComponent				();
			Text							= "Izvod banke " + User.Naziv;
			Datum.Value						= User.Datum;
			bSpremi.Enabled					= !User.ReadOnly;

			Grid.DataSource					= Gk;
			Grid.ColArray					= new string[] { "ODOBRENJE", "KONTO", "IZNOS", "RBR", "KNJIGENZ", "DATUMVAL", "VRDOK" };
			Grid.ColKeyDown					+= new KeyEventHandler(Grid_ColKeyDown);
			Grid.CellEnter					+= new DataGridViewCellEventHandler(Grid_RowCellEnter);
			// Handlers run in subscription order, so row is already set when the virtual
			// Grid_CellEnter runs.
			Grid.CellEnter					+= new DataGridViewCellEventHandler(Grid_CellEnter);
			Grid.CellEndEdit				+= new DataGridViewCellEventHandler(Grid_CellEndEdit);
		}

		private void InitializeComponent()
		{
			this.lDatum = new System.Windows.Forms.Label();
			this.Datum = new Altetro.DateEdit();
			this.Grid = new Altetro.myGridView();
			this.bSpremi = new Altetro.SaveBtn();
			this.bIzlaz = new Altetro.ExitBtn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// lDatum
			// 
			this.lDatum.Location = new System.Drawing.Point(12, 15);
			this.lDatum.Size = new System.Drawing.Size(100, 20);
			this.lDatum.Text = "Datum izvoda";
			// 
			// Datum
			// 
			this.Datum.Location = new System.Drawing.Point(115, 12);
			this.Datum.Size = new System.Drawing.Size(100, 20);
			this.Datum.TabIndex = 0;
			// 
			// Grid
			// 
			this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Grid.Location = new System.Drawing.Point(12, 42);
			this.Grid.Size = new System.Drawing.Size(760, 380);
			this.Grid.TabIndex = 1;
			this.Grid.ExitTo = this.bSpremi;
			// 
			// bSpremi
			// 
			this.bSpremi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.bSpremi.Location = new System.Drawing.Point(12, 432);
			this.bSpremi.Size = new System.Drawing.Size(120, 30);
			this.bSpremi.TabIndex = 2;
			this.bSpremi.Text = "Spremi";
			this.bSpremi.Click += new System.EventHandler(this.bSpremi_Click);
			// 
			// bIzlaz
			// 
			this.bIzlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bIzlaz.Location = new System.Drawing.Point(652, 432);
			this.bIzlaz.Size = new System.Drawing.Size(120, 30);
			this.bIzlaz.TabIndex = 3;
			this.bIzlaz.Text = "Izlaz";
			// 
			// GkBankaBase
			// 
			this.ClientSize = new System.Drawing.Size(784, 472);
			this.Controls.Add(this.lDatum);
			this.Controls.Add(this.Datum);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.bSpremi);
			this.Controls.Add(this.bIzlaz);
			this.StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Model 05: poziv na broj bez kontrolnog broja na kraju ("123-456-7" daje "123-456").
		/// </summary>
		protected string DeModel05(string s)
		{
			// Cuts only when there are at least two different dashes: "12-34" and "-5" come back
			// unchanged.
			int n = s.LastIndexOf("-");
			if (n > 0 && s.IndexOf("-") < n)
				return s.Substring(0, n);
			return s;
		}

		private void Grid_RowCellEnter(object sender, DataGridViewCellEventArgs e)
		{
			row = Grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
		}

		private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Only an edit in the first column fills the other kontos through DefPKonto.
			if (e.ColumnIndex != 0) return;
			row = Grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (row == null) return;
			DefPKonto(row, row["ODOBRENJE"].ToString().Trim());
		}

		/// <summary>
		/// These virtual members do nothing here; derived forms supply the matching of konto,
		/// invoices and keys.
		/// </summary>
		protected virtual void DefPKonto(DataRowView rw, string Odobrenje)
		{
		}

		protected virtual void Grid_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
		}

		protected virtual void Grid_ColKeyDown(object sender, KeyEventArgs e)
		{
		}

		protected virtual void ZatvoriRacune()
		{
		}

		/// <summary>
		/// Svaka stavka u glavnu knjigu: duguje KONTO, potrazuje RBR.
		/// </summary>
		private void bSpremi_Click(object sender, EventArgs e)
		{
			Grid.EndEdit();
			// Commits the row being edited, so its amount is included.
			BindingContext[Gk].EndCurrentEdit();
			DataView dvGk = new DataView(tGk.Table);
			foreach (DataRowView rw in Gk)
			{
				double iznos = Convert.ToDouble(rw["IZNOS"]);
				// Zero-amount rows, including untouched blank rows, are not posted.
				if (iznos == 0) continue;
				DataRowView ndr = dvGk.AddNew();
				ndr.BeginEdit();
				ndr["szk"]		= "00";
				ndr["sifra"]	= "BA";
				ndr["datum"]	= Datum.Value;
				// Outer Trim keeps a single part clean: an empty ODOBRENJE with KNJIGENZ "R-5"
				// gives "R-5".
				ndr["refbroj"]	= (rw["ODOBRENJE"].ToString().Trim() + " " + rw["KNJIGENZ"].ToString().Trim()).Trim();
				ndr["sifrad"]	= rw["KONTO"].ToString().Trim();
				ndr["sifrap"]	= rw["RBR"].ToString().Trim();
				ndr["iznos"]	= iznos;
				ndr["op"]		= User.Op;
				ndr.EndEdit();
			}
			// The ledger is written before invoices are closed. If Update throws, neither
			// ZatvoriRacune nor Close runs.
			tGk.Da.Update(tGk.Table);
			ZatvoriRacune();
			Close();
		}
	}
}
