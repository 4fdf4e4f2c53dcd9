/*
 * Lists the recipients paid in a chosen year and, for the one picked, loads that year's payment
 * items into a grid and prints or previews a confirmation report. Leaving the year field, which
 * Load also triggers, sets Dat1 and Dat2 and refills the recipient combo. Leaving the combo stores
 * the picked recipient in row and reloads Isplate for the same dates. The print button hands the
 * whole form to DrdPotvrda4Rep, which reads row, fGodina and Isplate, so the combo must have been
 * left with a selection before printing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro 
{
	public class DrdPotvrda4:Form
	{
		private System.ComponentModel.IContainer components;
		private Label lab;
		private PrintBtn pbPotvrda;
		private ExitBtn btnExit;
		private myGridView dg;
		private Panel Sporazum;
		private Label LabelIspl;
		private Label Altetro;
		private Label Stev;
		public IntEdit fGodina;
		private System.Windows.Forms.ComboBox cbMat;
		private System.Windows.Forms.HelpProvider helpProv;
		private TRadnik radnik;
		private DataView RadnikView;
		public DataRowView row;
		private TIsplate isplate;
		public DataView Isplate;
		private DateTime Dat1;
		private DateTime Dat2;
		private Panel panel1;

		public DrdPotvrda4() 
		{
			isplate=new TIsplate();
			Isplate=new DataView(isplate.Table);
			// Columns added to the payment table before any fill; the loop in cbMat_Leave writes
			// ind, status and BROJ, and the grid and report find their columns by these names.
			string[] Colsb={"ind","IME","Iznos","BROJ","status","status2","IDIspl_stavke",
							   "SveUkupno","PotrošnjaHrane","PotpomoćOstali",
							   "Status1","RODJENJE","OIB","ISPLATNITIP","BOL","BO"};
			Data.AddTableColumns(isplate.Table,Colsb);

			radnik=new TRadnik();
			RadnikView=new DataView(radnik.Table);

			this.InitializeComponent();
    
			this.Text="Potvrda o primjanjima fizičkih osoba "+User.Naziv;
			helpProv.HelpNamespace=User.WebHelp+"forme/isplate/DrdPotvrda4.htm";
			// In January the default is the previous year, e.g. in January 2025 the field shows
			// 2024; from February on it shows the current year.
			if(DateTime.Now.Month>1)
			{
				fGodina.Value=DateTime.Now.Year;
			}
			else
			{
				fGodina.Value=DateTime.Now.Year-1;
			}
			dg.DataSource=Isplate;
			dg.AdjustWidth=3;
			dg.ColArray=new string[]{"ind","IME","Iznos","BROJ","SveUkupno","Iznos","PotrošnjaHrane","PotpomoćOstali","BOL","BO","RODJENJE"};
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.lab = new System.Windows.Forms.Label();
			this.Sporazum = new System.Windows.Forms.Panel();
			this.LabelIspl = new System.Windows.Forms.Label();
			this.Altetro = new System.Windows.Forms.Label();
			this.Stev = new System.Windows.Forms.Label();
			this.cbMat = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.helpProv = new System.Windows.Forms.HelpProvider();
			this.pbPotvrda = new PrintBtn();
			this.btnExit = new ExitBtn();
			this.dg = new myGridView();
			this.fGodina = new IntEdit();
			this.Sporazum.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
			this.SuspendLayout();
			// 
			// lab
			// 
			this.lab.Location = new System.Drawing.Point(56, 88);
			this.lab.Name = "lab";
			this.lab.Size = new System.Drawing.Size(4, 19);
			this.lab.TabIndex = 0;
			// 
			// Sporazum
			// 
			this.Sporazum.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Sporazum.Controls.Add(this.LabelIspl);
			this.Sporazum.Controls.Add(this.Altetro);
			this.Sporazum.Controls.Add(this.fGodina);
			this.Sporazum.Controls.Add(this.cbMat);
			this.Sporazum.Controls.Add(this.Stev);
			this.Sporazum.Location = new System.Drawing.Point(0, 0);
			this.Sporazum.Name = "Sporazum";
			this.Sporazum.Size = new System.Drawing.Size(1080, 97);
			this.Sporazum.TabIndex = 0;
			// 
			// LabelIspl
			// 
			this.LabelIspl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.LabelIspl.Location = new System.Drawing.Point(428, 6);
			this.LabelIspl.Name = "LabelIspl";
			this.LabelIspl.Size = new System.Drawing.Size(229, 24);
			this.LabelIspl.TabIndex = 0;
			this.LabelIspl.Text = "Potvrda o prim. fiz. osoba";
			this.LabelIspl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Altetro
			// 
			this.Altetro.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Altetro.Location = new System.Drawing.Point(387, 64);
			this.Altetro.Name = "Altetro";
			this.Altetro.Size = new System.Drawing.Size(79, 19);
			this.Altetro.TabIndex = 2;
			this.Altetro.Text = "Datum";
			// 
			// Stev
			// 
			this.Stev.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Stev.Location = new System.Drawing.Point(74, 34);
			this.Stev.Name = "Stev";
			this.Stev.Size = new System.Drawing.Size(942, 17);
			this.Stev.TabIndex = 1;
			this.Stev.Text = "Isplate";
			this.Stev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cbMat
			// 
			this.cbMat.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.cbMat.Location = new System.Drawing.Point(475, 60);
			this.cbMat.Name = "cbMat";
			this.cbMat.Size = new System.Drawing.Size(187, 27);
			this.cbMat.TabIndex = 1;
			this.cbMat.Leave += new System.EventHandler(this.cbMat_Leave);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(0, 412);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1080, 24);
			this.panel1.TabIndex = 9;
			// 
			// pbPotvrda
			// 
			this.pbPotvrda.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pbPotvrda.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.pbPotvrda.Location = new System.Drawing.Point(229, 452);
			this.pbPotvrda.Mod = 1;
			this.pbPotvrda.Name = "pbPotvrda";
			this.pbPotvrda.PreviewText = "Ispis";
			this.pbPotvrda.PrintText = "Pretpregled";
			this.pbPotvrda.Simplex = false;
			this.pbPotvrda.Size = new System.Drawing.Size(120, 30);
			this.pbPotvrda.TabIndex = 2;
			this.pbPotvrda.Text = "Ispis";
			this.pbPotvrda.Click += new System.EventHandler(this.pbPotvrda_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.btnExit.Location = new System.Drawing.Point(747, 453);
			this.btnExit.Name = "Izlaz";
			this.btnExit.Size = new System.Drawing.Size(120, 30);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "Izlaz";
			// 
			// dg
			// 
			this.dg.AdjustWidth = 0;
			this.dg.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.dg.ColArray = null;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dg.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dg.ColumnHeadersHeight = 26;
			this.dg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dg.DefaultCellStyle = dataGridViewCellStyle4;
			this.dg.EnableHeadersVisualStyles = false;
			this.dg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.dg.Location = new System.Drawing.Point(0, 96);
			this.dg.Name = "dg";
			this.dg.ReadOnly = true;
			this.dg.RowHeadersVisible = false;
			this.dg.RowHeadersWidth = 25;
			this.dg.RowTemplate.Height = 24;
			this.dg.Size = new System.Drawing.Size(1080, 316);
			this.dg.TabIndex = 1;
			this.dg.TabStop = false;
			// 
			// fGodina
			// 
			this.fGodina.Location = new System.Drawing.Point(807, 28);
			this.fGodina.MaxLength = 13;
			this.fGodina.Name = "fGodina";
			this.fGodina.Size = new System.Drawing.Size(45, 26);
			this.fGodina.TabIndex = 0;
			this.fGodina.TabStop = false;
			this.fGodina.Text = "0000";
			this.fGodina.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.fGodina.Leave += new System.EventHandler(this.fGodina_Leave);
			// 
			// DrdPotvrda4
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
			this.ClientSize = new System.Drawing.Size(1082, 507);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lab);
			this.Controls.Add(this.pbPotvrda);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.dg);
			this.Controls.Add(this.Sporazum);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Name = "DrdPotvrda4";
			this.helpProv.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Potvrda prihoda fiz.osoba - Uplatnica";
			this.Load += new System.EventHandler(this.DrdPotvrda4_Load);
			this.Sporazum.ResumeLayout(false);
			this.Sporazum.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
			this.ResumeLayout(false);

		}

		[STAThread]
		public static DialogResult Run()
		{
			DrdPotvrda4 frm = new DrdPotvrda4();
			return frm.ShowDialog();
		}

		private void DrdPotvrda4_Load(object sender, System.EventArgs e)
		{
			// Running the year handler here fills the recipient combo for the default year before
			// the user edits anything.
			fGodina_Leave(this,e);
			dg.SumEditBox(panel1);
		}


		private void fGodina_Leave(object sender, System.EventArgs e)
		{
			// Cleared before Fill so the new year's recipients replace the old list instead of
			// being appended to it.
			if(RadnikView.Count>0)
			{
				radnik.Table.Clear();
			}
			// The year bounds are its first and last day, e.g. 1.1.2024 and 31.12.2024, passed as
			// date parameters.
			Dat1=new DateTime(fGodina.Value,1,1);
			Dat2=new DateTime(fGodina.Value,12,31);
			System.Text.StringBuilder sb=new System.Text.StringBuilder("");
			// One row per recipient, grouped by id, name and address, with amounts split by
			// payment type: '19' gives NETTO, '10' SVEUKUPNO, '12' PotrošnjaHrane, any other
			// PotpomoćOstali, and type '17' rows joined as b give BOBEZ. Only payouts flagged
			// ZADNJI and OBRACUNATI and paid inside Dat1..Dat2 count, and recipients whose summed
			// UPLDOHODAK reaches 100000 are dropped.
			sb.Append(" select distinct a.IDRADNIK,a.PREZIME||' '||a.IME as PRIMATELJ,a.STANOVANJA||', '||a.MJESTO as STANOVANJA,");
			sb.Append(" max(a.BOL) as BOLORST,max(b.BO) as BOBEZ,");
			sb.Append(" (select FIRST 1 TELEFON FROM RADNICI_TEL WHERE IDRADNIK=a.IDRADNIK AND PREFERIRAN='1') as TEL,");
			sb.Append(" max(case when IDVRSTAIS='19' then UPLDOHODAK else null end) as NETTO,");
			sb.Append(" max(case when IDVRSTAIS='10' then UPLDOHODAK else null end) as SVEUKUPNO,");
			sb.Append(" max(case when IDVRSTAIS='12' then UPLDOHODAK else null end) as PotrošnjaHrane,");
			sb.Append(" max(case when IDVRSTAIS<>'12' and IDVRSTAIS<>'19' and IDVRSTAIS<>'10' then UPLDOHODAK else null end) as PotpomoćOstali");
			sb.Append(" from ISPLATE_STAVKE a");
			sb.Append(" left outer join ISPLATE_STAVKE b on a.idradnik=b.idradnik and b.IDVRSTAIS='17' and a.IDISPL=b.IDISPL");
			sb.Append(" join ISPLATE c on a.IDISPL=c.IDISPLATE");
			sb.Append(" where c.ZADNJI='1' and c.OBRACUNATI='1' and c.PLACANJE between @Dat1 and @Dat2 and a.PREZIME IS NOT NULL");
			sb.Append(" group by 1,2,3");
			sb.Append(" having sum(a.UPLDOHODAK)<100000");
			sb.Append(" order by 2");
			// The adapter's select command is reused; clearing the parameters first keeps repeated
			// year changes from piling up duplicates.
			FbCommand cmd=(FbCommand)radnik.Da.SelectCommand;
			cmd.CommandText=sb.ToString();
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("@Dat1",Dat1);
			cmd.Parameters.AddWithValue("@Dat2",Dat2);
			radnik.Da.Fill(radnik.Table);
			// The combo's selected index is used directly as an index into RadnikView in
			// cbMat_Leave.
			cbMat.DataSource=RadnikView;
			cbMat.DisplayMember="PRIMATELJ";
			cbMat.Focus();

		}

		private void cbMat_Leave(object sender, System.EventArgs e)
		{
			// Moving to the year field or the exit button skips the load, so changing year or
			// closing does not query the old selection.
			if(fGodina.Focused || btnExit.Focused)
			{
				return;
			}
			if(cbMat.SelectedIndex<0)
			{
				return;
			}
			row=RadnikView[cbMat.SelectedIndex];
			string cbP=row["IDRADNIK"].ToString();

			System.Text.StringBuilder sb=new System.Text.StringBuilder("");
			// Payment items of the chosen recipient in the year, grouped by every item column and
			// the payment date so sum(IZNOS) stays per item; ind, BROJ, status and status2 arrive
			// as placeholders filled in the loop below.
			sb.Append(" select ind=0,b.PREZIME ||' '||b.IME as IME,sum(a.IZNOS) as Iznos,");
			sb.Append(" '' as BROJ,'0' as status,'0' as status2,a.*,c.PLACANJE from ISPLATE_STAVKE a");
			sb.Append(" join RADNICI b on a.IDRADNIK=b.IDRADNIK");
			sb.Append(" join ISPLATE c on a.IDISPL=c.IDISPLATE");
			sb.Append(" where b.idradnik=@IdRadnik");
			sb.Append(" and c.ZADNJI='1' and c.OBRACUNATI='1' and c.PLACANJE between @Dat1 and @Dat2");
			sb.Append(" Group by 2,a.IDRADNIK,a.IDSMJEN,a.IDVRSTAIS,a.VRIJEDNOST,a.UPLACENO,a.TEKST,a.IDISPL,a.IDISPL_STAVKE,a.UPLDOHODAK,a.IDKOEF,c.PLACANJE");

			FbCommand cmd=(FbCommand)isplate.SelectCmnd;
			cmd.CommandText=sb.ToString();
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("@IdRadnik",cbP);
			cmd.Parameters.AddWithValue("@Dat1",Dat1);
			cmd.Parameters.AddWithValue("@Dat2",Dat2);
			if(isplate.Table.Rows.Count>0)
			{
				isplate.Table.Clear();
			}
			isplate.Da.Fill(isplate.Table);

			// With no items the grid stays empty and focus goes to the exit button.
			if(Isplate.Count==0)
			{
				Javi.Poruka(0,fGodina.Text+" nisu zadnje isplate !!!");
				btnExit.Focus();
				return;
			}

			dg.SumaryFieldFill(Isplate);

			for(int i=0;i<Isplate.Count;i++)
			{
				Isplate[i].BeginEdit();
				Isplate[i]["ind"]=(i+1);
				// SVEUKUPNO and NETTO are the recipient's year totals, empty when there is none.
				double iznos = Convert.ToDouble(row["SVEUKUPNO"] == DBNull.Value ? 0 : row["SVEUKUPNO"]);

				if (iznos > 0)
				{
					// status is NETTO as a percentage of SVEUKUPNO, e.g. 1000 and 700 give (1 -
					// 300/1000) * 100 = 70. Both come from the recipient row, so every item gets
					// the same value; with SVEUKUPNO zero or empty status keeps the query's '0'.
					Isplate[i]["status"] = ((1 - (iznos - Convert.ToDouble(row["NETTO"] == DBNull.Value ? 0 : row["NETTO"])) / iznos) * 100);
				}
				string adresa=MJopprim.GetNaziv(Isplate[i]["IDRADNIK"].ToString());
				// BROJ gets the text MJopprim.GetNaziv returns for the recipient's id, passed
				// through Udf.MaxLength with 80.
				Isplate[i]["BROJ"]=Udf.MaxLength(adresa, 80);
				Isplate[i].EndEdit();
			}
			// Puts the grid's current cell on the first column of the last item.
			dg.CurrentCell=dg[0,Isplate.Count-1];
			pbPotvrda.Focus(); 
		}

		private void pbPotvrda_Click(object sender, EventArgs e)
		{
			DrdPotvrda4Rep rep=new DrdPotvrda4Rep(this);
			// Preview or print, and the PDF file is written after either one.
			if(pbPotvrda.Mod == PrinterModEnum.Preview)
			{rep.Preview();}
			else
			{rep.Print();}
			rep.CreatePdfFile();
			cbMat.Focus();
		}
	}
}
