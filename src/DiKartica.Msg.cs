namespace Altetro
{
	public partial class DiKartica
	{
		// stupci tablica IMOVINA i OTPIS; uz datum zadnjeg otpisa prikazuje se sadašnja vrijednost
		const string msgSifraOs = "SIFRAOS";
		const string msgNaziv = "NAZIV";
		const string msgDatumOtpisa = "DATOTPISA";
		const string msgPocetni = "POCETNI";
		/// <summary>
		/// These are filter fragments. Joined with a code, 386 and 387 give for example SIFRAOS =
		/// '12'.
		/// </summary>
		const string msgUkljuceno = "POKRENUT = 1";
		/// <summary>
		/// This filter matches rows whose code is empty.
		/// </summary>
		const string msgSifraOsPrazna = "SIFRAOS = ''";
		const string msgFilterSifraOs = "SIFRAOS = '";
		const string msgApostrof = "'";
		const string msgDatOd = "DATOD";
		const string msgDatDo = "DATDO";
		const string msgOtpis = "OTPIS";
		const string msgOstatak = "OSTATAK";

		const string msgDIOtpis = "Dugotrajna imovina - ";
		const string msgKartica = " - kartica";
		const string msgDiHlpKartica = "di_kartica.html";
		const string msgEmpty = "";
		const string msgZero = "0";
		const string msgFdateempty = "";
		/// <summary>
		/// These are control Name values, not visible text; the captions are the *Text constants.
		/// </summary>
		const string msgDbGrid = "dbGrid";
		const string msgBPrint = "bPrint";
		const string msgPreview = "Pregled";
		const string msgPrint = "Ispis";
		const string msgBExit = "bExit";
		const string msgExit = "Izlaz";
		const string msgPFilter = "pFilter";
		const string msgPFilterText = "";
		const string msgVBrDok = "vBrDok";
		const string msgLMp2 = "lMp2";
		/// <summary>
		/// This caption is shown with the remaining value next to the last write-off date.
		/// </summary>
		const string msgLMp2Text = "Sadašnja vrij.";
		const string msgVNaziv = "vNaziv";
		const string msgLNaziv = "lNaziv";
		const string msgLNazivText = "Imovina";
		const string msgVArtikl = "vArtikl";
		const string msgLArtikl = "lArtikl";
		const string msgLArtiklText = "Naziv";
		const string msgVDatum = "vDatum";
		const string msgLBrDok = "lBrDok";
		const string msgLBrDokText = "Otpisano";
		const string msgFormName = "DiKartica";
	}
}
