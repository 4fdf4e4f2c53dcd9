using System.Drawing;

namespace Altetro
{
	/// <summary>
	/// Poravnanje labele: prima i ContentAlignment i njegovu int vrijednost (2 = TopCenter).
	/// 0 je lijevo gore.
	/// </summary>
	public struct LabelAlignment
	{
		public ContentAlignment Value;

		public static implicit operator LabelAlignment(ContentAlignment a)
		{
			LabelAlignment la;
			la.Value = a;
			return la;
		}

		public static implicit operator LabelAlignment(int a)
		{
			return (ContentAlignment)a;
		}
	}

	/// <summary>
	/// Tekst na traci izvještaja. IsData 0: Text je tekst; 1: Text je ime stupca, ispisuje se
	/// vrijednost tekućeg reda; 2: Text je ime stupca, ispisuje se zbroj do tekućeg reda.
	/// Width 0 znači do desnog ruba, Height 0 do dna trake.
	/// </summary>
	public class ReportLabel
	{
		public string Text;
		public int Left, Top, Width, Height;
		public Font Font;
		public Rectangle Frame;
		public bool DrawFrame;
		public int IsData;
		public LabelAlignment Alignment;

		public ReportLabel(string text, int alignment)
		{
			Text = text;
			Alignment = alignment;
		}
	}
}
