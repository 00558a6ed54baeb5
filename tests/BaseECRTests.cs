// Tests of BaseECR: the field codecs, the cell text rules, ClearTable and the text file round trip.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ECR3;
using Xunit;

namespace Tests
{
	public class BaseECRTests
	{
		/// <summary>
		/// Decodes the bytes as ASCII so encoded fields can be compared with plain string literals.
		/// </summary>
		static string s(byte[] b) { return Encoding.ASCII.GetString(b); }

		[Fact]
		public void field_codecs()
		{
			// fix cuts text to the given length, keeps shorter text as it is, and turns null into
			// an empty string.
			Assert.Equal("abc", BaseECR.fix("abcdef", 3));
			Assert.Equal("ab", BaseECR.fix("ab", 3));
			Assert.Equal("", BaseECR.fix(null, 3));
			// b_encode pads "ab" with the fill character to width 4 and then appends the
			// terminator, giving "ab  ;"; without a terminator, "abcdef" is only cut to 3.
			Assert.Equal("ab  ;", s(BaseECR.b_encode("ab", 4, ' ', ";")));
			Assert.Equal("abc", s(BaseECR.b_encode("abcdef", 3)));
			// c_data takes an ASCII digit as its digit value, and a byte with 0x80 added as the
			// number above 0x80: 0x80 + 12 reads as 12.
			Assert.Equal(7, BaseECR.c_data(new byte[] { (byte)'7' }));
			Assert.Equal(12, BaseECR.c_data(new byte[] { 0x80 + 12 }));
			// dec_data accepts zero padding, a leading space, a comma as decimal separator and a
			// trailing NUL; empty and null input both give 0.
			Assert.Equal(12.50M, BaseECR.dec_data(Encoding.ASCII.GetBytes("000012.50")));
			Assert.Equal(1.5M, BaseECR.dec_data(Encoding.ASCII.GetBytes(" 1,5\0")));
			Assert.Equal(0M, BaseECR.dec_data(new byte[0]));
			Assert.Equal(0M, BaseECR.dec_data(null));
			// b_byte1 writes 12 as the byte 0x80 + 12, but writes 3 as the ASCII digit '3', as the
			// next assertion shows.
			Assert.Equal(new byte[] { (byte)'b', 0x80 + 12 }, BaseECR.b_byte1('b', 12));
			Assert.Equal(new byte[] { (byte)'o', (byte)'3' }, BaseECR.b_byte1('o', 3));
			// The assertion skips 7 bytes before the payload and 3 after it, so the framed command
			// must read "e01;1;0": true as "1" and null as "0".
			byte[] f = BaseECR.pack_cmd(new ArrayList { BaseECR.b_str("e01;"), BaseECR.b_flag(true), BaseECR.b_flag(null) });
			Assert.Equal("e01;1;0", Encoding.ASCII.GetString(f, 7, f.Length - 10));
		}

		[Fact]
		public void cells_round_trip_in_any_culture()
		{
			CultureInfo old = CultureInfo.CurrentCulture;
			// el-GR uses a comma as its decimal separator, so "12.50" must still load as 12.50 and
			// save back with a dot whatever the culture.
			CultureInfo.CurrentCulture = new CultureInfo("el-GR");
			try
			{
				DataGridView g = new DataGridView();
				// MaxInputLength 5 is what makes load_cell cut "abcdefg" to "abcde".
				g.Columns.Add(new DataGridViewTextBoxColumn { Name = "t", MaxInputLength = 5 });
				g.Columns.Add(new DataGridViewTextBoxColumn { Name = "d", DefaultCellStyle = { Format = "N2" } });
				g.Columns.Add(new DataGridViewCheckBoxColumn { Name = "c" });
				g.Columns.Add(new DataGridViewComboBoxColumn { Name = "k" });
				g.Rows.Add();
				DataGridViewRow r = g.Rows[0];
				BaseECR.load_cell(r.Cells["t"], "abcdefg");
				BaseECR.load_cell(r.Cells["d"], "12.50");
				// A check box cell takes "1" as true, and a combo box cell takes "2" as the int 2.
				BaseECR.load_cell(r.Cells["c"], "1");
				BaseECR.load_cell(r.Cells["k"], "2");
				Assert.Equal("abcde", r.Cells["t"].Value);
				Assert.Equal(12.50M, r.Cells["d"].Value);
				Assert.Equal(true, r.Cells["c"].Value);
				Assert.Equal(2, r.Cells["k"].Value);
				Assert.Equal(new[] { "abcde", "12.50", "1", "2" }, new[] { BaseECR.save_cell(r.Cells[0]), BaseECR.save_cell(r.Cells[1]), BaseECR.save_cell(r.Cells[2]), BaseECR.save_cell(r.Cells[3]) });
				// Empty text clears a decimal cell to null instead of storing 0.
				BaseECR.load_cell(r.Cells["d"], "");
				Assert.Null(r.Cells["d"].Value);
			}
			finally
			{
				CultureInfo.CurrentCulture = old;
			}
		}

