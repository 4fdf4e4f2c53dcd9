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
			// Kljuc je prvi stupac; kad ga redak nema, daje ga okidac baze i vraca se u redak.
			string kljuc = Table.Columns[0].ColumnName;
			Da.InsertCommand.CommandText += " RETURNING " + kljuc;
			FbParameter id = new FbParameter("@" + kljuc, null);
			id.Direction = ParameterDirection.Output;
			id.SourceColumn = kljuc;
			Da.InsertCommand.Parameters.Add(id);
			Da.InsertCommand.UpdatedRowSource = UpdateRowSource.OutputParameters;
		}
	}
}
