using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;

namespace Altetro
{
	/// <summary>
	/// Baza na disku: kad datoteka User.DataBase ne postoji, stvara je iz schema.sql.
	/// </summary>
	public static class TFdb
	{
		public static void OnDiskTable()
		{
			if (File.Exists(User.DataBase)) return;
			string sql;
			using (StreamReader r = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Altetro.Data.schema.sql")))
				sql = r.ReadToEnd();
			FbConnection.CreateDatabase(Data.ConnectionString, 16384, true, false);
			// Naredbe su odvojene redom u kojem je samo ^ (vidi vrh schema.sql).
			foreach (string naredba in sql.Replace("\r", "").Split(new string[] { "\n^\n" }, System.StringSplitOptions.RemoveEmptyEntries))
				if (Regex.Replace(naredba, "^--.*$", "", RegexOptions.Multiline).Trim() != "")
					Data.ExecuteCommand(naredba);
		}
	}
}
