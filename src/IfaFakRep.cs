/*
 * Lays out and prints an invoice report for an IfaUpis form, and derives the PDF file path from
 * it. The constructor takes the form's lines (Racline) and invoice data (xRac, Porez) to build the
 * page header, the column header and the summary band with totals and signature.
 * printDoc_PrintPage is called once per page. It resumes at rowsProcessed and sizes each detail
 * row to fit its OPIS text. When a row ends past the footer line, it asks for another page, and
 * the last page ends with the summary. DrawRasterLine adds decorative framing only for one
 * specific User.Ime.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Data;

namespace Altetro
{
    public class IfaFakRep : StandardReport
    {
        private IfaUpis fIfa;
        DataRowView racun;

        public IfaFakRep(IfaUpis frm)
            : base()
        {
            fIfa = frm;
            drawRaster = true;
            // For example, cBox index 0 and Broj "125" give "ifa0_125" in the MojiRacuni archive
            // folder.
            string fileName = "ifa" + fIfa.cBox.SelectedIndex +
                              "_" + fIfa.Broj.TrimText ;

            PdfFilePath = Udf.GetArhivaDir("MojiRacuni\\") + fileName;
            SaveMod = 1;
            dataView = fIfa.Racline;
            racun = fIfa.Ifa[0];
            rowPos = 0;
            PageHeader.Labels.Clear();
            PageHeader.Height = 360;
            int labelH;

            // One specific User.Ime gets a four-line block of director, address, OIB and IBAN. All
            // others get the standard header with a frame drawn 5 units below it.
            if (User.Ime == "BLUE HERON")
            {
                int[] w = { 430, 0, 320, 22 };
                string[] sPodatci ={"Direktor: " + User.Direktor,
                                    User.Posta + ", "+User.Grad+", "+User.Ulica,
                                    "OIB: " + User.Oib,
                                    "IBAN:"+User.Iban};
                labelH = PageHeader.LabelsBlok(sPodatci, w, font12b);
            }
            else
            {
                labelH = myReport.Zaglavlje(PageHeader);
                PageHeader.DrawFrame(0, labelH + 5, bandW, 0);
            }

            myReport.KupacFakture(PageHeader, fIfa.xRac);
            myReport.RacunFaktureX(PageHeader, fIfa.xRac,"FAKTURA");

            ColumnHeader.Height = 35;
            ColumnHeader.Font = font12b;
            DetailBand.Height = 40;
            DetailBand.Font = font12;

            SumaryBand.Font = font12;
            Columns = new string[] { "RbStavke@RB", "Opis@NAZIV", "Iznos@ZA PLATITI" };
            // The return value is the y position after the totals; the signature goes 25 units
            // further down.
            int totalY = myReport.IznosFaktureX2(SumaryBand, fIfa.xRac, fIfa.Porez, bandW);
            totalY += 25;
            myReport.PotpisFakture(SumaryBand, bandW, totalY);

        }
        protected override void printDoc_PrintPage(object Sender, PrintPageEventArgs ev)
        {
            // Each page starts drawing at the top margin.
            bandY = ev.MarginBounds.Top;
            strFormat.FormatFlags = StringFormatFlags.NoWrap;	// bez ovoga treperi
            pageNo++;
            Strana.Text = "Stampa: " + pageNo;
            DrawBand(PageHeader, ev);
            lineY = bandY;
            DrawBand(ColumnHeader, ev);

            // Once bandY passes this position, no more rows go on this page.
            int footerPos = ev.MarginBounds.Height - (PageFooter.Height + 4);
            // The range is inclusive of rowsCount, and rowsProcessed carries over between calls,
            // so the next page resumes where this one stopped.
            for (int i = rowsProcessed; i <= rowsCount; i++)        // prodji kroz sve redove a print to je uslov za izlazak u if i break;
            {
                rowPos = i;
                String rowText = dataView[rowPos]["OPIS"].ToString();
                int visinaReda = DetailBand.Height;
                // Each line of OPIS separated by '\n' is measured on its own, since each may wrap
                // separately.
                string[] textArray = rowText.Split('\n');;
                ReportLabel opisLabel = DetailBand.Labels[1];
                SizeF sf = new SizeF(opisLabel.Width, opisLabel.Height);
                // The height is rebuilt from zero as a sum. For example, segments that wrap to 2
                // lines and 1 line at 20 units per line give 20*2 + 20 = 60.
                DetailBand.Height = 0;  //prije mjerenja(neka metoda to radi )
                for (int j = 0; j < textArray.Length; j++)
                {
                    int charactersFitted, linesFilled;          // number of OPIS's characters that can be printed within the layout width
                    using (StringFormat mjera = new StringFormat())
                        ev.Graphics.MeasureString(textArray[j], DetailBand.Font, sf, mjera,
                                               out charactersFitted, out linesFilled);// koliko redova zauzimaju
                    // Measuring without a layout size gives the height of one line, which is then
                    // multiplied by the number of wrapped lines.
                    int visina = (int)ev.Graphics.MeasureString(textArray[j], DetailBand.Font).Height;
                    visina *= linesFilled;
                    DetailBand.Height += visina;
                }

                // All cells of the row get the same height so their borders line up.
                foreach (ReportLabel r in DetailBand.Labels)  // da prosirem sve redove na novu visinu
                    r.Height = DetailBand.Height;

                DrawBand(DetailBand, ev);
                // Restores the default height so that the measurement for the next row starts from
                // it again.
                DetailBand.Height = visinaReda;  //vrati nazad normalnu visinu

                rowsProcessed++;
                // When the last row is drawn the loop ends; a summary that doesn't fit below it
                // goes on a page of its own.
                if (rowsProcessed > rowsCount)
                {
                    ev.HasMorePages = bandY + SumaryBand.Height > ev.MarginBounds.Bottom;
                    break;  //IZLAZ
                }

                // Rows remain, so another page is requested unless the summary branch above has
                // already decided.
                ev.HasMorePages = true;
                if (bandY > footerPos) { break; }  /// print na stranicu again
            }

            if (drawRaster)
            {
                DrawRasterLine(ev);
            }
            // A page with more to follow ends with the footer. The last page ends with the
            // summary, or with the footer when sumaryIdent is set, followed by DrawAutor.
            if (ev.HasMorePages)
            {  //nema transporta
               DrawBand(PageFooter, ev);
            }
            else
            {
                if (sumaryIdent)
                {
                    DrawBand(PageFooter, ev);
                }
                else
                {
                    DrawBand(SumaryBand, ev);
                }
                DrawAutor(ev);
            }
        }
        protected override void DrawRasterLine(PrintPageEventArgs ev)
        {
            // Only this User.Ime gets the decorative frame; for all others nothing is drawn.
            if (User.Ime == "BLUE HERON")
            {
                 /// Buba EYES Start
                int ydraw = printDoc.DefaultPageSettings.Margins.Top;
                int h = 12;  //debljina prevog i zelenog
                int arDist = 5;
                System.Drawing.SolidBrush greenBrush = new System.Drawing.SolidBrush(Color.LawnGreen);
                System.Drawing.SolidBrush yellowBrush = new System.Drawing.SolidBrush(Color.Yellow);
                System.Drawing.SolidBrush whiteBrush = new System.Drawing.SolidBrush(Color.White);

                // The container limits the rotation and translation to the ellipses, so later
                // drawing uses the normal coordinates.
                GraphicsContainer transform = ev.Graphics.BeginContainer(); // ojavica
                ev.Graphics.RotateTransform(-8, System.Drawing.Drawing2D.MatrixOrder.Append);
                ev.Graphics.TranslateTransform(bandX + 155, ydraw + 55, System.Drawing.Drawing2D.MatrixOrder.Append);
                // The second ellipse is 3 units smaller on each side, which leaves a green rim
                // around the yellow one.
                ev.Graphics.FillEllipse(greenBrush, new Rectangle(-125, -32, 250, 64));
                ev.Graphics.FillEllipse(yellowBrush, new Rectangle(-122, -29, 244, 58));
                ev.Graphics.EndContainer(transform);
                Font reportNameFont = new Font("Segoe UI", 30, FontStyle.Bold); // header sa prevodima
                strFormat.Alignment = StringAlignment.Center;

                Rectangle r = new Rectangle(bandX + 30, ydraw, 250, 22);
                ev.Graphics.DrawString("Blue Heron", font12b, myDrawBrush, r, strFormat);
                r = new Rectangle(bandX + 35, ydraw + 32, 250, 64);
                ev.Graphics.DrawString("BLUE HERON", reportNameFont, myDrawBrush, r, strFormat);
                ydraw += 95;

                // zelena
                ev.Graphics.FillRectangle(greenBrush, new Rectangle(bandX - 2 * arDist, ydraw + 30, arDist, 1150));
                // zuta
                ev.Graphics.FillRectangle(yellowBrush, new Rectangle(bandX - arDist, ydraw + 30 + h, arDist, 1150));
                // 1 ljeva strana
                ev.Graphics.FillPie(greenBrush, new Rectangle(bandX - 2 * arDist, ydraw, 60, 60), 150, 150);
                // Green and yellow quarter arcs with a white cut-out round off the top-left corner
                // where the vertical strips meet the horizontal bars.
                ev.Graphics.FillPie(yellowBrush, new Rectangle(bandX - arDist, ydraw + h, 60, 60), 150, 150);
                ev.Graphics.FillPie(whiteBrush, new Rectangle(bandX, ydraw + (2 * h), 60, 60), 160, 140);
                // Horizontal bars, one h (12) thick each, run 800 units across from the corner.
                ev.Graphics.FillRectangle(greenBrush, new Rectangle(bandX + 30 - 2 * arDist, ydraw, 800, h));
                ev.Graphics.FillRectangle(yellowBrush, new Rectangle(bandX + 30 - arDist, ydraw + h, 800, h));
                /// BUBA EYES End
                ydraw = 398;  // za Linijicu
                System.Drawing.Pen pen2 = new System.Drawing.Pen(Color.Black);//za liniju
                ev.Graphics.DrawLine(pen2, bandX, ydraw, bandX + bandW, ydraw);
                // The brushes, font and pen are created on each call, so they are released here.
                greenBrush.Dispose(); yellowBrush.Dispose(); whiteBrush.Dispose();
                reportNameFont.Dispose(); pen2.Dispose();
            }
        }
    }

}
