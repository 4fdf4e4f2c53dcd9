using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Altetro
{
	/// <summary>
	/// Izvještaj po trakama nad dataView: zaglavlje stranice, zaglavlje stupaca, redovi, podnožje
	/// (prijenos) i zbroj na kraju. Postavljanje Columns odmah slaže labele stupaca.
	/// </summary>
	public class StandardReport
	{
		public PrintDocument printDoc;
		public DataView dataView;
		public ReportLabel Naslov, pNaslov;

		protected ReportLabel Strana;
		protected string PdfFilePath;
		protected ReportBand PageHeader, ColumnHeader, IndexBand, DetailBand, PageFooter, SumaryBand;
		protected int bandY, lineY, pageNo, rowPos, rowsProcessed, rowsCount, sumaryH, controlCol, SaveMod, FontSiz;
		// Zbrojevi (IsData 2) idu od reda sumOd do rowPos.
		protected int sumOd;
		protected bool drawRaster, idxBand, sumaryIdent;
		protected StringFormat strFormat;
		protected Pen pen;
		protected Brush myDrawBrush;
		protected Font font8, font10, font10b, font12, font12b, font12bi;

		string[] columns;
		string[] kolIme;
		int[] kolX, kolW;
		bool[] kolZbroj;
		const int Dpi = 150;

		public StandardReport()
		{
			printDoc = new Dokument();
			// Pocetak is subscribed first, so the counters are reset before printDoc_BeginPrint
			// and before any handlers that subclasses add.
			printDoc.BeginPrint += new PrintEventHandler(Pocetak);
			printDoc.BeginPrint += new PrintEventHandler(printDoc_BeginPrint);
			printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
			// Margins are in 1/100 inch, so this is half an inch on each side.
			PrintMargins = new Margins(50, 50, 50, 50);

			FontSiz = 10;
			font8 = new Font("Microsoft Sans Serif", 8);
			font10 = new Font("Microsoft Sans Serif", 10);
			font10b = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			font12 = new Font("Microsoft Sans Serif", 12);
			font12b = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			font12bi = new Font("Microsoft Sans Serif", 12, FontStyle.Bold | FontStyle.Italic);
			strFormat = new StringFormat();
			pen = new Pen(Color.Black);
			myDrawBrush = new SolidBrush(Color.Black);

			PageHeader = Traka(85, font10);
			ColumnHeader = Traka(22, font10b);
			ColumnHeader.DrawBotton = true;
			IndexBand = Traka(14, font8);
			IndexBand.DrawBotton = true;
			DetailBand = Traka(18, font10);
			PageFooter = Traka(20, font10b);
			SumaryBand = Traka(25, font10b);
			sumaryH = 25;

			Naslov = Labela("", 25, font12b, ContentAlignment.TopCenter);
			pNaslov = Labela("", 50, font10, ContentAlignment.TopCenter);
			Strana = Labela("", 0, font8, ContentAlignment.TopRight);
			PageHeader.Labels.Add(Naslov);
			PageHeader.Labels.Add(pNaslov);
			PageHeader.Labels.Add(Strana);
			PageHeader.Labels.Add(Labela(User.Naziv, 0, font8, ContentAlignment.TopLeft));
			PageHeader.Labels.Add(Labela(DateTime.Now.ToString("dd.MM.yyyy"), 14, font8, ContentAlignment.TopRight));
		}

		public string[] Columns
		{
			get { return columns; }
			set
			{
				// Raspored reads dataView and bandW, so dataView and Landscape must be set before
				// Columns.
				columns = value;
				Raspored();
			}
		}

		protected bool Landscape
		{
			get { return printDoc.DefaultPageSettings.Landscape; }
			set { printDoc.DefaultPageSettings.Landscape = value; }
		}

		protected Margins PrintMargins
		{
			get { return printDoc.DefaultPageSettings.Margins; }
			set { printDoc.DefaultPageSettings.Margins = value; }
		}

		protected int bandX
		{
			get { return PrintMargins.Left; }
		}

		/// <summary>
		/// Širina ispisa između lijeve i desne margine.
		/// </summary>
		protected int bandW
		{
			// For example, paper 827 wide with margins of 50 and 50 leaves 727.
			get { return Stranica().Width - PrintMargins.Left - PrintMargins.Right; }
		}

		public void Preview()
		{
			PrintPreviewDialog dlg = new PrintPreviewDialog();
			dlg.Document = printDoc;
			dlg.WindowState = FormWindowState.Maximized;
			dlg.ShowDialog();
		}

		/// <summary>
		/// Ispis na zadani pisač. Stranice se iscrtaju u slike kao za PDF, jer Mono na pisaču krivo
		/// smješta tekst.
		/// </summary>
		public void Print()
		{
			// A second PrintDocument drives printDoc's own handlers through Dokument and shares
			// its page settings, so it prints the same pages the PDF gets.
			PrintDocument ispis = new PrintDocument();
			ispis.DocumentName = printDoc.DocumentName;
			ispis.DefaultPageSettings = printDoc.DefaultPageSettings;
			ispis.BeginPrint += delegate(object s, PrintEventArgs e) { ((Dokument)printDoc).Pocni(e); };
			ispis.PrintPage += delegate(object s, PrintPageEventArgs e)
			{
				bool dalje;
				using (Bitmap bmp = Slika(out dalje))
					e.Graphics.DrawImage(bmp, -e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY, e.PageBounds.Width, e.PageBounds.Height);
				e.HasMorePages = dalje;
			};
			ispis.EndPrint += delegate(object s, PrintEventArgs e) { ((Dokument)printDoc).Kraj(e); };
			ispis.Print();
		}

		/// <summary>
		/// Iscrtava iste stranice još jednom u slike i sprema ih kao PDF (JPEG po stranici).
		/// </summary>
		public string CreatePdfFile()
		{
			string put = PdfFilePath;
			if (!put.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) put += ".pdf";
			List<byte[]> slike = new List<byte[]>();
			PrintEventArgs pe = new PrintEventArgs();
			((Dokument)printDoc).Pocni(pe);
			bool dalje = true;
			while (dalje)
			{
				using (Bitmap bmp = Slika(out dalje))
				{
					MemoryStream ms = new MemoryStream();
					bmp.Save(ms, ImageFormat.Jpeg);
					slike.Add(ms.ToArray());
				}
			}
			((Dokument)printDoc).Kraj(pe);
			Rectangle papir = Stranica();
			// Pixels are at 150 dpi and points at 72 per inch. Paper 827 × 1169 gives 1240 × 1753
			// px and 595 × 841 pt, after integer division.
			PdfZapis(put, slike, papir.Width * Dpi / 100, papir.Height * Dpi / 100, papir.Width * 72 / 100, papir.Height * 72 / 100);
			return put;
		}

		/// <summary>
		/// Sljedeća stranica izvještaja kao slika; dalje kaže ima li još stranica.
		/// </summary>
		Bitmap Slika(out bool dalje)
		{
			Rectangle papir = Stranica();
			Margins m = PrintMargins;
			Bitmap bmp = new Bitmap(papir.Width * Dpi / 100, papir.Height * Dpi / 100);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// Jedinica 1/100 inča, kao kod pisača.
				g.PageUnit = GraphicsUnit.Pixel;
				g.ScaleTransform(Dpi / 100f, Dpi / 100f);
				// Built like a printer's MarginBounds, so printDoc_PrintPage lays out the image as
				// it would a printed page.
				Rectangle margine = new Rectangle(m.Left, m.Top, papir.Width - m.Left - m.Right, papir.Height - m.Top - m.Bottom);
				PrintPageEventArgs e = new PrintPageEventArgs(g, margine, papir, printDoc.DefaultPageSettings);
				((Dokument)printDoc).Stranica(e);
				dalje = e.HasMorePages;
			}
			return bmp;
		}

		void Pocetak(object sender, PrintEventArgs e)
		{
			pageNo = 0;
			rowsProcessed = 0;
			rowPos = 0;
			sumOd = 0;
			// The index of the last row. It is -1 with no view or no rows, so the row loop does
			// nothing.
			rowsCount = dataView == null ? -1 : dataView.Count - 1;
			bandY = PrintMargins.Top;
			Strana.Text = "";
		}

		protected virtual void printDoc_BeginPrint(object Sender, PrintEventArgs ev)
		{
		}

		protected virtual void printDoc_PrintPage(object Sender, PrintPageEventArgs ev)
		{
			bandY = ev.MarginBounds.Top;
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			pageNo++;
			Strana.Text = "Strana " + pageNo;
			DrawBand(PageHeader, ev);
			// Raster lines start below the page header.
			lineY = bandY;
			DrawBand(ColumnHeader, ev);
			if (idxBand) DrawBand(IndexBand, ev);

			// Room for the footer is kept on every page.
			int kraj = ev.MarginBounds.Bottom - PageFooter.Height;
			int redova = 0;
			ev.HasMorePages = false;
			for (int i = rowsProcessed; i <= rowsCount; i++)
			{
				rowPos = i;
				// A page always takes at least one row, even one taller than the space left, so
				// printing cannot stall on empty pages.
				if (redova > 0 && bandY + RowHeight() > kraj)
				{
					ev.HasMorePages = true;
					break;
				}
				DrawRow(ev);
				rowsProcessed++;
				redova++;
			}
			// Points back to the last drawn row, so the carry-over in the footer and the summary
			// include it.
			rowPos = rowsProcessed - 1;
			// Zbroj koji ne stane ispod zadnjih redova ide na svoju stranicu.
			if (!ev.HasMorePages && redova > 0 && bandY + SumaryBand.Height > ev.MarginBounds.Bottom)
				ev.HasMorePages = true;

			if (drawRaster) DrawRasterLine(ev);
			// With sumaryIdent the footer replaces the summary on the last page too.
			if (ev.HasMorePages || sumaryIdent) DrawBand(PageFooter, ev);
			else DrawBand(SumaryBand, ev);
		}

		/// <summary>
		/// Visina koju treba red rowPos.
		/// </summary>
		protected virtual int RowHeight()
		{
			return DetailBand.Height;
		}

		protected virtual void DrawRow(PrintPageEventArgs ev)
		{
			DrawBand(DetailBand, ev);
		}

		/// <summary>
		/// Okomite crte stupaca od zaglavlja stupaca do zadnjeg reda.
		/// </summary>
		protected virtual void DrawRasterLine(PrintPageEventArgs ev)
		{
			foreach (int x in kolX)
				ev.Graphics.DrawLine(pen, bandX + x, lineY, bandX + x, bandY);
			ev.Graphics.DrawLine(pen, bandX, bandY, bandX + kolX[kolX.Length - 1], bandY);
		}

		/// <summary>
		/// Crta traku na bandY i pomiče bandY za visinu trake.
		/// </summary>
		protected void DrawBand(ReportBand band, PrintPageEventArgs ev)
		{
			int x = bandX;
			foreach (Rectangle r in band.Okviri)
			{
				// A frame with zero height is drawn as a horizontal line.
				if (r.Height == 0) ev.Graphics.DrawLine(pen, x + r.Left, bandY + r.Top, x + r.Right, bandY + r.Top);
				else ev.Graphics.DrawRectangle(pen, x + r.Left, bandY + r.Top, r.Width, r.Height);
			}
			foreach (ReportLabel l in band.Labels)
			{
				Font f = l.Font ?? band.Font ?? font10;
				Rectangle r;
				if (l.DrawFrame)
				{
					r = l.Frame;
					r.Offset(x, bandY);
					ev.Graphics.DrawRectangle(pen, r);
				}
				else
				{
					int w = l.Width > 0 ? l.Width : bandW - l.Left;
					// Without its own height, a label fills the band below its top, but never less
					// than one line of its font.
					int h = l.Height > 0 ? l.Height : Math.Max(band.Height - l.Top, (int)f.GetHeight(100) + 2);
					r = new Rectangle(x + l.Left, bandY + l.Top, w, h);
				}
				int a = (int)l.Alignment.Value;
				// Bits follow ContentAlignment: 0x222 is the centre column (TopCenter,
				// MiddleCenter, BottomCenter) and 0x444 the right one. 0x070 is the middle row and
				// 0x700 the bottom one.
				strFormat.Alignment = (a & 0x222) != 0 ? StringAlignment.Center : (a & 0x444) != 0 ? StringAlignment.Far : StringAlignment.Near;
				strFormat.LineAlignment = (a & 0x070) != 0 ? StringAlignment.Center : (a & 0x700) != 0 ? StringAlignment.Far : StringAlignment.Near;
				strFormat.FormatFlags = band.LabelMultiLine ? 0 : StringFormatFlags.NoWrap;
				ev.Graphics.DrawString(Vrijednost(l), f, myDrawBrush, r, strFormat);
			}
			bandY += band.Height;
			if (band.DrawBotton) ev.Graphics.DrawLine(pen, x, bandY, x + bandW, bandY);
		}

		protected void DrawLabel(string text, int x, int y, int w, int h, Font f, PrintPageEventArgs ev)
		{
			ev.Graphics.DrawString(text, f, myDrawBrush, new Rectangle(x, y, w, h), strFormat);
		}

		/// <summary>
		/// Ime programa ispod donje margine.
		/// </summary>
		protected void DrawAutor(PrintPageEventArgs ev)
		{
			ev.Graphics.DrawString(User.ImePrograma, font8, myDrawBrush, ev.MarginBounds.Left, ev.MarginBounds.Bottom + 5);
		}

		/// <summary>
		/// Dodaje traci naslov (Labels[0]) lijevo od prvog brojčanog stupca i od njega dalje labelu
		/// ispod svakog stupca: zbroj za brojčane, praznu za ostale. Vraća broj zbrojeva.
		/// </summary>
		protected int Sume(ReportBand band, string naslov)
		{
			// Every call adds labels, so the band must be cleared first.
			ReportLabel cap = new ReportLabel("", (int)ContentAlignment.TopRight);
			band.Labels.Add(cap);
			int n = 0;
			for (int i = 0; i < kolIme.Length; i++)
			{
				// Columns before the first summed one get no label.
				if (n == 0 && !kolZbroj[i]) continue;
				if (n == 0)
				{
					cap.Text = naslov;
					// The caption ends 4 before the first summed column and is up to 150 wide,
					// clipped at the band's left edge.
					cap.Left = Math.Max(kolX[i] - 150, 0);
					cap.Width = kolX[i] - cap.Left - 4;
				}
				ReportLabel l = new ReportLabel(kolZbroj[i] ? kolIme[i] : "", (int)ContentAlignment.TopRight);
				l.Left = kolX[i];
				l.Width = kolW[i] - 2;
				l.IsData = kolZbroj[i] ? 2 : 0;
				band.Labels.Add(l);
				if (kolZbroj[i]) n++;
			}
			return n;
		}

		/// <summary>
		/// Stupci: ime, ili "IME=n@naslov@širina@poravnanje" (L, C, R). Stupci bez širine dijele
		/// ostatak širine, tekstualni dvostruko, a svaki je barem širok kao njegova najšira vrijednost.
		/// </summary>
		void Raspored()
		{
			int n = columns.Length;
			string[] naslov = new string[n];
			LabelAlignment[] por = new LabelAlignment[n];
			kolIme = new string[n];
			kolX = new int[n + 1];
			kolW = new int[n];
			kolZbroj = new bool[n];
			bool[] podatak = new bool[n];
			int[] treba = new int[n], sNaslovom = new int[n];
			int slobodno = bandW, udjela = 0, ukupno = 0, ukupnoSNaslovom = 0;
			for (int i = 0; i < n; i++)
			{
				string[] p = columns[i].Split('@');
				// Anything after "=" in the name part is ignored.
				kolIme[i] = p[0].Split('=')[0];
				naslov[i] = p.Length > 1 && p[1] != "" ? p[1] : kolIme[i];
				DataColumn dc = dataView != null && dataView.Table.Columns.Contains(kolIme[i]) ? dataView.Table.Columns[kolIme[i]] : null;
				podatak[i] = dataView == null || dc != null;
				TypeCode tip = dc == null ? TypeCode.String : Type.GetTypeCode(dc.DataType);
				if (dc != null && p.Length == 1) naslov[i] = dc.Caption;
				// Only Single, Double and Decimal columns are summed. Integer columns are
				// right-aligned but not summed.
				kolZbroj[i] = tip >= TypeCode.Single && tip <= TypeCode.Decimal;
				por[i] = tip >= TypeCode.Int16 && tip <= TypeCode.Decimal ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
				if (p.Length > 3 && p[p.Length - 1].Length == 1)
					por[i] = p[p.Length - 1] == "C" ? ContentAlignment.TopCenter : p[p.Length - 1] == "R" ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
				if (p.Length > 2)
				{
					// A numeric fourth part replaces the third as the width. "Iznos=1@Iznos@150@R"
					// gives width 150, right-aligned.
					if (p.Length < 4 || !int.TryParse(p[3], out kolW[i])) kolW[i] = Convert.ToInt32(p[2]);
					slobodno -= kolW[i];
				}
				else
				{
					// A negative width marks a share of the free width: 2 for text columns, 1 for
					// the others.
					kolW[i] = -(tip == TypeCode.String ? 2 : 1);
					udjela -= kolW[i];
					if (dc != null) treba[i] = Sirina(kolIme[i], kolZbroj[i]);
					ukupno += treba[i];
					ukupnoSNaslovom += sNaslovom[i] = Math.Max(treba[i], Sirina(naslov[i]));
				}
			}
			// Naslovi stupaca stanu cijeli kad ima mjesta i za njih.
			if (ukupnoSNaslovom <= slobodno) treba = sNaslovom;
			// Kad sve ne stane, tekst se reže zdesna, a brojevi i datumi ostaju cijeli.
			if (ukupno > slobodno)
				for (int i = 0; i < n; i++) if (kolW[i] == -2) treba[i] = 0;
			// A column whose share is less than its need takes its need and leaves the sharing.
			// This repeats because the other shares then shrink. Example: with 600 free and shares
			// of 2 for text and 1 for a number, the number needs 250 but would get 200. It takes
			// 250 and the text gets 350.
			for (bool opet = true; opet; )
			{
				opet = false;
				for (int i = 0; i < n; i++)
					if (kolW[i] < 0 && slobodno * -kolW[i] / udjela < treba[i])
					{
						udjela += kolW[i];
						slobodno -= kolW[i] = treba[i];
						opet = true;
					}
			}
			for (int i = 0; i < n; i++)
			{
				// Integer division can leave a few units unused at the right edge.
				if (kolW[i] < 0) kolW[i] = slobodno * -kolW[i] / udjela;
				kolX[i + 1] = kolX[i] + kolW[i];
			}

			ColumnHeader.Labels.Clear();
			IndexBand.Labels.Clear();
			DetailBand.Labels.Clear();
			for (int i = 0; i < n; i++)
			{
				ReportLabel l = new ReportLabel(naslov[i], (int)ContentAlignment.MiddleCenter);
				l.Left = kolX[i];
				l.Width = kolW[i];
				ColumnHeader.Labels.Add(l);
				l = new ReportLabel((i + 1).ToString(), (int)ContentAlignment.TopCenter);
				l.Left = kolX[i];
				l.Width = kolW[i];
				IndexBand.Labels.Add(l);
				l = new ReportLabel(podatak[i] ? kolIme[i] : "", 0);
				l.Alignment = por[i];
				// Detail text is inset by 2 on each side.
				l.Left = kolX[i] + 2;
				l.Width = kolW[i] - 4;
				l.Height = Math.Max(DetailBand.Height, (int)DetailBand.Font.GetHeight(100) + 2);
				l.IsData = podatak[i] ? 1 : 0;
				DetailBand.Labels.Add(l);
			}
			SumaryBand.Labels.Clear();
			PageFooter.Labels.Clear();
			// Both bands are cleared just above, so each caption is added only once.
			Sume(SumaryBand, "Ukupno:");
			Sume(PageFooter, "Prijenos:");
		}

		string Vrijednost(ReportLabel l)
		{
			if (l.IsData == 0) return l.Text;
			if (l.IsData == 2)
			{
				double s = 0;
				// Sums rows sumOd through rowPos, skipping DBNull.
				for (int i = sumOd; i <= rowPos && i < dataView.Count; i++)
					if (dataView[i][l.Text] != DBNull.Value) s += Convert.ToDouble(dataView[i][l.Text]);
				return s.ToString(Udf.NumFormat);
			}
			// Outside the rows, for example rowPos -1 with an empty view, a field prints empty.
			if (rowPos < 0 || rowPos >= dataView.Count) return "";
			return Tekst(dataView[rowPos][l.Text]);
		}

		/// <summary>
		/// Širina (s razmakom do ruba stupca) najšire vrijednosti stupca i zbroja brojčanog, kako
		/// ih Slika crta.
		/// </summary>
		int Sirina(string kol, bool zbroj)
		{
			float w = 0;
			double s = 0;
			using (Bitmap b = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(b))
			{
				// Measured at the same scale as Slika, so the widths match the image.
				g.ScaleTransform(Dpi / 100f, Dpi / 100f);
				foreach (DataRowView r in dataView)
				{
					w = Math.Max(w, g.MeasureString(Tekst(r[kol]), DetailBand.Font).Width);
					if (zbroj && r[kol] != DBNull.Value) s += Convert.ToDouble(r[kol]);
				}
				if (zbroj) w = Math.Max(w, g.MeasureString(s.ToString(Udf.NumFormat), SumaryBand.Font).Width);
			}
			// The extra 6 covers the 4 that detail labels lose to their inset and leaves 2 to
			// spare.
			return (int)Math.Ceiling(w) + 6;
		}

		int Sirina(string naslov)
		{
			using (Bitmap b = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(b))
			{
				g.ScaleTransform(Dpi / 100f, Dpi / 100f);
				return (int)Math.Ceiling(g.MeasureString(naslov, ColumnHeader.Font ?? font10).Width) + 6;
			}
		}

		static string Tekst(object v)
		{
			if (v is DateTime) return ((DateTime)v).ToString("dd.MM.yyyy");
			if (v is double || v is decimal || v is float) return Convert.ToDouble(v).ToString(Udf.NumFormat);
			return v.ToString();
		}

		/// <summary>
		/// Veličina papira u 1/100 inča, okrenuta za položeni ispis.
		/// </summary>
		Rectangle Stranica()
		{
			PaperSize ps = printDoc.DefaultPageSettings.PaperSize;
			// Landscape swaps width and height.
			return Landscape ? new Rectangle(0, 0, ps.Height, ps.Width) : new Rectangle(0, 0, ps.Width, ps.Height);
		}

		ReportBand Traka(int visina, Font f)
		{
			ReportBand b = new ReportBand();
			b.Height = visina;
			b.Font = f;
			return b;
		}

		ReportLabel Labela(string tekst, int top, Font f, ContentAlignment a)
		{
			ReportLabel l = new ReportLabel(tekst, (int)a);
			l.Top = top;
			l.Font = f;
			return l;
		}

		/// <summary>
		/// PDF sa slikom (JPEG) po stranici.
		/// </summary>
		static void PdfZapis(string put, List<byte[]> slike, int pxW, int pxH, int ptW, int ptH)
		{
			using (FileStream fs = new FileStream(put, FileMode.Create))
			{
				List<long> pos = new List<long>();
				Action<string> pisi = s => { byte[] b = Encoding.ASCII.GetBytes(s); fs.Write(b, 0, b.Length); };
				StringBuilder kids = new StringBuilder();
				// Object numbering: 1 is the catalog and 2 the page tree. Each page i then gets
				// three objects: 3+3i is the page, 4+3i its contents, 5+3i its image. Two pages
				// use 3–5 and 6–8.
				for (int i = 0; i < slike.Count; i++) kids.Append(3 + 3 * i).Append(" 0 R ");
				pisi("%PDF-1.4\n");
				pos.Add(fs.Position);
				pisi("1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n");
				pos.Add(fs.Position);
				pisi("2 0 obj<</Type/Pages/Kids[" + kids + "]/Count " + slike.Count + ">>endobj\n");
				// Scales the unit image square to the whole page.
				string sadrzaj = "q " + ptW + " 0 0 " + ptH + " 0 0 cm /I0 Do Q";
				for (int i = 0; i < slike.Count; i++)
				{
					int o = 3 + 3 * i;
					pos.Add(fs.Position);
					pisi(o + " 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 " + ptW + " " + ptH + "]/Resources<</XObject<</I0 " + (o + 2) + " 0 R>>>>/Contents " + (o + 1) + " 0 R>>endobj\n");
					pos.Add(fs.Position);
					// Length equals the character count because the content is ASCII.
					pisi((o + 1) + " 0 obj<</Length " + sadrzaj.Length + ">>stream\n" + sadrzaj + "\nendstream endobj\n");
					pos.Add(fs.Position);
					// Width and Height must match the JPEG, which Slika sizes from the same paper
					// and Dpi.
					pisi((o + 2) + " 0 obj<</Type/XObject/Subtype/Image/Width " + pxW + "/Height " + pxH + "/ColorSpace/DeviceRGB/BitsPerComponent 8/Filter/DCTDecode/Length " + slike[i].Length + ">>stream\n");
					fs.Write(slike[i], 0, slike[i].Length);
					pisi("\nendstream endobj\n");
				}
				long xref = fs.Position;
				// Offsets were recorded in object order 1 to N, and Size counts object 0 as well.
				// Each xref entry is 20 bytes including the newline.
				pisi("xref\n0 " + (pos.Count + 1) + "\n0000000000 65535 f \n");
				foreach (long p in pos) pisi(p.ToString("0000000000", CultureInfo.InvariantCulture) + " 00000 n \n");
				pisi("trailer<</Size " + (pos.Count + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
			}
		}

		/// <summary>
		/// PrintDocument čije događaje CreatePdfFile može pokrenuti sam.
		/// </summary>
		class Dokument : PrintDocument
		{
			/// <summary>
			/// The On* methods are protected. These wrappers let Print and CreatePdfFile raise the
			/// events without a printer job.
			/// </summary>
			public void Pocni(PrintEventArgs e) { OnBeginPrint(e); }
			public void Stranica(PrintPageEventArgs e) { OnPrintPage(e); }
			public void Kraj(PrintEventArgs e) { OnEndPrint(e); }
		}
	}
}
