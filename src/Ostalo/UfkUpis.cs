using System;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Numbered document entry: number, date and text of a document, saved to ZAKPOG.
	/// The number is stored as mVr + "-" + mDok + five digits, so the subclass's
	/// "substring(broj from 7)" reads the running number.
	/// </summary>
	public class UfkUpis : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		protected HelpProvider Help;
		protected Label Label6;
		protected Label Label7;
		private Label Label8;
		private Label Label9;
		protected BrojEdit Broj;
		protected DateEdit Datum;
		protected TextBox Opis;
		protected SaveBtn Spremi;
		protected ExitBtn Izlaz;
		protected string mDok = "";
		protected int mVr;

		public UfkUpis()
		{
			InitializeComponent();
			Text = User.Naziv;
			Datum.Value = DateTime.Today;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Help = new HelpProvider();
			Label6 = new Label();
			Label7 = new Label();
			Label8 = new Label();
			Label9 = new Label();
			Broj = new BrojEdit();
			Datum = new DateEdit();
			Opis = new TextBox();
			Spremi = new SaveBtn();
			Izlaz = new ExitBtn();
			SuspendLayout();
			//
			// Label6
			//
			Label6.BorderStyle = BorderStyle.Fixed3D;
			Label6.Font = new Font("Arial Narrow", 18F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Label6.ForeColor = SystemColors.HotTrack;
			Label6.Location = new Point(0, 0);
			Label6.Name = "Label6";
			Label6.Size = new Size(600, 50);
			Label6.TextAlign = ContentAlignment.MiddleCenter;
			//
			// Label7
			//
			Label7.Location = new Point(20, 70);
			Label7.Name = "Label7";
			Label7.Size = new Size(120, 26);
			Label7.Text = "Broj";
			//
			// Broj
			//
			Broj.Location = new Point(150, 68);
			Broj.Name = "Broj";
			Broj.Size = new Size(80, 26);
			Broj.TabIndex = 0;
			Broj.TextAlign = HorizontalAlignment.Center;
			//
			// Label8
			//
			Label8.Location = new Point(260, 70);
			Label8.Name = "Label8";
			Label8.Size = new Size(60, 26);
			Label8.Text = "Datum";
			//
			// Datum
			//
			Datum.Location = new Point(330, 68);
			Datum.Name = "Datum";
			Datum.Size = new Size(110, 26);
			Datum.TabIndex = 1;
			//
			// Label9
			//
			Label9.Location = new Point(20, 110);
			Label9.Name = "Label9";
			Label9.Size = new Size(120, 26);
			Label9.Text = "Tekst";
			//
			// Opis
			//
			Opis.Location = new Point(20, 140);
			Opis.MaxLength = 1000;
			Opis.Multiline = true;
			Opis.Name = "Opis";
			Opis.ScrollBars = ScrollBars.Vertical;
			Opis.Size = new Size(560, 200);
			Opis.TabIndex = 2;
			//
			// Spremi
			//
			Spremi.Location = new Point(150, 360);
			Spremi.Name = "Spremi";
			Spremi.Size = new Size(120, 30);
			Spremi.TabIndex = 3;
			Spremi.Text = "Spremi";
			Spremi.Click += new EventHandler(Spremi_Click);
			//
			// Izlaz
			//
			Izlaz.DialogResult = DialogResult.Cancel;
			Izlaz.Location = new Point(330, 360);
			Izlaz.Name = "Izlaz";
			Izlaz.Size = new Size(120, 30);
			Izlaz.TabIndex = 4;
			Izlaz.Text = "Izlaz";
			//
			// UfkUpis
			//
			AutoScaleBaseSize = new Size(7, 19);
			CancelButton = Izlaz;
			ClientSize = new Size(600, 410);
			Controls.Add(Label6);
			Controls.Add(Label7);
			Controls.Add(Broj);
			Controls.Add(Label8);
			Controls.Add(Datum);
			Controls.Add(Label9);
			Controls.Add(Opis);
			Controls.Add(Spremi);
			Controls.Add(Izlaz);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Help.SetHelpNavigator(this, HelpNavigator.Topic);
			Help.SetShowHelp(this, true);
			Name = "UfkUpis";
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The document's number as stored: prefix mVr, "-", mDok, then the number in five digits.
		/// </summary>
		public string BrojDok()
		{
			// For example, mVr 3, mDok "" and number 42 give "3-00042". Numbers above 99999 simply
			// get more digits.
			return mVr + "-" + mDok + Broj.Value.ToString("00000");
		}

		private void Spremi_Click(object sender, EventArgs e)
		{
			// If the insert throws, the number and text stay as they were, so the same document
			// can be saved again.
			FbCommand cmd = new FbCommand("INSERT INTO ZAKPOG (BROJ, DATUM, OPIS) VALUES (@Broj, @Datum, @Opis)", Data.Connection);
			cmd.Parameters.AddWithValue("@Broj", BrojDok());
			cmd.Parameters.AddWithValue("@Datum", Datum.Value);
			cmd.Parameters.AddWithValue("@Opis", Opis.Text);
			cmd.ExecuteNonQuery();
			// The next document follows at once, as IfaUpis does after a save.
			Broj.Value++;
			// Datum is left as it is for the next document.
			Opis.Text = "";
			Opis.Focus();
		}
	}
}
