using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;

namespace Altetro {
	/// <summary>
	/// Arhiviranje baze u datoteku (.fbk) i vraćanje baze iz takve datoteke, servisima
	/// Firebirda (backup/restore kroz klijenta, pa datoteka ne mora biti dostupna serveru).
	/// </summary>
	public class FdbArhRestore : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private Label Naslov;
		private ProcesBtn Arhiviraj;
		private ProcesBtn Vrati;
		private ExitBtn Exit;
		private Label Poruka;

		public FdbArhRestore() {
			InitializeComponent();
			Text = "Arhiva baze " + User.DataBase;
		}

		/// <summary>
		/// The backup stream goes through the client, and File.Create overwrites an existing file
		/// of that name. The path is returned for the message.
		/// </summary>
		public static string Backup(string file) {
			FbStreamingBackup backup = new FbStreamingBackup();
			backup.ConnectionString = Data.Connection.ConnectionString;
			using (FileStream fs = File.Create(file)) {
				backup.OutputStream = fs;
				backup.Execute();
			}
			return file;
		}

		/// <summary>
		/// Zamjenjuje bazu sadržajem arhive; veza programa se prije zatvara.
		/// </summary>
		public static void Restore(string file) {
			// The restore uses the program's own connection string, so it replaces the database
			// the program works on.
			string cs = Data.Connection.ConnectionString;
			// Replacing a database needs it free of attachments. The program's connection is
			// closed and the pools are cleared so no pooled attachment stays open. Data.Connection
			// is left closed here.
			Data.Connection.Close();
			FbConnection.ClearAllPools();
			FbStreamingRestore restore = new FbStreamingRestore();
			restore.ConnectionString = cs;
			// Replace overwrites the existing database file instead of failing on it.
			restore.Options = FbRestoreFlags.Replace;
			using (FileStream fs = File.OpenRead(file)) {
				restore.InputStream = fs;
				restore.Execute();
			}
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
			Naslov = new Label();
			Arhiviraj = new ProcesBtn();
			Vrati = new ProcesBtn();
			Exit = new ExitBtn();
			Poruka = new Label();
			SuspendLayout();
			// 
			// Naslov
			// 
			Naslov.BorderStyle = BorderStyle.Fixed3D;
			Naslov.Font = new Font("Arial Narrow", 18F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Naslov.ForeColor = SystemColors.HotTrack;
			Naslov.Location = new Point(0, 0);
			Naslov.Name = "Naslov";
			Naslov.Size = new Size(500, 50);
			Naslov.Text = "Arhiva i povrat baze";
			Naslov.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// Arhiviraj
			// 
			Arhiviraj.Location = new Point(40, 70);
			Arhiviraj.Name = "Arhiviraj";
			Arhiviraj.Size = new Size(200, 30);
			Arhiviraj.TabIndex = 0;
			Arhiviraj.Text = "Arhiviraj bazu";
			Arhiviraj.Click += new EventHandler(Arhiviraj_Click);
			// 
			// Vrati
			// 
			Vrati.Location = new Point(260, 70);
			Vrati.Name = "Vrati";
			Vrati.Size = new Size(200, 30);
			Vrati.TabIndex = 1;
			Vrati.Text = "Vrati bazu iz arhive";
			Vrati.Click += new EventHandler(Vrati_Click);
			// 
			// Poruka
			// 
			Poruka.Location = new Point(10, 115);
			Poruka.Name = "Poruka";
			Poruka.Size = new Size(480, 50);
			// 
			// Exit
			// 
			Exit.DialogResult = DialogResult.Cancel;
			Exit.Location = new Point(190, 175);
			Exit.Name = "Exit";
			Exit.Size = new Size(120, 30);
			Exit.TabIndex = 2;
			Exit.Text = "Izlaz";
			// 
			// FdbArhRestore
			// 
			AutoScaleBaseSize = new Size(7, 19);
			ClientSize = new Size(500, 220);
			Controls.Add(Naslov);
			Controls.Add(Arhiviraj);
			Controls.Add(Vrati);
			Controls.Add(Poruka);
			Controls.Add(Exit);
			Font = new Font("Arial Narrow", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
			Name = "FdbArhRestore";
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
		}
		[STAThread]
		public static DialogResult Run() {
			FdbArhRestore arh = new FdbArhRestore();
			return arh.ShowDialog();
		}

		private void Arhiviraj_Click(object sender, EventArgs e) {
			// The name has the minute in it (_yyyyMMdd_HHmm), so two backups in the same minute
			// overwrite each other.
			string file = Udf.GetArhivaDir("Backup") + Path.GetFileNameWithoutExtension(User.DataBase) + DateTime.Now.ToString("_yyyyMMdd_HHmm") + ".fbk";
			Poruka.Text = "Arhivirano: " + Backup(file);
		}

		private void Vrati_Click(object sender, EventArgs e) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.InitialDirectory = Udf.GetArhivaDir("Backup");
			dlg.Filter = "Arhiva baze (*.fbk)|*.fbk";
			if (dlg.ShowDialog() != DialogResult.OK) return;
			// The user confirms before the database is overwritten.
			if (Javi.Poruka(3, "Baza će se zamijeniti sadržajem arhive " + dlg.FileName + ". Nastaviti?") != DialogResult.Yes) return;
			Restore(dlg.FileName);
			Poruka.Text = "Baza vraćena iz " + dlg.FileName;
		}
	}
}
