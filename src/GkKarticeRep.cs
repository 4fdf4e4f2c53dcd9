/*
 * Prints the ledger cards gathered in GkKartice.Kartice as one block per account. An optional
 * title page comes first. Each later page starts with the page header, the column header and the
 * hKonto band. Inside the row loop, a change of account code closes the previous account with
 * PageFooter and opens the next with hKonto. Every band is drawn only if it still fits above the
 * bottom margin, and rowsProcessed carries the position from page to page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;


namespace Altetro

{
  public class GkKarticeRep : StandardReport 
  {
    GkKartice frm; ReportBand hKonto; bool ttlPage; ReportBand ttlBand;
    public GkKarticeRep(GkKartice frm)
    {
      this.frm = frm;
      string filename = Const.reportFileNameKartice + frm.Pocetak.Text.Trim() + " - " + frm.Kraj.Text.Trim() + Const.reportExtention;
      PdfFilePath = Udf.GetArhivaDir( Const.report, frm.lGodina.Text ) + filename;
      dataView = frm.Kartice;
      
      //Defaults for PageHeader
      PageHeader.Height = 55; PageHeader.DrawBotton = true;
      this.Naslov.Text = Const.kartice + frm.lGodina.Text; this.Naslov.Top = 20;
      pNaslov.Text = Const.headerKonto; pNaslov.Alignment =2; pNaslov.IsData =1;
      pNaslov.Top=0; //kljuc
      PageHeader.Labels.RemoveAt (4); //Nema "Datum"a
      
      ttlBand = NaslovRep.Naslovnica(Const.titleKarticaGK, Const.titlePoslovnaGodina + frm.lGodina.Text, Landscape);// Form the title page band

      Columns = new String[] {"Datum@ŠK.GOD", "N1@NAZIV OPĆINE", "DAT@POLAZAK","SvotaUkupno@POLOŠKOLOVANJE", "SvotaUkupnoProslo@ZAVRŠETAK", "Članak@ČLANAK", "PRK@OSTALO"};
      
      //Defaults for PageFooter
      PageFooter.Labels.RemoveAt (0);
      PageFooter.Font = font10b;
      PageFooter.Height = 20;

      //Separator Label Band
      //--------------------------------------------------------------------
      hKonto = new ReportBand(); hKonto.Height = 40;  hKonto.DrawBotton = true;
      hKonto.Font = font12b;
      int[]  vX1 = new int[] {100, 15, 100, 20, 0,40, 300};
      String[] vs1 = new String[]{Const.upUKUPNO, "\""};
      hKonto.LabelsBlok(vs1, vX1, null,null );
     //--------------------------------------------------------------------
     }//GkKarticeRep

	  protected override void printDoc_BeginPrint
                (Object Sender, PrintEventArgs ev) {
     // Re-read at every print run, since printing clears it once the title page is out.
     ttlPage = frm.ttlPage;
    }

    protected override void printDoc_PrintPage
                (Object Sender, PrintPageEventArgs ev){
    if (ttlPage) {             //==========PRINT TITLE PAGE
      DrawBand(ttlBand, ev);
      ev.HasMorePages = true;
      ttlPage = false;
      return;
      }
    
    pageNo++;
    bandY = ev.MarginBounds.Top; int pgBrMax = ev.MarginBounds.Bottom;
    DrawBand(PageHeader,    ev); 
    DrawBand(ColumnHeader,  ev); 
    DrawBand(hKonto,        ev);
  
    // Account of the first row on this page; each row is compared against it to find where the
    // next account starts.
    string sifraKonta = dataView[rowsProcessed][Const.headerKonto].ToString ();//rbr knjizna
     for (int i = rowsProcessed; i <= rowsCount; i++) {
        rowPos = i; 
        if (sifraKonta != dataView[rowPos][Const.headerKonto].ToString ())
          { if (pgBrMax - bandY <= this.PageFooter.Height) break; 
            // PageFooter is drawn with rowPos stepped back to the last row of the finished
            // account, so any data it shows come from that row; rowPos is restored before
            // continuing.
            rowPos = rowPos - 1; 
            DrawBand (this.PageFooter, ev);
            rowPos = rowPos + 1; 
            // Without room for the new header plus one detail row, the page ends; the next page
            // still opens with hKonto, drawn after the column header.
            if (pgBrMax - bandY <= this.hKonto.Height + DetailBand.Height) break; 
            DrawBand(hKonto, ev);
            sifraKonta = dataView[rowPos][Const.headerKonto].ToString ();
          }
           
        if (pgBrMax - bandY <=   DetailBand.Height) break; 
        DrawBand(DetailBand,    ev); 
        rowsProcessed++; 
       }//foreach row

     // The last account's footer is drawn only on the final page, because the loop closes an
     // account only when it meets the next one.
     if (rowsProcessed > rowsCount) ev.HasMorePages = false; else ev.HasMorePages = true;
     if (!ev.HasMorePages) DrawBand(PageFooter, ev); 
   }//PrintPage
  }//Report
}
