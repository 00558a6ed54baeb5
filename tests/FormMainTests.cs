// Tests of ECR3's main window: built as Main builds it, each kept tab's grid carries its editor, the language menu switches the texts and back, and combo cells show and commit their item texts.
using System.Reflection;
using System.Windows.Forms;
using ECR3;
using Xunit;

namespace Tests
{
	public class FormMainTests
	{
		/// <summary>
		/// Looks up a field by name whether it is public or not, so tests can reach controls that
		/// FormMain keeps private. GetField returns null for an unknown name, and the GetValue call
		/// on that null then throws.
		/// </summary>
		static object field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
		}

		/// <summary>
		/// Finds the drop-down item whose Name is the language code and passes it as sender to the
		/// private click handler, so the switch runs without the form being shown.
		/// </summary>
		static void click_language(FormMain f, string code)
		{
			ToolStripItem mi = ((ToolStripDropDownButton)field(f, "toolStripDropDownButton1")).DropDownItems[code];
			typeof(FormMain).GetMethod("LangToolStrip_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { mi, System.EventArgs.Empty });
		}

		[Fact]
		public void kept_tabs_have_their_editors_and_language_switches()
		{
			// Set before the form is built, because the header and tab checks below start from the
			// English texts.
			Program.lang = "en";
			using (FormMain f = new FormMain())
			{
				Assert.Same(f, Program.form_main);
				string[] kept = { "tabItems", "tabSubgroups", "tabClients", "tabOperators", "tabCategories", "tabCompanyInfo", "tabSettings",
					"tabSales", "tabLogo", "tabReport1", "tabReport2", "tabReport3", "tabReport4", "tabReport5" };
				// Only the listed tabs may remain, so a tab added or dropped elsewhere breaks this
				// count.
				Assert.Equal(kept.Length, f.tabMain.TabPages.Count);
				int grids = 0;
				foreach (string name in kept)
					foreach (Control c in f.tabMain.TabPages[name].Controls)
						if (c is ECRDataGrid)
						{
							// Every grid on a kept tab must carry a BaseECR editor in its Tag.
							// Nine such grids are counted across all kept tabs.
							Assert.IsAssignableFrom<BaseECR>(c.Tag);
							grids++;
						}
				Assert.Equal(9, grids);
				Assert.IsType<EDItems>(((Control)field(f, "dataItems")).Tag);
				Assert.IsType<EDDept>(((Control)field(f, "dataDepartments")).Tag);
				Assert.IsType<FPSale>(((Control)field(f, "dataSales")).Tag);

				DataGridViewColumn name_col = (DataGridViewColumn)field(f, "item_name");
				Assert.Equal("Name", name_col.HeaderText);
				// Switching to el and then back to en checks a column header and a tab title each
				// time, so the texts are applied again in both directions.
				click_language(f, "el");
				Assert.Equal("el", Program.lang);
				Assert.Equal("Όνομα", name_col.HeaderText);
				Assert.Equal("Είδη", f.tabMain.TabPages["tabItems"].Text);
				click_language(f, "en");
				Assert.Equal("Name", name_col.HeaderText);
				Assert.Equal("Items", f.tabMain.TabPages["tabItems"].Text);
			}
		}

		[Fact]
		public void double_width_cuts_a_header_line_after_its_leading_spaces()
		{
			using (FormMain f = new FormMain())
			{
				DataGridView g = (DataGridView)field(f, "dataCompanyInfo");
				g["hdr_text", 3].Value = new string(' ', 6) + "ABCDEFGHIJKLM";
				g["hdr_width", 3].Value = true;
				// The value is six spaces followed by 13 letters. Once the double-width flag in
				// row 3 is set, the cell holds only the letters.
				Assert.Equal("ABCDEFGHIJKLM", g["hdr_text", 3].Value);
			}
		}

		[Fact]
		public void combo_cells_show_and_commit_the_item_text()
		{
			using (FormMain f = new FormMain())
			{
				// Shown before editing, so that BeginEdit works on a live grid whose editing
				// control can be cast to ComboBox.
				f.Show();
				DataGridView g = (DataGridView)field(f, "dataCompanyInfo");
				DataGridViewCell cell = g[((DataGridViewColumn)field(f, "hdr_align")).Index, 0];
				// Row 0 shows Left. After index 1 is picked and committed, the cell stores the
				// integer 1 and shows Center, so the combo commits the index and displays the item
				// text.
				Assert.Equal("Left", cell.FormattedValue);
				g.CurrentCell = cell;
				g.BeginEdit(true);
				((ComboBox)g.EditingControl).SelectedIndex = 1;
				g.EndEdit();
				Assert.Equal(1, cell.Value);
				Assert.Equal("Center", cell.FormattedValue);
			}
		}
	}
}
