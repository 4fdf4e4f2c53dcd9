namespace Altetro
{
	public partial class DiOtpisTem
	{
		// zbroj otpisa godine po imovini (tablice IMOVINA i OTPIS)
		const string msgSelectedId = "SELECT I.SIFRAOS, I.NAZIV, I.KONTO, SUM(O.OTPIS) AS SIZNOTP";
		const string msgFrom = " FROM OTPIS O";
		const string msgFrom2 = " JOIN IMOVINA I ON I.SIFRAOS = O.SIFRAOS";
		const string msgWhere = " WHERE EXTRACT(YEAR FROM O.DATDO) = ";
		const string msgForUkljuceno = " AND I.POKRENUT = 1 AND EXTRACT(YEAR FROM I.DATUM) <= ";
		const string msgForZgrade = "";
		const string msgAnd = " AND O.OTPIS <> 0";
		const string msgIdUdruga = " GROUP BY I.SIFRAOS, I.NAZIV, I.KONTO";
		const string msgId = "ID";
		const string msgSchemaKey = "KLJUC";
		const string msgNaziv = "NAZIV";
		const string msgKonto = "KONTO";
		const string msgSiznOtp = "SIZNOTP";

		// stupci temeljnice (tablica GK)
		const string msgRedBr = "RBR";
		const string msgRbr = "RBR";
		const string msgOpis = "OPIS";
		const string msgBrojKnjizenja = "BROJ";
		const string msgDatum = "DATUM";
		const string msgDokument = "BROJIF";
		const string msgPdv = "TIPDOK";
		const string msgIosPdf = "SIFRAD";
		const string msgD = "IZNOS";
		const string msgPrioritet2 = "KOMENTAR";
		const string msgBrojUdruga = "OP";
		const string msgColRedBr = "RBR";
		const string msgColBrojKnjizenja = "BROJ";
		const string msgColD = "IZNOS";
		const string msgColDatum = "DATUM";
		const string msgColOpis = "OPIS";
		const string msgColPdv = "TIPDOK";

		const string msgTemeljnica = "Temeljnica";
		const string msgOtpisImovineIzUdz = "Otpis imovine";
		const string msgJosJedan01 = "01.01.";
		const string msgOTP = "Otpis imovine";
		const string msgRefD = "Amortizacija ";
		const string msgA = "A";

		const string msgDIOtpis = "Dugotrajna imovina - ";
		const string msgTemeljnice = " - temeljnica otpisa";
		const string msgDiHlpTemeljnice = "di_temeljnice.html";
		const string msgEmpty = "";
		const string msgDbGrid = "dbGrid";
		const string msgBExit = "bExit";
		const string msgExit = "Izlaz";
		const string msgPFilter = "pFilter";
		const string msgPFilterText = "";
		const string msgGodina = "Godina";
		const string msgQ = "";
		const string msgLRR = "lRR";
		const string msgOTPIS = "OTPIS IMOVINE";
		const string msgLGodina = "lGodina";
		const string msgNalogaZa = "za";
		const string msgBPrint = "bPrint";
		const string msgPrint = "Ispis";
		const string msgShowStanje2 = "DiOtpisTem";
	}
}
