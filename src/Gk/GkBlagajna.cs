#region Using directives

using System;
using System.Windows.Forms;
#endregion

namespace Altetro
{
	/// <summary>
	/// Blagajna: isti unos kao GkZiro, nad kontom blagajne User.Kpl[6].
	/// </summary>
    public class GkBlagajna : GkZiro
    {
        protected override string PKonto
        {
            get { return User.Kpl[6]; }
        }

        [STAThread]
        public new static DialogResult Run()
        {
            GkBlagajna form = new GkBlagajna();
            return form.ShowDialog();
        }
    }
}
