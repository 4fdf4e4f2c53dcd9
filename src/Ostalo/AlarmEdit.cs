using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro {
	/// <summary>
	/// Podsjetnici (tablica ALARM) koje AlarmOn pokazuje pri pokretanju: aktivni s datumom do danas.
	/// </summary>
	public class AlarmEdit : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		public myGridView Grid;
		public SaveBtn Save;
		private ExitBtn Exit;
		private Label Naslov;
		public DataTable Alarm;
		public FbDataAdapter Da;

		public AlarmEdit() {
			Alarm = new DataTable("ALARM");
			Da = new FbDataAdapter("SELECT * FROM ALARM ORDER BY DATUM", Data.Connection);
			// ID novog reda daje okidač baze.
			new FbCommandBuilder(Da);
			Da.Fill(Alarm);
			// Today's date is fixed when the form opens. A form left open past midnight keeps the
			// earlier day.
			Alarm.Columns["DATUM"].DefaultValue = DateTime.Today;
			Alarm.Columns["AKTIVNO"].DefaultValue = 1;
			InitializeComponent();
			Text = "Podsjetnici " + User.Naziv;
			Grid.DataSource = Alarm;
			Grid.ColArray = new string[] { "DATUM", "OPIS", "AKTIVNO" };
		}

		public void Spremi() {
			Grid.EndEdit();
			BindingContext[Alarm].EndCurrentEdit();
			// Reminders without a description are deleted. New ones vanish, stored ones are
			// deleted from ALARM.
			foreach (DataRow r in Alarm.Select("OPIS IS NULL OR OPIS = ''")) r.Delete();
			Da.Update(Alarm);
			// The table is reloaded so rows show the IDs the database assigned.
			Alarm.Clear();
			Da.Fill(Alarm);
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
			Grid = new myGridView();
			Save = new SaveBtn();
			Exit = new ExitBtn();
			Naslov = new Label();
			((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
			SuspendLayout();
			// 
			// Grid
			// 
			Grid.AdjustWidth = 1;
			Grid.AllowUserToAddRows = true;
			Grid.AllowUserToDeleteRows = true;
			Grid.BackgroundColor = SystemColors.ControlLight;
			Grid.Location = new Point(0, 50);
			Grid.Name = "Grid";
			Grid.Size = new Size(792, 463);
			Grid.TabIndex = 0;
			// 
			// Save
			// 
			Save.Location = new Point(168, 530);
			Save.Name = "Save";
			Save.Size = new Size(120, 30);
			Save.TabIndex = 1;
			Save.Text = "Spremi";
			Save.Click += new EventHandler(Save_Click);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(520, 530);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 2;
			Exit.Text = "Izlaz";
			// 
			// Naslov
			// 
			Naslov.BorderStyle = BorderStyle.Fixed3D;
			Naslov.Font = new Font("Arial Narrow", 18F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Naslov.ForeColor = SystemColors.HotTrack;
			Naslov.Location = new Point(0, 0);
			Naslov.Name = "Naslov";
			Naslov.Size = new Size(792, 50);
			Naslov.Text = "Podsjetnici (aktivno 1 = prikazuje se od datuma)";
			Naslov.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// AlarmEdit
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(792, 573);
			Controls.Add(Grid);
			Controls.Add(Save);
			Controls.Add(Exit);
			Controls.Add(Naslov);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "AlarmEdit";
			StartPosition = FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			AlarmEdit alarm = new AlarmEdit();
			return alarm.ShowDialog();
		}

		private void Save_Click(object sender, EventArgs e) {
			Spremi();
		}
	}
}
