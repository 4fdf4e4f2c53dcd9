namespace Altetro
{
	public partial class DiOtpisTem
	{
		// zbroj otpisa godine po imovini (tablice IMOVINA i OTPIS)
		const string msgSelect = "SELECT I.SIFRAOS, I.NAZIV, I.KONTO, SUM(O.OTPIS) AS SIZNOTP";
		/// <summary>
		/// Each fragment starts with a space so the pieces join in order: select, from, join, where
		/// plus year, and-pokrenut plus year, otpis, group by.
		/// </summary>
		const string msgFrom = " FROM OTPIS O";
		const string msgJoinImovina = " JOIN IMOVINA I ON I.SIFRAOS = O.SIFRAOS";
		/// <summary>
		/// The year is appended right after, for example "= 2024".
		/// </summary>
		const string msgWhere = " WHERE EXTRACT(YEAR FROM O.DATDO) = ";
		/// <summary>
		/// The same year is appended, so only assets acquired in or before that year count.
		/// </summary>
		const string msgAndPokrenut = " AND I.POKRENUT = 1 AND EXTRACT(YEAR FROM I.DATUM) <= ";
		const string msgWhereKraj = "";
		/// <summary>
		/// Write-off rows with a zero amount do not enter the sum.
		/// </summary>
		const string msgAndOtpis = " AND O.OTPIS <> 0";
		/// <summary>
		/// The list must name every non-aggregated column of msgSelect.
		/// </summary>
		const string msgGroupBy = " GROUP BY I.SIFRAOS, I.NAZIV, I.KONTO";
		const string msgId = "ID";
		const string msgKljuc = "KLJUC";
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
		const string msgTipDok = "TIPDOK";
		const string msgSifraD = "SIFRAD";
		const string msgIznos = "IZNOS";
		const string msgKomentar = "KOMENTAR";
		const string msgOp = "OP";
		const string msgColRedBr = "RBR";
		const string msgColBrojKnjizenja = "BROJ";
		const string msgColIznos = "IZNOS";
		const string msgColDatum = "DATUM";
		const string msgColOpis = "OPIS";
		const string msgColTipDok = "TIPDOK";

		const string msgTemeljnica = "Temeljnica";
		const string msgBrojacOtpisa = "Otpis imovine";
		/// <summary>
		/// Joined with a year this gives for example "01.01.2024", a form DateEdit accepts.
		/// </summary>
		const string msgPrviSijecnja = "01.01.";
		const string msgOTP = "Otpis imovine";
		const string msgAmortizacija = "Amortizacija ";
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
		const string msgGodinaText = "";
		const string msgLRR = "lRR";
		const string msgOTPIS = "OTPIS IMOVINE";
		const string msgLGodina = "lGodina";
		const string msgNalogaZa = "za";
		const string msgBPrint = "bPrint";
		const string msgPrint = "Ispis";
		const string msgFormName = "DiOtpisTem";
	}
}
