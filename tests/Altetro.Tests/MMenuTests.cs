using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Altetro.Tests
{
	public class MMenuTests
	{
		static ToolStripMenuItem[] Menus(Form f)
		{
			return f.MainMenuStrip.Items.OfType<ToolStripMenuItem>().ToArray();
		}

		[Fact]
		public void MainWindowHoldsItsMenusAndCreatesTheDatabase()
		{
			TestUser.Set();
			using (var f = new MMenu())
			{
				f.Show();
				Application.DoEvents();
				var menus = Menus(f);
				// Seven top-level menus; only the first six must hold items, so the seventh may be
				// empty.
				Assert.Equal(7, menus.Length);
				Assert.All(menus.Take(6), m => Assert.True(m.DropDownItems.Count > 0, m.Text));
				Assert.Equal("&Finansije", menus[0].Text);
				f.Close();
			}
			// Checked after the form is disposed, so the database file must outlive the window
			// that created it.
			Assert.True(File.Exists(User.DataBase));
		}

		[Fact]
		public void ReadOnlyDisablesTheEditingItems()
		{
			TestUser.Set();
			User.ReadOnly = true;
			using (var f = new MMenu())
			{
				f.Show();
				Application.DoEvents();
				var gk = Menus(f)[0];
				Assert.False(gk.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "Banka").Enabled);
				// Switching ReadOnly on the open form must enable the item at once, without
				// reopening the window.
				f.ReadOnly = false;
				Assert.True(gk.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "Banka").Enabled);
				f.Close();
			}
			// User.ReadOnly is static, so it is put back here for the tests that run after this
			// one.
			User.ReadOnly = false;
		}
	}
}
