/*
 * Builds a landscape report of the selected recipient's payments from the form's data. The
 * constructor names the PDF after the recipient in the year's archive folder, binds dataView to
 * the form's Isplate view, and builds the header labels, columns and summary band. Each printed
 * page draws the page header, column header and index band, then up to 13 detail rows, then the
 * grid lines and signature lines, and ends with the footer, or with the summary band on the last
 * page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Altetro
{
	public class DrdPotvrda4Rep:StandardReport
	{
		private DrdPotvrda4 frm4;
    
        public DrdPotvrda4Rep(DrdPotvrda4 frm)
		{
			frm4=frm;

			//Name PDF file & folder
			string naziv="Potvrda_"+frm4.row["PRIMATELJ"].ToString();
			// Archive folder for "Uplate" and the year, plus "Potvrda_" and the recipient's name.
			PdfFilePath=Udf.GetArhivaDir("Uplate",frm4.fGodina.Text)+naziv;

			Landscape=true;
			idxBand=true;
			drawRaster=true;
			// Margins take left, right, top, bottom: 40, 80, 50 and 40.
			PrintMargins=new Margins(40,80,50,40);
			dataView=frm4.Isplate;
			SetupPage();
			SetupData();
		}

		private void SetupPage()
		{
			PageHeader.Font=font10;
			PageHeader.Labels.Clear();

			string Adresa=frm4.row["STANOVANJA"].ToString().Trim()+"\r\n"+frm4.row["TEL"].ToString()+"\r\n"+frm4.row["RODJENJE"].ToString();

			// X offsets and widths for the header label pairs, the payer's on the left and the
			// recipient's on the right; LabelsRow returns the y below them, which places the next block.
			int[] ax1={0,0,35,270,270,275,355};
			string[] a1={"ISPLATITELJ:",User.Naziv+"\n\r",
							"PRIMATELJ:",frm4.row["PRIMATELJ"].ToString()+"\n\r",
							"ADRESA:",User.Ulica+"\r\n"+User.Grad+"\n\r",
							"STANOVANJE:\r\nTEL/DATUM ROĐENJA:",Adresa+"\n\r",
							"OIB",User.Oib+"\n\r",
							"OIB",frm4.row["OIB"].ToString()+"\n\r"};

			int y1=PageHeader.LabelsRow(a1,ax1,font12bi,null);
			int[] ax={0,y1+20,500,25};
			string[] a={"ISPLATE(drd finan.):",frm4.fGodina.Text+"    g","KOJE SE SMATRAJU ISPLATOM PLAĆE IZ ĈL.13-15. PRAVILNIKA O SADRŽAJU I OBLIKU OBRASCA POTVRDE O PRIHODIMA KOJI SE SMATRAJU PLAĆOM IZ ČL.13-15."};        
			y1=PageHeader.LabelsBlok(a,ax,font12b,null);
			// The last header label is raised 15 and the header shortened by the same 15, closing
			// the gap under the block.
			PageHeader.Labels[PageHeader.Labels.Count-1].Top-=15;
			PageHeader.Height=y1-15;
		}

		void SetupData()
		{
			ColumnHeader.Height=67;
			ColumnHeader.Font=font8;
			DetailBand.Height=32;
			DetailBand.LabelMultiLine=true;

			sumaryH=35;
			SumaryBand.Font=font12b;
			// Each spec is split on '@' in DrawRasterLine, whose third part is the column width:
			// "ind=1@@5@C" splits into "ind=1", "", "5", "C", giving 5.
			Columns=new string[]{
									 "ind=1@@5@C","BROJ=2@@255@C","IME=1@@160@C","Iznos=1@@65@R",
									 "PotrošnjaHrane=1@@300@C","PotpomoćOstali=1@@300@C","Netto=1@@75@C","status=1@@75@C","status2=1@@65@C","RODJENJE=1@@65@C","BO=1@@65@C"
								 };

			// Label indexes 7 and 10 must exist in IndexBand, which these 11 columns provide for.
			IndexBand.Labels[7].Text="ZA ODRASLOG\nŠLANA \nobiteljskog    \ndomaćinstva    \ni neto plaća"; 
			IndexBand.Labels[10].Text="IZNOS U KM";

			ReportLabel ab=new ReportLabel("SISAK "+DateTime.Now.ToString("d/M/yyyy"),0);
			ab.Top=60;
			ab.Width=200;
			ab.Font=font12;

			SumaryBand.Labels.Add(ab);  
			SumaryBand.PotpisLine("Isplatitelj",700,90,300,20,font8,true);
		}

		protected override void printDoc_PrintPage(object Sender,PrintPageEventArgs ev)
		{
			// The top margin of the page
			bandY=ev.MarginBounds.Top;
			strFormat.FormatFlags=StringFormatFlags.NoWrap;

			pageNo++;
			Strana.Text="strana "+pageNo.ToString();
			// Start with the page header band
			DrawBand(PageHeader,ev);

			// Then the column header
			lineY=bandY;
			DrawBand(ColumnHeader,ev);

			if(idxBand){DrawBand(IndexBand,ev);}

			int rows=0;

			if(dataView.Count>0){ev.HasMorePages=true;}
			else{ev.HasMorePages=false;}

			for(int i=rowsProcessed;i<=rowsCount;i++)
			{
				rowPos=i;
				DrawBand(DetailBand,ev);
				rows++;
				rowsProcessed++;
				
				if(rowsProcessed>rowsCount)
				{
					ev.HasMorePages=false;
					break;
				}

				// rows reaches 13 after the thirteenth detail row, so a page holds at most 13
				// rows.
				if(rows>12)
				{
					break;
				}
			}  

			// Add a raster
			if(drawRaster){DrawRasterLine(ev);}
    
			// Pages that continue get the footer; the last page gets the summary band unless
			// sumaryIdent is set.
			if(ev.HasMorePages)
			{
				DrawBand(PageFooter,ev);
			}
			else
			{
				if(sumaryIdent)
				{
					DrawBand(PageFooter,ev);
				}
				else
				{
					DrawBand(SumaryBand,ev);
				}
			}
		}

		protected override void DrawRasterLine(PrintPageEventArgs ev)
		{
			//PotPisuje
			int _x=bandX;
			int _y=lineY;
			int _h=bandY;
			int potpis=ev.MarginBounds.Top+30;

			for(int i=0;i<3;i++)
			{
				ev.Graphics.DrawLine(pen,_x+267,potpis,_x+267+250,potpis);
				ev.Graphics.DrawLine(pen,_x+812,potpis,ev.MarginBounds.Right,potpis);
				potpis=potpis+35;
			}

			//Lines
			for(int i=0;i<Columns.Length;i++)
			{
				// Columns 1 and 2 get vertical lines ending at the last row; the others run
				// sumaryH further, into the summary area.
				if(i<1 || i>2)
				{
					_h=bandY+sumaryH;
				}
				else
				{
					_h=bandY;
				}
				string[] columns=Columns[i].Split('@');
				ev.Graphics.DrawLine(pen,_x,_y,_x,_h);
				_x=_x+Convert.ToInt32(columns[2]);
			}

			ev.Graphics.DrawLine(pen,_x,lineY,_x,_h);
			_x=bandX;
			_y=lineY+ColumnHeader.Height+IndexBand.Height;
			// Horizontal lines every DetailBand.Height from below the index band down to where the
			// summary area starts.
			while(_y<_h-sumaryH)
			{
				ev.Graphics.DrawLine(pen,_x,_y,_x+bandW,_y);
				_y=_y+DetailBand.Height;
			}
			ev.Graphics.DrawLine(pen,_x,_h,_x+bandW,_h);
		}
	}
}
