using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Altetro.Tests
{
	public class ControlsTests
	{
		class TestNumEdit : NumEdit
		{
			public void Validate() { OnValidating(new CancelEventArgs()); }
		}

		class TestDateEdit : DateEdit
		{
			public void Validate() { OnValidating(new CancelEventArgs()); }
			public void Leaving() { OnLeave(EventArgs.Empty); }
		}

		class TestExitBtn : ExitBtn
		{
			public void Clicked() { Select(true, true); }
		}

		static DataView Stavke()
		{
			var t = new DataTable();
			t.Columns.Add("Opis", typeof(string));
			t.Columns.Add("Iznos", typeof(double)).Caption = "IZNOS";
			t.Columns.Add("Rbr", typeof(int));
			t.Rows.Add("a", 1.5, 1);
			t.Rows.Add("b", 1000.25, 2);
			return new DataView(t);
		}

		[Theory]
		[InlineData("1.234,5", 1234.5)]
		[InlineData("12.5", 12.5)]
		public void NumEditParsesTypedTextOnValidating(string typed, double value)
		{
			var n = new TestNumEdit();
			n.Text = typed;
			n.Validate();
			Assert.Equal(value, n.Value);
			Assert.Equal(value.ToString("N2", NumEdit.Hr), n.Text);
		}

		[Theory]
		[InlineData("1.1.2024")]
		[InlineData("1/1/24")]
		[InlineData("010124")]
		[InlineData("01012024")]
		public void DateEditNormalisesLooseInput(string typed)
		{
			var d = new DateEdit();
			d.Text = typed;
			Assert.Equal("01.01.2024", d.Text);
			Assert.Equal(new DateTime(2024, 1, 1), d.Value);
		}

		[Fact]
		public void DateEditRejectsDateOutsideRange()
		{
			var d = new TestDateEdit();
			d.RangeMax = new DateTime(2024, 12, 31);
			d.Value = new DateTime(2024, 6, 1);
			d.Text = "1.1.2025";
			d.Validate();
			Assert.Equal("01.06.2024", d.Text);
			Assert.Equal(new DateTime(2024, 6, 1), d.Value);
		}

		[Fact]
		public void DateEditHoldsTypedDateWhenLeaveHandlersRun()
		{
			var d = new TestDateEdit();
			d.Value = new DateTime(2024, 6, 1);
			DateTime seen = DateTime.MinValue;
			d.Leave += (s, e) => seen = d.Value;
			d.SelectAll();
			d.SelectedText = "1.2.2023";
			d.Leaving();
			Assert.Equal(new DateTime(2023, 2, 1), seen);
		}

		[Fact]
		public void ExitBtnIsFocusedWhenThePreviousFieldLeaves()
		{
			using (var f = new Form())
			{
				var t = new TextBox();
				var exit = new TestExitBtn();
				bool? focused = null;
				t.Leave += (s, e) => focused = exit.Focused;
				f.Controls.Add(t);
				f.Controls.Add(exit);
				f.Show();
				t.Focus();
				exit.Clicked();
				Assert.True(focused);
			}
		}

		[Fact]
		public void ExitBtnClosesItsFormWithoutValidatingFields()
		{
			var f = new Form();
			var t = new TextBox();
			var exit = new ExitBtn();
			int validated = 0;
			t.Validating += (s, e) => validated++;
			f.Controls.Add(t);
			f.Controls.Add(exit);
			f.Show();
			exit.PerformClick();
			Assert.Equal(0, validated);
			Assert.True(f.IsDisposed);
		}

		[Fact]
		public void EndingACellEditLeavesTheFocusInTheGrid()
		{
			Dlg.Baza();
			using (GkTem f = new GkTem())
			{
				f.Show();
				Application.DoEvents();
				myGridView g = Dlg.C<myGridView>(f, "Grid");
				int ulazi = 0;
				Dlg.C<DateEdit>(f, "Datum").Enter += (s, e) => ulazi++;
				g.Focus();
				g.CurrentCell = g[2, g.NewRowIndex];
				g.BeginEdit(true);
				g.EditingControl.Text = "Opis";
				g.EndEdit();
				Assert.Equal(0, ulazi);
			}
		}

		[Fact]
		public void SumStripHoldsTotalsUnderNumericColumns()
		{
			var dv = Stavke();
			var g = new myGridView();
			var p = new Panel();
			g.RowHeadersVisible = false;
			g.DataSource = dv;
			g.ColArray = new string[] { "Opis", "Rbr", "Iznos" };
			g.SumEditBox(p);
			g.SumaryFieldFill(dv);
			var box = Assert.IsType<NumEdit>(Assert.Single(p.Controls.Cast<Control>()));
			Assert.Equal("Iznos", box.Name);
			Assert.Equal(g.Columns[0].Width + g.Columns[1].Width, box.Left);
			Assert.Equal("1.001,75", box.Text);
		}
	}
}
