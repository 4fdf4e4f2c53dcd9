/*
 * Lets the user pick a school year and a range of accounts, then builds ledger card rows for
 * printing. Leaving the year box loads that year's accounts into tKonto and proposes the first and
 * last as the range. Leaving the panel filters that list to the range and calls makeCards, which
 * queries tGk once per account. Each posting is appended to header, seen through Kartice, with
 * running debit and credit totals. The print button then hands the form to GkKarticeRep, which
 * reads Kartice, the range texts and ttlPage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Drawing.Printing;

namespace Altetro
{
//==============================================
//              FORM Kartice  
//==============================================

	public class GkKartice : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		public  IntEdit lGodina;
		private PrintBtn prBtn;
		private ExitBtn ExitButton;
		public  System.Windows.Forms.TextBox Pocetak;
		public  System.Windows.Forms.TextBox Kraj;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ProgressBar progBar;

    /// <summary>
    /// tKonto holds the year's accounts and konto is its filterable view; tGk is refilled with one
    /// account's postings at a time; header collects the card rows exposed through the public
    /// Kartice view.
    /// </summary>
    TGk tGk; TKonto tKonto; DataView konto; DataTable header;
    public DataView Kartice; 
    /// <summary>
    /// uvjetOd and uvjetDo are the year conditions built in Panel1_Validate and spliced into every
    /// per-account query; cnt counts the accounts handled by the last makeCards run.
    /// </summary>
    string uvjetOd; string uvjetDo; int cnt;
    /// <summary>
    /// Set when the range starts at the first loaded account; GkKarticeRep reads it at the start of
    /// each print run to decide on a title page.
    /// </summary>
    public bool ttlPage;
    string TTLpocetak;
    
    //==============================================
    //              CONSTRUCTOR  
    //==============================================
		public GkKartice()
		{
			tGk = new TGk(); tKonto = new TKonto();
      konto = new DataView(tKonto.Table);
      header = new DataTable ();
      
        Data.AddTableColumns (header, 
          new String[] {"Razina","MjestoRod","PBr","N1","PRK","Datum","DAT","PolaznikID",
                        "Članak", "SvotaUkupno", "SvotaUkupnoProslo"});
      Kartice = new DataView(header);
			InitializeComponent();
      Text = Const.title + User.Naziv + Const.titleEnd ;
      helpProvider1.HelpNamespace = User.WebHelp + Const.webHelpKnjigaGlavna;
      prBtn.Enabled = User.Valid;
      // The year box starts at the year before the user's current one.
      lGodina .Value = User.Godina -1;
                                 
		}

     protected override void Dispose( bool disposing )
    {
      if( disposing ) {if (components != null) components.Dispose();}
      base.Dispose( disposing );
    }
          
  //==============================================
  //              FORM  
  //==============================================
  private void InitializeComponent()
		{
			this.prBtn = new PrintBtn ();this.ExitButton  = new ExitBtn();this.panel1 = new System.Windows.Forms.Panel();
			this.lGodina = new IntEdit();this.label1 = new System.Windows.Forms.Label();this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();this.label4 = new System.Windows.Forms.Label();this.Pocetak   = new System.Windows.Forms.TextBox();
      this.Kraj     = new System.Windows.Forms.TextBox();this.progBar   = new System.Windows.Forms.ProgressBar();this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.panel1.SuspendLayout();this.SuspendLayout();
			// 
			// PRbtn
			// 
			prBtn.BackColor = System.Drawing.Color.WhiteSmoke;prBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			prBtn.Location = new System.Drawing.Point(49, 164);prBtn.Mod = 1;prBtn.Name = "prBtn";prBtn.PreviewText = "cmdPreview";prBtn.PrintText = "cmdPrint";prBtn.Simplex = false;
			prBtn.Size = new System.Drawing.Size(120, 30);prBtn.TabIndex = 2;prBtn.Text = "cmdPreview"; prBtn.Click += new System.EventHandler(this.PRbtn_Click);
			//
			//ExitButton
			//
			ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;this.ExitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.ExitButton.Location = new System.Drawing.Point(268, 164);this.ExitButton.Name = "ExitButton";this.ExitButton.Size = new System.Drawing.Size(120, 30);this.ExitButton.TabIndex = 4;this.ExitButton.Text = "cmdClose";
			// 
			// panel1
			// 
			panel1.Controls.Add(this.lGodina);panel1.Controls.Add(this.label1);panel1.Controls.Add(this.label2);panel1.Controls.Add(this.label3);panel1.Controls.Add(this.label4);panel1.Controls.Add(this.Pocetak);
			panel1.Controls.Add(this.Kraj);
			panel1.Location = new System.Drawing.Point(0, 0);panel1.Name = "panel1";panel1.Size = new System.Drawing.Size(448, 136);panel1.TabIndex = 0;
      this.panel1.Leave += new System.EventHandler(Panel1_Validate);
			// 
			// lGodina
			// 
			lGodina.Location = new System.Drawing.Point(182, 25);lGodina.MaxLength = 13;lGodina.Name = "lGodina";lGodina.Size = new System.Drawing.Size(49, 26);
			lGodina.TabIndex = 0;lGodina.Text = "";lGodina.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;this.lGodina.Leave += new System.EventHandler(this.YearControl_Validate);
			//
			//label1
			//
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));label1.ForeColor = System.Drawing.Color.Navy;label1.Location = new System.Drawing.Point(2, 26);
			label1.Name = "label1";label1.Size = new System.Drawing.Size(445, 22);label1.TabIndex = 9;label1.Text = "Ispis kartica: školska godina";label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//label2
			//
			label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));label2.ForeColor = System.Drawing.Color.Navy;label2.Location = new System.Drawing.Point(2, 4);
			label2.Name = "label2";label2.Size = new System.Drawing.Size(445, 22);label2.TabIndex = 10;label2.Text = "Dnevnik glavna knjiga";label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//label3
			//
			label3.Location = new System.Drawing.Point(84, 65);label3.Name = "label3";label3.Size = new System.Drawing.Size(134, 19);label3.TabIndex = 11;label3.Text = "Redni broj od :";
			//
			//label4
			//
			label4.Location = new System.Drawing.Point(86, 102);label4.Name = "label4";label4.Size = new System.Drawing.Size(108, 19);label4.TabIndex = 12;label4.Text = "do :";
			//
			//Pocetak
			//
			Pocetak.Location = new System.Drawing.Point(244, 62);Pocetak.Name = "Pocetak";Pocetak.Size = new System.Drawing.Size(118, 26);Pocetak.TabIndex = 1;Pocetak.Text = "";Pocetak.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//Kraj
			//
			Kraj.Location = new System.Drawing.Point(244, 98);Kraj.Name = "Kraj";Kraj.Size = new System.Drawing.Size(118, 26);Kraj.TabIndex = 2;Kraj.Text = "";Kraj.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			// progBar
			//
 			 progBar.Location = new System.Drawing.Point(0, 137);progBar.Name = "progBar";progBar.Size = new System.Drawing.Size(448, 8);progBar.TabIndex = 5;
			// 
			// GkKartice
			// 
			AutoScaleBaseSize = new System.Drawing.Size(7, 19);ClientSize = new System.Drawing.Size(445, 214);this.Controls.Add(this.progBar);this.Controls.Add(this.ExitButton);this.Controls.Add(this.panel1);this.Controls.Add(this.prBtn);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "GkKartice";this.helpProvider1.SetShowHelp(this, true);this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;this.Text = "Ispis kartica I polugodište";
			this.panel1.ResumeLayout(false);this.ResumeLayout(false);
		}
  //==============================================
  //              METHODS  
  //==============================================

	[STAThread] public static DialogResult Run()
	{GkKartice form1 = new GkKartice(); return form1.ShowDialog();}

  private void YearControl_Validate(object sender, System.EventArgs e)
  {
     // Leaving toward the close button skips the database reload.
     if (ExitButton.Focused) return;
     // Unparsable text leaves godina at 0, and that 0 is what goes into the query.
     int godina; int.TryParse (lGodina.Text, out godina);
     StringBuilder sb = new StringBuilder (Const.queryKontaStart);
     sb.Append (Const.queryKontaExists);
     sb.Append (Const.queryGodinaPart + godina + Const.queryKontaExistsEnd);
     sb.Append (Const.queryEnd);                         
     tKonto.Da.SelectCommand.CommandText = sb.ToString ();
     // Fill adds to existing rows, so the old year's accounts are cleared first; the range filter
     // of an earlier Panel1_Validate is dropped so count, first and last cover the whole year.
     konto.RowFilter = "";
     if (konto.Count >0) tKonto.Table.Clear ();
     tKonto.Da.Fill(tKonto.Table);
     // With no accounts the range boxes keep their old values and focus returns to the year box.
     if (konto.Count==0) { Javi.Poruka(Const.noKnjizenjaStart + lGodina.Text + Const.noKnjizenjaEnd);
                           lGodina.Focus(); return; 
                         }
     // Remembered so Panel1_Validate can tell whether the chosen range starts at the first loaded
     // account.
     TTLpocetak = konto[0][Const.headerKonto].ToString (); //Prvi u knjizi
     Pocetak.Text = TTLpocetak;
     Kraj    .Text = konto[konto.Count-1][Const.headerKonto].ToString ();//Zadnji u knjizi
  }//YearControl_Validate
  
  //
  private void Panel1_Validate(object sender, System.EventArgs e)
  {
     if (ExitButton.Focused) return;
     // The comparison is plain text equality, so any other start value turns the title page off.
     if (Pocetak.Text == TTLpocetak) this.ttlPage = true; else this.ttlPage = false;
     int godina; int.TryParse (lGodina.Text, out godina);
     uvjetOd = Const.queryGodinaOd + godina;
     uvjetDo = Const.queryGodinaDo + godina;
     // The range texts go straight into the filter expression; from here on konto holds only
     // accounts in the interval, and makeCards walks exactly those.
     konto.RowFilter = Const.filterIntervalStart + Pocetak.Text 
         + Const.filterIntervalMid + Kraj.Text + Const.filterIntervalEnd;
     progBar.Maximum = konto.Count;
     makeCards();
     // Integer page estimate: card rows plus three per account, divided by 55, plus one; e.g. 100
     // rows over 10 accounts gives (100 + 30) / 55 + 1 = 3.
     int br = (Kartice.Count + cnt*3)/55 + 1;
     if (Kartice.Count > 0) Javi.Poruka(Const.brojStranicaStart + br + Const.brojStranicaEnd);
     else                   { Javi.Poruka(Const.noneData); Pocetak.Focus();}
     }//Panel1_Validate

 //Punjenje DatTable Kartice
 void makeCards()
 {
     // Rebuilt from scratch each time the panel is left, so repeated validation does not duplicate
     // cards.
     header.Clear (); cnt = 0;
     foreach (DataRowView drv in konto) 
     {
     cnt++;progBar.Value = cnt;
           string sifra = drv[Const.headerKonto].ToString ();
      StringBuilder sb = new StringBuilder (Const.queryRetStart);
      sb.Append (Const.queryRetPart);
      sb.Append (Const.queryRetKontaPart);
      sb.Append (Const.queryRetFrom + uvjetOd + Const.queryRetAnd + uvjetDo + Const.queryRetRangeEnd);
      // The account code fills both the debit and the credit condition, so the query returns
      // postings that touch the account on either side.
      sb.Append (Const.queryKontoDuguje + sifra + Const.queryKontoPotrazuje + sifra + Const.queryKontoEnd);
      sb.Append (Const.queryRetEnd);
      tGk.Da.SelectCommand.CommandText = sb.ToString ();
			// Cleared before Fill, which would otherwise append to the previous account's
			// postings.
			tGk.Table.Clear();
			tGk.Da.Fill(tGk.Table);
      // Totals restart for each account, and every card row stores the totals so far; e.g. a 100
      // debit then a 40 credit yields rows carrying (100, 0) and then (100, 40).
      double zbrojDuguje = 0; double zbrojPotrazuje = 0;
      foreach(DataRow dr in tGk.Table.Rows)
			   { double iznos = Convert.ToDouble (dr[Const.iznosKnjizenja]);
           DataRowView stavka = Kartice.AddNew();stavka.BeginEdit();
              stavka[Const.headerKonto]      = sifra;
              stavka[Const.headerNazivKonta] = drv[Const.headerNazivKonta]; 
              stavka[Const.headerBroj]       = dr[Const.headerBroj]; 
              stavka[Const.headerOpis]       = dr[Const.headerOpis]; 
              stavka[Const.headerDatum]      = dr[Const.headerDatum];
              stavka[Const.headerVrsta]      = dr[Const.headerVrsta];
              
           // A row may add to the debit total, the credit total or both, depending on which
           // column matches the account.
           if (dr[Const.headerKonto].ToString () == sifra) 
             { stavka[Const.headerDuguje] = iznos;  //Članak
              zbrojDuguje = zbrojDuguje + iznos; 
             }
           if (dr[Const.kontoPotrazuje].ToString () == sifra) 
             {
              stavka[Const.headerPotrazuje] = iznos;
              zbrojPotrazuje = zbrojPotrazuje + iznos; 
             }
              stavka[Const.headerZbrojDuguje]= zbrojDuguje;
              stavka[Const.headerZbrojPotrazuje]= zbrojPotrazuje;
           stavka.EndEdit();
            }
    }//foreach
 }

		private void PRbtn_Click(object sender, System.EventArgs e)
		{
      GkKarticeRep rep = new GkKarticeRep(this); //konstrukcija izvještaja
      // The PDF is written after either preview or print, from the same report object.
      if (prBtn.Mod == PrinterModEnum.Preview) rep.Preview(); else rep.Print(); //Print/preview
      rep.CreatePdfFile();
      ExitButton.Focus();
    }
  }//Form Kartice
}
