using System.Linq;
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
			// Mono leaves the closed box owned by the open form and disposes neither: when both are
			// collected, the finalizer lays the form out off the UI thread and GDI+ ends the process.
			Form[] otvorene = Application.OpenForms.Cast<Form>().ToArray();
			DialogResult odgovor = vrsta == 3
				? MessageBox.Show(tekst, naslov, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				: MessageBox.Show(tekst, naslov, MessageBoxButtons.OK, vrsta == 2 ? MessageBoxIcon.Error : MessageBoxIcon.Information);
			foreach (Form f in otvorene)
				foreach (Form kutija in f.OwnedForms) kutija.Dispose();
			return odgovor;
		}

		public static DialogResult Pitaj(string tekst)
		{
			return Poruka(3, tekst);
		}
	}
}
