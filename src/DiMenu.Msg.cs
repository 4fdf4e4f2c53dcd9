namespace Altetro
{
	public partial class DiMenu
	{
		const string msgAmortizacija = "Amortizacija";
		const string msgInventurna = "Inventurna lista";
		const string msgOtpis = "Otpis";
		/// <summary>
		/// A relative image path with a forward slash; the other constants are menu captions.
		/// </summary>
		const string msgInventurnaPng = "gfx/inventurna.png";
		const string msgTemeljnice = "Temeljnice";
		const string msgKartica = "Kartica imovine";
		const string msgOtpisTem = "Temeljnica otpisa";
	}
}
