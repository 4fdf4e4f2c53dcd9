/*
 * Builds and posts a general-ledger journal of a year's write-offs. When focus leaves the filter
 * panel, a query for the year in Godina fills the write-off table. ZapisiOtpisUCommand then turns
 * each write-off row into one journal line in viewGk, which the grid shows and lets the user edit
 * or extend. Printing shows the journal as a report and writes its PDF, then saves the lines
 * through the ledger adapter and clears them. Every line shares the journal number in brislog,
 * which survives rebuilds until a print saves the journal.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Altetro
{
	public partial class DiOtpisTem : System.Windows.Forms.Form
	{
		#region Controls
		private System.ComponentModel.Container components = null;
		private myGridView dbGrid;
		private ExitBtn bExit;
		private System.Windows.Forms.Panel pFilter;
		private System.Windows.Forms.Label lRR;
		private System.Windows.Forms.Label lGodina;
		private System.Windows.Forms.HelpProvider helpProvider;
		public System.Windows.Forms.TextBox Godina;
		private PrintBtn bPrint;
		#endregion

		public System.Data.DataView Otpis;
		private TOtpis dbOtpis;
		private TGk dbGk;
		private System.Data.DataView viewGk;
		/// <summary>
		/// Position manager for viewGk in this form's binding context. The grid is later bound to
		/// the same view and moves this manager, so PositionChanged follows the grid's current row.
		/// </summary>
		private BindingManagerBase bmGk;
		private string brislog;
		private DateTime datdok;

		public DiOtpisTem()
		{
			dbOtpis = new TOtpis();
			string[] columns = {msgId, msgKljuc};
			Data.AddTableColumns(dbOtpis.Table, columns);
			Otpis = new System.Data.DataView(dbOtpis.Table);

			dbGk = new TGk();
			columns = new string [] {msgRedBr};
			Data.AddTableColumns(dbGk.Table, columns);
			viewGk = new System.Data.DataView(dbGk.Table);

			bmGk = this.BindingContext[viewGk];
			bmGk.PositionChanged += new EventHandler(PositionChanged);

			InitializeComponent();
			this.Text = msgDIOtpis + User.Naziv + msgTemeljnice;
			helpProvider.HelpNamespace = User.WebHelp + msgDiHlpTemeljnice;
			helpProvider.SetShowHelp(this, true);

			bPrint.Enabled = User.Valid;
			int godina = User.Godina;
			Godina.Text = godina.ToString();
			// The year comes from the user session and cannot be edited here, so the query always
			// uses the session year.
			Godina.ReadOnly = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dbGrid = new Altetro.myGridView();
			this.bExit = new Altetro.ExitBtn();
			this.pFilter = new System.Windows.Forms.Panel();
			this.Godina = new System.Windows.Forms.TextBox();
			this.lRR = new System.Windows.Forms.Label();
			this.lGodina = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.bPrint = new Altetro.PrintBtn();
			((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
			this.pFilter.SuspendLayout();
			this.SuspendLayout();
			//
			// dbGrid
			//
			this.dbGrid.AdjustWidth = 0;
			this.dbGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dbGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dbGrid.ColArray = null;
			this.dbGrid.DataMember = msgEmpty;
			this.dbGrid.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.dbGrid.Location = new System.Drawing.Point(4, 75);
			this.dbGrid.Name = msgDbGrid;
			this.dbGrid.ReadOnly = true;
			this.dbGrid.Size = new System.Drawing.Size(600, 421);
			this.dbGrid.TabIndex = 1;
			this.dbGrid.TabStop = false;
			//
			// bExit
			//
			this.bExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bExit.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bExit.Location = new System.Drawing.Point(376, 512);
			this.bExit.Name = msgBExit;
			this.bExit.Size = new System.Drawing.Size(120, 30);
			this.bExit.TabIndex = 3;
			this.bExit.Text = msgExit;
			//
			// pFilter
			//
			this.pFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pFilter.Controls.Add(this.Godina);
			this.pFilter.Controls.Add(this.lRR);
			this.pFilter.Controls.Add(this.lGodina);
			this.pFilter.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.pFilter.Location = new System.Drawing.Point(0, 0);
			this.pFilter.Name = msgPFilter;
			this.pFilter.Size = new System.Drawing.Size(609, 75);
			this.pFilter.TabIndex = 0;
			this.pFilter.Text = msgPFilterText;
			this.pFilter.Leave += new EventHandler(PFilterLeave);
			//
			// Godina
			//
			this.Godina.Location = new System.Drawing.Point(258, 37);
			this.Godina.Name = msgGodina;
			this.Godina.Size = new System.Drawing.Size(64, 29);
			this.Godina.TabIndex = 2;
			this.Godina.Text = msgGodinaText;
			this.Godina.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			// lRR
			//
			this.lRR.Location = new System.Drawing.Point(1, 1);
			this.lRR.Name = msgLRR;
			this.lRR.Size = new System.Drawing.Size(617, 32);
			this.lRR.TabIndex = 0;
			this.lRR.Text = msgOTPIS;
			this.lRR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// lGodina
			//
			this.lGodina.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lGodina.Location = new System.Drawing.Point(224, 39);
			this.lGodina.Name = msgLGodina;
			this.lGodina.Size = new System.Drawing.Size(168, 22);
			this.lGodina.TabIndex = 1;
			this.lGodina.Text = msgNalogaZa;
			//
			// bPrint
			//
			this.bPrint.BackColor = System.Drawing.SystemColors.Control;
			this.bPrint.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bPrint.Location = new System.Drawing.Point(112, 512);
			this.bPrint.Mod = 0; 
			this.bPrint.Name = msgBPrint;
			this.bPrint.PreviewText = msgPrint;
			this.bPrint.PrintText = msgPrint;
			this.bPrint.Simplex = false;
			this.bPrint.Size = new System.Drawing.Size(120, 30);
			this.bPrint.TabIndex = 2;
			this.bPrint.Text = msgPrint;
			this.bPrint.Click += new EventHandler(BOkClick);
			//
			// DiOtpisTem
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(609, 558);
			this.Controls.Add(this.bPrint);
			this.Controls.Add(this.dbGrid);
			this.Controls.Add(this.bExit);
			this.Controls.Add(this.pFilter);
			this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Name = msgFormName;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(DiOtpisTem_Load);
			((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
			this.pFilter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		public static DialogResult Run()
		{
			using (DiOtpisTem frm = new DiOtpisTem())
				return frm.ShowDialog();
		}

		private void DiOtpisTem_Load(object sender, System.EventArgs e)
		{
			dbGrid.ReadOnly = false;
			dbGrid.DataSource = viewGk;
			dbGrid.ColArray = new string[] {msgColRedBr, msgColBrojKnjizenja, msgColIznos, msgColDatum, msgColOpis, msgColTipDok};
			// The grid is bound only while the column list is set and then stays empty until
			// PFilterLeave builds the journal.
			dbGrid.DataSource = null;
		}

		private void PFilterLeave(object sender, EventArgs e)
		{
			// Leaving the panel toward Exit neither runs the query nor rebuilds the journal.
			if (bExit.Focused) return;

			int godina;
			// Text that is not a number leaves godina at 0.
			int.TryParse(Godina.Text, out godina);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(msgSelect);
			sb.Append(msgFrom);
			sb.Append(msgJoinImovina);
			sb.Append(msgWhere + godina.ToString() + msgAndPokrenut + godina.ToString() + msgWhereKraj);
			sb.Append(msgAndOtpis);
			sb.Append(msgGroupBy);
			dbOtpis.Da.SelectCommand.CommandText = sb.ToString();
			// Fill adds to rows already in the table, so clearing first keeps an earlier pass from
			// piling up.
			if (dbOtpis.Table.Rows.Count > 0) dbOtpis.Table.Clear();
			dbOtpis.Da.Fill(dbOtpis.Table);
			// The journal of an earlier pass is dropped (unbound first), so its lines are not posted twice.
			dbGrid.DataSource = null;
			if (dbGk.Table.Rows.Count > 0) dbGk.Table.Clear();

			ZapisiOtpisUCommand();

			dbGrid.DataSource = viewGk;
			if (viewGk.Count > 0)
				dbGrid.CurrentCell = dbGrid[0, viewGk.Count-1]; // show last row
		}

		// snimanje u temeljnicu
		private void ZapisiOtpisUCommand()
		{
			// The posting number is padded on the left to 5 characters, so 42 becomes "   42". A
			// journal not yet saved keeps its number, so building it again takes no new one.
			if (brislog == null)
			{
				int brkt = Data.Rb(msgTemeljnica, msgBrojacOtpisa);
				brislog = Udf.LeadSpace(brkt.ToString(), 5);
			}
			// Convert.ToDateTime throws FormatException if the assembled date text does not parse.
			datdok = Convert.ToDateTime(msgPrviSijecnja + Godina.Text);

			int i=1;
			// Builds one journal line per write-off row, numbered from 1 in view order. The
			// account comes from the row's msgKonto column and the amount from its msgSiznOtp
			// column.
			foreach (DataRowView row in Otpis)
			{
				DataRowView drGk = viewGk.AddNew();
				drGk.BeginEdit();
				drGk[msgRbr] = i++;
				drGk[msgOpis] = msgOTP;
				drGk[msgBrojKnjizenja] = brislog;
				drGk[msgDatum] = datdok;
				drGk[msgDokument] = Udf.MaxLength(msgAmortizacija + row[msgNaziv].ToString(), 30);
				drGk[msgTipDok] = msgA;
				drGk[msgSifraD] = row[msgKonto];
				drGk[msgIznos] = row[msgSiznOtp];
				drGk[msgKomentar] = msgEmpty;
				drGk[msgOp] = User.Op;
				drGk.EndEdit();
			}
		}

		private void PositionChanged(object sender, EventArgs e)
		{
			// Position is -1 when the view has no rows.
			if (bmGk.Position < 0) return;
			DataRowView drGk = viewGk[bmGk.Position];
			if (drGk.IsNew) 
			{
				// DataView.Count includes the row being added, so after three lines the new one is
				// numbered 4.
				drGk[msgRbr] = viewGk.Count;
				drGk[msgOpis] = msgOTP;
				drGk[msgBrojKnjizenja] = brislog;
				drGk[msgDatum] = datdok;
				drGk[msgOp] = User.Op;
			}
		}

		private void BOkClick(object sender, EventArgs e)
		{
			// The report is built before Update, so it reads the lines as they stand. Clearing
			// brislog afterwards makes the next journal draw a new number.
			GkTemRep rep = new GkTemRep(viewGk);
			if (bPrint.Mod == PrinterModEnum.Preview) rep.Preview(); else rep.Print();
			rep.CreatePdfFile();

			dbGk.Da.Update(dbGk.Table);
			dbGk.Table.Clear();
			brislog = null;
			bExit.Focus();
		}
	}
}
