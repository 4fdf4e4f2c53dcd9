namespace Altetro
{
	public partial class DiKartica
	{
		// stupci tablica IMOVINA i OTPIS; uz datum zadnjeg otpisa prikazuje se sadašnja vrijednost
		const string msgIIdImovine = "SIFRAOS";
		const string msgNaziv = "NAZIV";
		const string msgDatumOtpisa = "DATOTPISA";
		const string msgBrojDok = "POCETNI";
		const string msgUkljuceno = "POKRENUT = 1";
		const string msgIdImovine = "SIFRAOS = ''";
		const string msgFilterId = "SIFRAOS = '";
		const string msgUklZagrada = "'";
		const string msgVII = "DATOD";
		const string msgPIdImovine = "DATDO";
		const string msgNI = "OTPIS";
		const string msgUI = "OSTATAK";

		const string msgDIOtpis = "Dugotrajna imovina - ";
		const string msgKartica = " - kartica";
		const string msgDiHlpKartica = "di_kartica.html";
		const string msgEmpty = "";
		const string msgZero = "0";
		const string msgFdateempty = "";
		const string msgDbGrid = "dbGrid";
		const string msgBPrint = "bPrint";
		const string msgPreview = "Pregled";
		const string msgOptPreview = "Ispis";
		const string msgBExit = "bExit";
		const string msgExit = "Izlaz";
		const string msgPFilter = "pFilter";
		const string msgPFilterText = "";
		const string msgVBrDok = "vBrDok";
		const string msgLMp2 = "lMp2";
		const string msgBrDok = "Sadašnja vrij.";
		const string msgVNaziv = "vNaziv";
		const string msgLNaziv = "lNaziv";
		const string msgLNazivText = "Imovina";
		const string msgVArtikl = "vArtikl";
		const string msgLArtikl = "lArtikl";
		const string msgLArtiklText = "Naziv";
		const string msgVDatum = "vDatum";
		const string msgLBrDok = "lBrDok";
		const string msgLBrDokText = "Otpisano";
		const string msgShowStanje2 = "DiKartica";
	}
}
