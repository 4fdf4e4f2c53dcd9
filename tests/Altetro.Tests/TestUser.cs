using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Altetro.Tests
{
	/// <summary>
	/// Sets User as ConfigData.SetUser would set it from a licensed configuration row, behind the
	/// licence check, with the database in a test folder.
	/// </summary>
	public static class TestUser
	{
		public static readonly string Dir = Environment.GetEnvironmentVariable("ALTETRO_TEST_DIR") ?? Path.Combine(Path.GetTempPath(), "altetro-test");

		public static void Set()
		{
			Directory.CreateDirectory(Dir);
			User.DataBase = Path.Combine(Dir, "ALTETRO.FDB");
			User.Earhiva = Path.Combine(Dir, "arhiva") + Path.DirectorySeparatorChar;
			User.ImePrograma = "Altetro";
			User.Ime = "Altetro";
			User.Naziv = "Udruga Test";
			User.Ulica = "Ilica 1";
			User.Posta = "10000";
			User.Grad = "Zagreb";
			User.Mjesto = "Zagreb";
			User.Oib = "12345678903";
			User.Iban = "HR1210010051863000160";
			User.DefaultIban = User.Iban;
			User.PdvObracun = 1;
			User.PdvPeriod = 1;
			User.ImaSkladiste = 0;
			User.LimitDate = DateTime.Now.AddMonths(3).ToString("dd.MM.yyyy");
			User.AutoUpdate = false;
			User.ReadOnly = false;
			User.IspisVirmana = 0;
			User.Model05 = 0;
			User.MultiUser = 1;
		}
	}
}
