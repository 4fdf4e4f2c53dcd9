namespace Altetro
{
	public partial class DiKarticaRep
	{
		/// <summary>
		/// The PDF file name for the asset card; 428 is the archive subfolder name.
		/// </summary>
		const string msgKartica = "KarticaImovine.pdf";
		const string msgArhivaImovina = "Imovina";
		const string msgNaziv = "NAZIV";
	}
}
