// IfaList.cs reaches Altetro.Data; this name only satisfies its using alias (using Data = MojModul.Data).
namespace MojModul
{
	public static class Data
	{
	}
}
