using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Printing;

namespace Altetro
{
  /// <summary>
  /// Prints the ledger journal for the row range chosen on the GkDnevnik form, with an optional
  /// title page printed before the first data page.
  /// </summary>
  public class GkDnevnikRep : StandardReport
  {

    protected bool ttlPage; ReportBand ttlBand; GkDnevnik frm; //Boolean varijabla "true" ako je treba ispisati naslovnu stranu

       //==============================================
       //              PRINT DNEVNIK  
       //==============================================

    public GkDnevnikRep (GkDnevnik frm)
    {
    //Conctructor
      this.frm      = frm;
      
      //File Name
      string filename = Const.reportFileName + frm.Pocetak.Text+ " - " + frm.Kraj.Text + Const.reportExtention;
      // The archive folder depends on the school year, so the PDF name only needs the row range.
      PdfFilePath = Udf.GetArhivaDir( Const.report, frm.Godina.Text ) + filename;
      
      //Data
      dataView = frm.Gk;

      //Title Page
      this.Naslov.Text = Const.titleDnevnik;
      pNaslov.Text = Const.titleZaGodinu + frm.Godina.Text + Const.year;
      // Shifts both titles up by 20 and 30 so the header can shrink by 40 without clipping them.
      this.Naslov.Top -= 20; pNaslov.Top -= 30;//Pomjeramo naslove raster stranice malo bolje gore
      PageHeader.Height -=40;// Malo manje PageHeader

      // The title band is built once here, but whether it prints is decided again at each
      // BeginPrint.
      ttlBand = NaslovRep.Naslovnica(Naslov.Text, pNaslov.Text, Landscape);// Form the title page band

      //Column names
      ColumnHeader.Font = font10b;
      Columns = new String[] { "Redni@RBR", "KntTipDuguje@ŠK.GOD", "Datum@DATUM", "BrojKontrol@VRSTA POS.BROJ", "Opis@NAZIV OPĆINE", "KonDugSif@POLAZAK", "KonZadSif@POLOŠKOLOVANJE", "Avans@ZAVRŠETAK" };
      
    }

  protected override void printDoc_BeginPrint
                (Object Sender, PrintEventArgs ev) {
     // Read at BeginPrint so that each preview or print run sees the current checkbox state and
     // can print the title page again.
     ttlPage = !frm.prvaStrana.Checked;
    }
  
  protected override void printDoc_PrintPage
                (Object Sender, PrintPageEventArgs ev){
    // The title page takes a page of its own; returning with HasMorePages true makes the next
    // PrintPage call start the data.
    if (ttlPage) {             //==========PRINT TITLE PAGE
      DrawBand(ttlBand, ev);
      ev.HasMorePages = true;
      ttlPage = false;
      return;
      }

    bandY = ev.MarginBounds.Top;  //Dinamicki margine
    strFormat.FormatFlags = StringFormatFlags.NoWrap; //!Moze izaci izvan clanka
   //*******************************
   //Add Strana.Text         //custom
    pageNo = pageNo + 1;
    Strana.Text = "Strana " + pageNo.ToString();
   //******************************
    DrawBand(PageHeader, ev);
    // Remembers where the header ends so the raster lines start below it rather than at the top
    // margin.
    lineY = bandY; //linija iza Page Header 
    DrawBand(ColumnHeader, ev);
    if (idxBand) DrawBand(IndexBand, ev);
                 //***** Dodatni ColumnHeaderBand ********
    int y = ev.MarginBounds.Height - (PageFooter.Height + 4);
                 //Da se zadrzi prostora za PageFooter
    for (int i = rowsProcessed; i <= rowsCount; i++) {
       rowPos = i;
       DrawBand(DetailBand, ev);
       rowsProcessed = rowsProcessed + 1;
       // The last row ends the document even if space is left on the page.
       if (rowsProcessed > rowsCount) {ev.HasMorePages = false; break;}
       ev.HasMorePages = true;
       // The band is drawn before the check, so one row may run past y into the space kept for the
       // footer.
       if (bandY > y ) break;
    }
       if (drawRaster) DrawRasterLine(ev);
      //---------------------------------------
      if (ev.HasMorePages) DrawBand(PageFooter, ev);
      else {
	      // In this case the footer is drawn instead of the summary band, and nothing more follows
	      // it.
	      if (sumaryIdent) { DrawBand(PageFooter, ev); return;} 
		    DrawBand(SumaryBand, ev);
	    }
    }//PrintPage
  }//Report

}
