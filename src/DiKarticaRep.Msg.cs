namespace Altetro
{
	public partial class DiKarticaRep
	{
		const string msgKartica = "KarticaImovine.pdf";
		const string msgIosPdf = "Imovina";
		const string msgNaziv = "NAZIV";
	}
}
