using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro {
	/// <summary>
	/// Nalozi za plaćanje (TVir) razdoblja, npr. mjeseca plaća; uplatnice HUB-3 svih naloga
	/// ispisuju se zajedno.
	/// </summary>
	public class HubPeriodic : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Panel pFilter;
		private Label lPoDat;
		private Label lZaDat;
		public DateEdit PoDat;
		public DateEdit ZaDat;
		public myGridView Grid;
		public PrintBtn Print;
		private ExitBtn Exit;
		public TVir tVir;
		public DataView Vir;
		private string upit;

		public HubPeriodic() {
			tVir = new TVir();
			Vir = new DataView(tVir.Table);
			// The base SELECT text is taken once, so repeated Fill calls don't append the WHERE
			// clause to their own result.
			upit = tVir.Da.SelectCommand.CommandText + " WHERE DATUM BETWEEN @PoDat AND @ZaDat ORDER BY DATUM";
			InitializeComponent();
			Text = "Periodni nalozi za plaćanje " + User.Naziv;
			PoDat.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			// Default range is the first to the last day of the current month: day 1, then plus
			// one month, then minus one day.
			ZaDat.Value = PoDat.Value.AddMonths(1).AddDays(-1);
			Grid.DataSource = Vir;
			Grid.ColArray = new string[] { "Datum", "NAZPARTNERA", "Osvr", "Opis", "Iznos" };
			Fill();
		}

		public void Fill() {
			tVir.Table.Clear();
			tVir.Da.SelectCommand.CommandText = upit;
			// Cleared so that each Fill does not add a second @PoDat and @ZaDat.
			tVir.Da.SelectCommand.Parameters.Clear();
			tVir.Da.SelectCommand.Parameters.AddWithValue("@PoDat", PoDat.Value);
			tVir.Da.SelectCommand.Parameters.AddWithValue("@ZaDat", ZaDat.Value);
			tVir.Da.Fill(tVir.Table);
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent() {
			pFilter = new Panel();
			lPoDat = new Label();
			lZaDat = new Label();
			PoDat = new DateEdit();
			ZaDat = new DateEdit();
			Grid = new myGridView();
			Print = new PrintBtn();
			Exit = new ExitBtn();
			pFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// pFilter
			// 
			pFilter.Controls.Add(lPoDat);
			pFilter.Controls.Add(PoDat);
			pFilter.Controls.Add(lZaDat);
			pFilter.Controls.Add(ZaDat);
			pFilter.Location = new Point(0, 0);
			pFilter.Name = "pFilter";
			pFilter.Size = new Size(792, 48);
			pFilter.TabIndex = 0;
			pFilter.Leave += new EventHandler(pFilter_Leave);
			// 
			// lPoDat
			// 
			lPoDat.Location = new Point(10, 14);
			lPoDat.Name = "lPoDat";
			lPoDat.Size = new Size(40, 26);
			lPoDat.Text = "Od";
			// 
			// PoDat
			// 
			PoDat.Location = new Point(55, 12);
			PoDat.Name = "PoDat";
			PoDat.Size = new Size(110, 26);
			PoDat.TabIndex = 0;
			// 
			// lZaDat
			// 
			lZaDat.Location = new Point(180, 14);
			lZaDat.Name = "lZaDat";
			lZaDat.Size = new Size(40, 26);
			lZaDat.Text = "Do";
			// 
			// ZaDat
			// 
			ZaDat.Location = new Point(225, 12);
			ZaDat.Name = "ZaDat";
			ZaDat.Size = new Size(110, 26);
			ZaDat.TabIndex = 1;
			// 
			// Grid
			// 
			Grid.AllowUserToAddRows = false;
			Grid.AdjustWidth = 1;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.ReadOnly = true;
			Grid.Size = new Size(792, 463);
			Grid.TabIndex = 1;
			Grid.TabStop = false;
			// 
			// Print
			// 
			Print.Location = new Point(168, 530);
			Print.Mod = 0;
			Print.Name = "Print";
			Print.PreviewText = "Prethodni pregled";
			Print.PrintText = "Ispis";
			Print.Simplex = false;
			Print.Size = new Size(160, 30);
			Print.TabIndex = 2;
			Print.Text = "Ispis";
			Print.Click += new EventHandler(Print_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(520, 530);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 3;
			Exit.Text = "Izlaz";
			// 
			// HubPeriodic
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(pFilter);
			Controls.Add(Grid);
			Controls.Add(Print);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "HubPeriodic";
			StartPosition = FormStartPosition.CenterScreen;
			pFilter.ResumeLayout(false);
			pFilter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			HubPeriodic hub = new HubPeriodic();
			return hub.ShowDialog();
		}

		private void pFilter_Leave(object sender, EventArgs e) {
			// Leaving the filter toward Exit skips the reload, so closing doesn't wait on a query.
			if (!Exit.Focused) Fill();
		}

		private void Print_Click(object sender, System.EventArgs e) {
			// All orders shown in the view, that is the whole range, are printed together.
			Hub3.Run(tVir, Vir, Print.Mod);
		}
	}
}