		[Fact]
		public void clear_table_fixed_and_growing()
		{
			ECRDataGrid fixed_grid = new ECRDataGrid();
			fixed_grid.Columns.Add("cat_name", "cat_name");
			// The editor's constructor puts itself in the grid's Tag and fills the grid to a fixed
			// 30 rows with no new-row line.
			EDCategory cat = new EDCategory(fixed_grid);
			Assert.Same(cat, fixed_grid.Tag);
			Assert.Equal(30, fixed_grid.Rows.Count);
			fixed_grid[0, 0].Value = "a";
			fixed_grid[0, 5].Value = "b";
			// ClearTable(1) empties row 1 onward in place: row 0 keeps "a", row 5 is emptied, and
			// the count stays 30.
			cat.ClearTable(1);
			Assert.Equal(30, fixed_grid.Rows.Count);
			Assert.False(fixed_grid.AllowUserToAddRows);
			Assert.Equal("a", fixed_grid[0, 0].Value);
			Assert.Null(fixed_grid[0, 5].Value);

			ECRDataGrid growing = new ECRDataGrid();
			growing.Columns.Add("item_name", "item_name");
			// A growing grid starts with only its new-row line.
			EDItems items = new EDItems(growing);
			Assert.Equal(1, growing.Rows.Count);
			// Three added rows plus the new-row line make 4; ClearTable(2) removes the rows from
			// index 2 on, leaving 2 rows and the new-row line, which is now at index 2.
			growing.Rows.Add(3);
			items.ClearTable(2);
			Assert.Equal(3, growing.Rows.Count);
			Assert.True(growing.Rows[2].IsNewRow);
			items.ClearTable();
			Assert.Equal(1, growing.Rows.Count);
			Assert.True(growing.AllowUserToAddRows);
		}

		[Fact]
		public void save_to_file_then_load_from_file()
		{
			using (FormMain f = new FormMain())
			{
				Program.form_main = f;
				foreach (string name in new[] { "dataItems", "dataDepartments" })
				{
					// The grids are private fields of FormMain, so they are read by reflection.
					ECRDataGrid g = (ECRDataGrid)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					BaseECR ed = (BaseECR)g.Tag;
					for (int r = 0; r < 3; r++)
					{
						// On a growing grid, row r may be the new-row line, which cannot keep
						// values, so a real row is added first.
						if (g.Rows[r].IsNewRow)
							g.Rows.Add();
						foreach (DataGridViewColumn c in g.Columns)
							if (c.Visible)
								BaseECR.load_cell(g[c.Index, r], r == 1 ? "" : c is DataGridViewCheckBoxColumn ? "1" : c is DataGridViewComboBoxColumn ? "0" : "1" + r);
					}
					string[] before = rows(g);
					string file = Path.GetTempFileName();
					ed.SaveToFile(file);
					ed.ClearTable();
					// LoadFromFile is a private FormMain method, so it is invoked by reflection
					// with the file and the grid's editor.
					typeof(FormMain).GetMethod("LoadFromFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { file, ed });
					File.Delete(file);
					Assert.Equal(before, rows(g));
				}
			}
		}

		/// <summary>
		/// Joins the saved text of the visible cells of the first three rows with "|", one string
		/// per row.
		/// </summary>
		static string[] rows(ECRDataGrid g)
		{
			string[] res = new string[3];
			for (int r = 0; r < 3; r++)
				foreach (DataGridViewColumn c in g.Columns)
					if (c.Visible)
						res[r] += BaseECR.save_cell(g[c.Index, r]) + "|";
			return res;
		}
	}
}
