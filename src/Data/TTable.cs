using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Zajednicko za T* tablice: Table ima stupce tablice baze od pocetka, Da cita zadanim upitom
	/// (forme ga mijenjaju ili nadopunjuju) i sprema u tablicu baze (insert/update/delete po kljucu, prvom stupcu tablice).
	/// </summary>
	public class TTable
	{
		public DataTable Table;
		public FbDataAdapter Da;

		protected TTable(string tablica, string upit)
		{
			Table = new DataTable(tablica);
			FbDataAdapter sa = new FbDataAdapter("SELECT * FROM " + tablica + " WHERE 1=0", Data.Connection);
			sa.Fill(Table);
			Da = new FbDataAdapter(upit, Data.Connection);
			FbCommandBuilder cb = new FbCommandBuilder(sa);
			cb.ConflictOption = ConflictOption.OverwriteChanges;
			Da.InsertCommand = cb.GetInsertCommand();
			Da.UpdateCommand = cb.GetUpdateCommand();
			Da.DeleteCommand = cb.GetDeleteCommand();
			// Kljuc je prvi stupac; kad ga redak nema, daje ga okidac baze. Upisani redak dobiva natrag sve
			// stupce, i one koje je popunio okidac (npr. GKKONTO novog konta).
			string[] kolone = new string[Table.Columns.Count];
			for (int i = 0; i < kolone.Length; i++)
			{
				kolone[i] = Table.Columns[i].ColumnName;
				FbParameter p = new FbParameter("@" + kolone[i], null);
				p.Direction = ParameterDirection.Output;
				p.SourceColumn = kolone[i];
				Da.InsertCommand.Parameters.Add(p);
			}
			Da.InsertCommand.CommandText += " RETURNING " + string.Join(", ", kolone);
			Da.InsertCommand.UpdatedRowSource = UpdateRowSource.OutputParameters;
		}
	}
}
