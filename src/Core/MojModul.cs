// Imena iz MojModul koja IfaList.cs uvozi (using Javi = MojModul.Message, GT = MojModul.GlobTxt,
// Funkcije = MojModul.Funkcije, using static MojModul.Security). Unutar namespace Altetro
// vrijede Altetro.Javi i Altetro.GT, pa ove klase samo postoje.
namespace MojModul
{
	public static class Message
	{
	}

	public static class GlobTxt
	{
	}

	public static class Funkcije
	{
	}

	public static class Security
	{
	}
}
