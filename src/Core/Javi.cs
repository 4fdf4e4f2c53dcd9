using System.Windows.Forms;

namespace Altetro
{
	/// <summary>
	/// Poruke korisniku. Tekst "#Naslov# poruka" daje naslov, ";;" novi red.
	/// Vrsta: 0 i 1 obavijest, 2 greška, 3 pitanje Da/Ne.
	/// </summary>
	public static class Javi
	{
		public static DialogResult Poruka(string tekst)
		{
			return Poruka(1, tekst);
		}

		public static DialogResult Poruka(int vrsta, string tekst)
		{
			string naslov = User.ImePrograma;
			if (tekst.StartsWith("#") && tekst.IndexOf('#', 1) > 0)
			{
				naslov = tekst.Substring(1, tekst.IndexOf('#', 1) - 1);
				tekst = tekst.Substring(tekst.IndexOf('#', 1) + 1).Trim();
			}
			tekst = tekst.Replace(";;", "\n");
			if (vrsta == 3)
				return MessageBox.Show(tekst, naslov, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			return MessageBox.Show(tekst, naslov, MessageBoxButtons.OK, vrsta == 2 ? MessageBoxIcon.Error : MessageBoxIcon.Information);
		}

		public static DialogResult Sell(string tekst)
		{
			return Poruka(3, tekst);
		}
	}
}
