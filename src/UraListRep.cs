using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Altetro
{
    /// <summary> 
	/// Formular Uradbeni zapisnik
	/// </summary>
	public class UraListRep : BookReport
	{
        /// <summary>
        /// The list form supplies the dates, the selected kind, the data view and the grid column
        /// order.
        /// </summary>
        UraList Rform;
		public UraListRep(UraList Rform) : base()
		{
			this.Rform = Rform;
            Naslov.Text = "UH definiranog razloga";
            Naslov.Top = 2;
            // Text is in dd.MM.yyyy form, so Substring(6) gives the year.
            string godina = Rform.ZaDat.Text.Substring(6);
            pNaslov.Text = Rform.cBox.Text + " razdoblje " + godina + ".";
            string ime = "uradbenizapisnik" + pNaslov.Text;
            PdfFilePath = Udf.GetArhivaDir("DokRbz", godina) + ime;
            // A range that starts on 1 January turns on the title page.
            if (Rform.PoDat.Text.Substring(0, 5) == "01.01")
                ttlPage = true;

            // The default title and year archive folder apply only when the range ends on 31
            // December; any other end date puts the date range in the title and the file name, and
            // saves to the general DokRbz folder.
            if (Rform.ZaDat.Text.Substring(0, 5) != "31.12")
			{
                pNaslov.Text = Rform.cBox.Text + " za razdoblje " + Rform.PoDat.Text + " - " + Rform.ZaDat.Text;
                ime = "uradbenizapisnik" + pNaslov.Text;
                PdfFilePath = Udf.GetArhivaDir("DokRbz") + ime;
			}
			pNaslov.Top = 24;
			dataView = Rform.Ura;
			prvaStranica = NaslovRep.Naslovnica(Naslov.Text, pNaslov.Text, Landscape);          
			// Report columns follow the grid's ColArray, so the header captions below are matched
			// to that order by position.
			Columns = Rform.Grid.ColArray;

			ColumnHeaderSeting();
		}
//============================================================================================		
		public void ColumnHeaderSeting()        
		{
			// The 16 captions match ColumnHeader.Labels 0–15 by position.
			string[] captions = { "Red.", "Klasa", "Urbroj",  "Dat.Knj.","Knjiga", "R.B.   ", "Dat.usvaj", "R.b. dok", "Predmet",  "Podacii o plac",
                                    "Dug", "KAR", "Dug", "KAR", "Dug", "KAR" };	
            ColumnHeader.Font = new Font("Lucida Console", 6, FontStyle.Regular);
			int start =0;
            int pstart = start;
			int subStart = 0;
			int top = 0;
					
			// start holds the running x of the current column; pstart marks where a top-row group
			// begins and subStart where a second-row group begins, and top is the top offset of the
			// current column's caption: 0, 16 or 32.
			for(int i=0;i<16;i++)				
			{
				ReportLabel ReL = ColumnHeader.Labels[i];
				ReL.Text = captions[i];
				//........... Brojevi kolona
				switch(i)
				{
					case 1:
						pstart = start;		
						top =16;		
						break;
					case 3:
					{
						ReportLabel rLabel = new ReportLabel(" Knjigovodstveni dokument", 1);
						// Group labels are drawn when the loop reaches the column after the group,
						// so start - pstart is the width of the columns already passed.
						rLabel.Frame = new Rectangle(pstart, 0, start - pstart, top);
						rLabel.DrawFrame = true;	
						ColumnHeader.Labels.Add(rLabel);	
						pstart = start;
						break;
					}						
					case 5:
						top = 32;	
						subStart=start;
						break;
					case 8:
					{
						ReportLabel rLabel = new ReportLabel(" URBROJ", 1);                       
						rLabel.Frame = new Rectangle(subStart, 16, start - subStart, 16);	
						rLabel.DrawFrame = true;	
						ColumnHeader.Labels.Add(rLabel);	
						top = 16;
						break;
					}
					case 9:
					{
						ReportLabel rLabel = new ReportLabel(" Razdoblje", 1);	
						rLabel.Frame = new Rectangle(pstart, 0, start - pstart, 16);	
						rLabel.DrawFrame = true;
						ColumnHeader.Labels.Add(rLabel);	
						pstart = start;
						top = 16;
						break;
					}
					case 10:					
						subStart = start;
						top = 32;
						break;
					case 12:
					{
						ReportLabel rLabel = new ReportLabel("Datum", 1);
						rLabel.Frame = new Rectangle(subStart, 16, start - subStart, 16);		
						rLabel.DrawFrame = true;	
						ColumnHeader.Labels.Add(rLabel);
						subStart = start;
						break;
					}
					case 14:
					{
						ReportLabel rLabel = new ReportLabel("Broj", 1);
						rLabel.Frame = new Rectangle(subStart, 16, start - subStart, 16);	
						rLabel.DrawFrame = true;
						ColumnHeader.Labels.Add(rLabel);
						subStart = start;						
						break;
					}
					case 15:
					{
						ReportLabel rLabel = new ReportLabel("Iznos", 1);
						// The last groups run to the band edge (bandW) instead of ending at a
						// column boundary.
						rLabel.Frame = new Rectangle(subStart, 16, bandW-subStart, 16);
						rLabel.DrawFrame = true;
						ColumnHeader.Labels.Add(rLabel);	
						
						ReportLabel rLabel1 = new ReportLabel(" Iznos na KAR", 1);
                        rLabel1.Frame = new Rectangle(pstart, 0, bandW-pstart, 16);
						rLabel1.DrawFrame = true;
						ColumnHeader.Labels.Add(rLabel1);						
						break;
					}					
				}
				// Captions under a group are pushed down by top and made shorter by the same amount
				// so their bottoms line up.
				ReL.Top = top;
				ReL.Height = ColumnHeader.Height - top;	
				
				start = start + ReL.Width;				
			}
			IndexBand.Font = new Font("Lucida Console", 7, FontStyle.Regular);
			IndexBand.Labels[9].Text = " Ostali podaci";			
		}
//========================================================================================
		//.......... Labela, Raster
		protected override void DrawRasterLine(PrintPageEventArgs ev) 
		{
			int start = ev.MarginBounds.Left;
			int finish = bandY;
			// Header levels are 16 units apart, matching the 16 and 32 offsets used in
			// ColumnHeaderSeting.
			int rScale = 16;     // Scale
			int y1 = lineY;
			int y2 = finish - PageFooter.Height;

			//povucis borderLeft
			ev.Graphics.DrawLine(pen, start, y1, start, y2);

            using (Font font = new Font("Lucida Console", 7, FontStyle.Italic))
			DrawLabel(DateTime.Now.ToString("dd.MM.yyyy"), start, finish + PageFooter.Height - 10, 50, 10, font, ev);

			// Draws the line before each of the 16 columns; each case moves the line's top or
			// bottom to fit the header group it crosses.
			for(int i =1; i<17; i++)
			{
				ReportLabel ReL = ColumnHeader.Labels[i-1];
				switch(i)
				{
					case 1:
						y1 = y1 + rScale;		// granica poslije broja retka
						y2 = finish + PageFooter.Height;
						break;
					case 2:
						y2 = finish;		// granica poslije naslova
						break;
					case 6:
						y1 = y1 + rScale;		// granica poslije naslova "Promet na ....  za"
						y2 = finish + PageFooter.Height;
						break;
					case 10:
						y1 = y1 - rScale;		// granica po cijelom naslovu "Podaci ..."
						break;

					case 12:
						y1 = y1 + rScale;		// granica ispod naslova "urbroj .."....
						break;
				}
				ev.Graphics.DrawLine(pen, start, y1, start, y2);		
				start = start + ReL.Width;
			}
			// The right border always starts at lineY, no matter how high the last column line
			// began.
			ev.Graphics.DrawLine(pen, start, lineY, start, y2);
		}
	}
}
