// Tests of ECR3's file and editing jobs (issue 9), each driven through FormMain's own handlers on files under the temp folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ECR3;
using Microsoft.Win32;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
	public class FileJobsTests
	{
		/// <summary>
		/// Shared empty event arguments for handlers that ignore them.
		/// </summary>
		static readonly EventArgs no = EventArgs.Empty;
		/// <summary>
		/// Registry key under the current user that the tests read settings back from.
		/// </summary>
		const string reg = @"Software\Normevio\ECR";

		static FormMain form(string tab, bool show = false)
		{
			// English texts, so the asserted messages match.
			Program.lang = "en";
			FormMain f = new FormMain();
			// Some tests need a shown window for layout, editing controls and hit tests; the
			// others skip Show.
			if (show)
				f.Show();
			f.tabMain.SelectedTab = f.tabMain.TabPages[tab];
			return f;
		}

		static string path(string name)
		{
			// All files go in one temp subfolder; the old file is deleted so each test starts
			// without it, and File.Delete does not fail if the file is missing.
			string p = Path.Combine(Path.GetTempPath(), "ecr3_filejobs");
			Directory.CreateDirectory(p);
			p = Path.Combine(p, name);
			File.Delete(p);
			return p;
		}

		static DataGridView items(FormMain f)
		{
			return get<DataGridView>(f, "dataItems");
		}

		/// <summary>Each real row's visible values, '|'-joined.</summary>
		static string[] rows(DataGridView g)
		{
			// Skips the new-row line, so a grid with nothing typed in it gives an empty array.
			return g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => string.Join("|",
				r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => BaseECR.save_cell(c)))).ToArray();
		}

		static void fill_items(FormMain f, params string[] lines)
		{
			string p = path("fill.txt");
			File.WriteAllLines(p, lines);
			// menu_open_file returns true when the file loaded.
			Assert.True((bool)call(f, "menu_open_file", p));
		}

		/// <summary>The save button's dialog, answered with file.</summary>
		static List<string> save(FormMain f, string dialog, string handler, string file)
		{
			set(f, "open_file", "");
			// The dialog's FileName is preset, so the file written is the given one.
			get<FileDialog>(f, dialog).FileName = file;
			return answer(() => call(f, handler, null, no));
		}

		[Fact]
		public void text_file_saves_opens_and_reopens_from_the_recent_list()
		{
			using (FormMain f = form("tabItems"))
			{
				DataGridView g = items(f);
				fill_items(f, "1\tCoffee\t5201234567890\t1.50", "3\tTea\t\t2.25");
				Assert.Equal(new object[] { "Coffee", null, "Tea" }, new[] { g["item_name", 0].Value, g["item_name", 1].Value, g["item_name", 2].Value });
				Assert.Equal(2.25M, g["item_price", 2].Value);
				string[] loaded = rows(g);
				string out_file = path("out.txt");
				// Saving shows exactly one dialog, whose recorded name is DialogForm.
				Assert.Equal(new[] { "DialogForm" }, save(f, "saveFileDialog1", "saveToolStripButton_Click", out_file));
				// New empties the grid, so the rows that come back below were read from the file.
				call(f, "newToolStripButton_Click", null, no);
				Assert.Empty(rows(g));
				Assert.True((bool)call(f, "menu_open_file", out_file));
				Assert.Equal(loaded, rows(g));

				// the recent list: newest first; a file gone is reported and leaves the list
				var open = get<ToolStripSplitButton>(f, "openToolStripButton");
				// Opening the drop-down builds the recent list, with the newest file at index 0.
				call(f, "openToolStripButton_DropDownOpening", open, no);
				Assert.Equal(out_file, open.DropDownItems[0].Tag);
				call(f, "newToolStripButton_Click", null, no);
				open.DropDownItems[0].PerformClick();
				Assert.Equal(loaded, rows(g));
				File.Delete(out_file);
				// A missing file gives one message, and the next rebuild of the list drops its
				// entry.
				Assert.Single(answer(() => open.DropDownItems[0].PerformClick()));
				call(f, "openToolStripButton_DropDownOpening", open, no);
				Assert.DoesNotContain(open.DropDownItems.Cast<ToolStripItem>(), i => (string)i.Tag == out_file);
			}
		}

		[Fact]
		public void xml_workbook_keeps_every_grid_and_loads_at_start()
		{
			string wb = path("wb.xml");
			using (FormMain f = form("tabItems"))
			{
				// The workbook keeps items, departments and company header lines together in one
				// file.
				fill_items(f, "1\tMilk\t222\t0.99");
				get<DataGridView>(f, "dataDepartments")["dept_name", 1].Value = "Drinks";
				DataGridView ci = get<DataGridView>(f, "dataCompanyInfo");
				ci["hdr_text", 0].Value = "MY SHOP";
				ci["hdr_align", 0].Value = 1;
				save(f, "saveFileDialogAll", "saveallToolStripButton_Click", wb);
				call(f, "newToolStripButton_Click", null, no);
				Assert.True((bool)call(f, "menu_open_file", wb));
				Assert.Equal("Milk", items(f)["item_name", 0].Value);
				// from a tab without a grid the workbook loads the same
				call(f, "newToolStripButton_Click", null, no);
				// The logo tab has no grid, and the workbook still loads every grid without a
				// message.
				f.tabMain.SelectedTab = f.tabMain.TabPages["tabLogo"];
				Assert.Empty(answer(() => Assert.True((bool)call(f, "menu_open_file", wb))));
				Assert.Equal("Milk", items(f)["item_name", 0].Value);
			}
			// auto_load names a file to open when the window is first shown; after use it is set
			// to "".
			Program.auto_load = wb;
			using (FormMain g = form("tabItems"))
			{
				Assert.Empty(answer(() => call(g, "FormMain_Shown", g, no)));
				Assert.Equal("", Program.auto_load);
				Assert.Equal(new object[] { "Milk", 0.99M }, new[] { items(g)["item_name", 0].Value, items(g)["item_price", 0].Value });
				Assert.Equal("Drinks", get<DataGridView>(g, "dataDepartments")["dept_name", 1].Value);
				// Header text is trimmed because centring pads it with spaces.
				Assert.Equal("MY SHOP", get<DataGridView>(g, "dataCompanyInfo")["hdr_text", 0].Value.ToString().Trim());
			}
		}

		/// <summary>The names of the grid's real rows in column col.</summary>
		static object[] names(DataGridView g, string col)
		{
			return g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[col].Value).ToArray();
		}

		[Fact]
		public void new_keeps_the_line_to_type_on_and_rows_typed_there_keep_their_limits()
		{
			using (FormMain f = form("tabItems", true))
			{
				foreach (string[] t in new[] { new[] { "tabItems", "dataItems", "item_name" }, new[] { "tabClients", "dataClients", "cl_name" } })
				{
					f.tabMain.SelectedTab = f.tabMain.TabPages[t[0]];
					DataGridView g = get<DataGridView>(f, t[1]);
					// Typing on the new-row line adds a row; after New, NewRowIndex is 0, so only
					// the new-row line is left.
					type(g, t[2], g.NewRowIndex, "A");
					g.CurrentCell = g[t[2], g.NewRowIndex];
					call(f, "newToolStripButton_Click", null, no);
					Assert.Equal(0, g.NewRowIndex);
					// Typing B and then C on the new-row line must give two separate rows.
					type(g, t[2], g.NewRowIndex, "B");
					type(g, t[2], g.NewRowIndex, "C");
					Assert.Equal(new object[] { "B", "C" }, names(g, t[2]));
				}
				// a row typed on the new-row line keeps the column's limit in the cell editor
				DataGridView i = items(f);
				f.tabMain.SelectedTab = f.tabMain.TabPages["tabItems"];
				i.CurrentCell = i["item_name", i.NewRowIndex];
				i.BeginEdit(true);
				// The cell editor's MaxLength must equal the column's MaxInputLength.
				Assert.Equal(((DataGridViewTextBoxColumn)i.Columns["item_name"]).MaxInputLength, ((TextBox)i.EditingControl).MaxLength);
				i.CancelEdit();
			}
		}

		[Fact]
		public void workbook_saved_after_the_clients_tab_was_shown_reopens_with_every_client()
		{
			using (FormMain f = form("tabClients", true))
			{
				DataGridView g = get<DataGridView>(f, "dataClients");
				foreach (string n in new[] { "ACME", "BETA", "GAMMA" })
					type(g, "cl_name", g.NewRowIndex, n);
				// The current cell is on the new-row line when the workbook is saved.
				g.CurrentCell = g["cl_name", g.NewRowIndex];
				// Runs twice, so a workbook saved from a reopened workbook must also keep all
				// three clients.
				for (int k = 0; k < 2; k++)
				{
					string wb = path("clients.xml");
					save(f, "saveFileDialogAll", "saveallToolStripButton_Click", wb);
					call(f, "newToolStripButton_Click", null, no);
					Assert.True((bool)call(f, "menu_open_file", wb));
					Assert.Equal(new object[] { "ACME", "BETA", "GAMMA" }, names(g, "cl_name"));
				}
			}
		}

		[Fact]
		public void bad_files_are_reported()
		{
			using (FormMain f = form("tabItems"))
			{
				string empty = path("empty.txt"), bad = path("bad.xml"), wide = path("wide.txt");
				File.WriteAllText(empty, "");
				File.WriteAllText(bad, "<ECR3><items><row><item_name>X</item_name></row>");
				// The row number plus 40 fields is more fields than the items grid has columns.
				File.WriteAllText(wide, "1\t" + string.Join("\t", Enumerable.Range(0, 40)));
				fill_items(f, "1\tKeep");
				// An empty file opens without a message, returns true and leaves the grid with no
				// rows.
				Assert.Empty(answer(() => Assert.True((bool)call(f, "menu_open_file", empty))));
				Assert.Empty(rows(items(f)));
				fill_items(f, "1\tKeep");
				// a broken workbook is refused before any grid is touched
				Assert.Single(answer(() => Assert.False((bool)call(f, "menu_open_file", bad))));
				Assert.Equal("Keep", items(f)["item_name", 0].Value);
				// more fields than the grid has columns
				Assert.Single(answer(() => Assert.False((bool)call(f, "menu_open_file", wide))));
				// Files that failed to open are not added to the recent list kept in the registry.
				string[] recent = (string[])Program.ReadRegistry(Registry.CurrentUser, reg, "RecentFiles");
				Assert.DoesNotContain(recent, s => s.EndsWith(bad) || s.EndsWith(wide));
			}
		}

		[Fact]
		public void report_texts_and_invoices_are_saved()
		{
			using (FormMain f = form("tabReport3"))
			{
				foreach (string t in new[] { "tabReport3", "tabReport4", "tabReport5" })
				{
					f.tabMain.SelectedTab = f.tabMain.TabPages[t];
					TextBox tb = f.tabMain.SelectedTab.Controls.OfType<TextBox>().First();
					// Report text, including Greek characters, must be saved as UTF-8 and read
					// back unchanged.
					tb.Text = t + "\r\nΚαφές 1.50";
					string file = path(t + ".txt");
					save(f, "saveFileDialog1", "saveToolStripButton_Click", file);
					Assert.Equal(tb.Text, File.ReadAllText(file, Encoding.UTF8));
					call(f, "newToolStripButton_Click", null, no);
					// New clears the report's text box.
					Assert.Equal("", tb.Text);
				}

				// report 1: each listed invoice is read from the device (here a loopback peer) into one XML file
				var reply = new List<byte> { 6 };
				foreach (string rec in new[] { "\x11" + "2;1.50;3.00;Coffee;24;1;A;x", "@" })
					reply.AddRange(ecr.frame(Encoding.ASCII.GetBytes(rec)));
				var l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				var peer = new Thread(() =>
				{
					using (Socket s = l.AcceptSocket())
					{
						byte[] b = new byte[1];
						while (s.Receive(b) == 1 && b[0] != 3) ;
						s.Send(reply.ToArray());
						Thread.Sleep(500);
					}
				});
				peer.Start();
				// The static ESD.sock is connected to the peer's ephemeral port with a 2-second
				// read timeout, so the job uses this connection.
				Normevio.ESD.sock = new TcpClient("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port) { ReceiveTimeout = 2000 };
				try
				{
					get<ToolStripComboBox>(f, "portToolStripComboBox").Text = "127.0.0.1";
					// company header line 1 is record F0 (else it is read from the device first)
					byte[] hdr = Encoding.ASCII.GetBytes(" MY SHOP".PadRight(36));
					hdr[0] = 0xF0;
					get<System.Collections.ArrayList>(f, "company_info").Add(hdr);
					DataGridView inv = get<DataGridView>(f, "dataReportInvoices");
					inv["rpt1_invoice", inv.Rows.Add()].Value = "12";
					f.tabMain.SelectedTab = f.tabMain.TabPages["tabReport1"];
					string file = path("docs.xml");
					// The save goes through one dialog and writes a single XML file.
					Assert.Equal(new[] { "DialogForm" }, save(f, "saveFileDialogAll", "saveallToolStripButton_Click", file));
					var doc = new XmlDocument();
					doc.Load(file);
					// The sale's name comes from the record the peer sent, and the company line
					// from the header placed in company_info.
					Assert.Equal("Coffee", doc.SelectSingleNode("/ECR3//sale/@name").Value);
					Assert.Equal("MY SHOP", doc.SelectSingleNode("/ECR3//company/line").InnerText);
				}
				finally { Normevio.ESD.sock.Close(); Normevio.ESD.sock = null; l.Stop(); peer.Join(); }
			}
		}

		[Fact]
		public void rows_are_copied_cut_pasted_into_another_window_and_cloned()
		{
			using (FormMain f = form("tabItems", true))
			using (FormMain g = form("tabItems"))
			{
				// Program.form_main points at the window whose handlers run next, and it is
				// switched before each window is used.
				Program.form_main = f;
				DataGridView a = items(f);
				fill_items(f, "1\tA\t1\t1.00", "2\tB\t2\t2.00", "3\tC\t3\t3.00");
				a.ClearSelection();
				// Rows B and C are copied; pasting with row 0 current puts them before A, giving B
				// C A B C.
				a.Rows[1].Selected = a.Rows[2].Selected = true;
				call(f, "FormMain_KeyDown", f, new KeyEventArgs(Keys.Control | Keys.C));
				a.CurrentCell = a[0, 0];
				call(f, "pasteToolStripButton_Click", null, no);
				Assert.Equal(new[] { "B", "C", "A", "B", "C" }, rows(a).Select(r => r.Split('|')[0]));
				a.ClearSelection();
				a.Rows[0].Selected = true;
				// Cutting row 0 removes the first B, leaving C A B C, and puts that row on the
				// clipboard.
				get<ToolStripMenuItem>(f, "menucutToolStripMenuItem").PerformClick();
				Assert.Equal(new[] { "C", "A", "B", "C" }, rows(a).Select(r => r.Split('|')[0]));

				// the same grid in another window takes the rows; a read-only report takes nothing
				Program.form_main = g;
				DataGridView b = items(g);
				b.CurrentCell = b[0, 0];
				call(g, "pasteToolStripButton_Click", null, no);
				// The other window's empty grid takes the cut row; only the first 8 characters,
				// "B|2|2.00", are compared.
				Assert.Equal(new[] { "B|2|2.00" }, rows(b).Select(r => r.Substring(0, 8)));
				g.tabMain.SelectedTab = g.tabMain.TabPages["tabReport1"];
				call(g, "FormMain_KeyDown", g, new KeyEventArgs(Keys.Control | Keys.V));
				// Ctrl+V on the read-only invoice report leaves its grid empty.
				Assert.Empty(rows(get<DataGridView>(g, "dataReportInvoices")));

				// clone the price under the mouse into the selected rows
				Program.form_main = f;
				// Hit-tests the price cell in row 1, which now holds A's 1.00.
				var rc = a.GetCellDisplayRectangle(a.Columns["item_price"].Index, 1, false);
				set(f, "htiClone", a.HitTest(rc.X + 2, rc.Y + 2));
				a.ClearSelection();
				a.Rows[0].Selected = a.Rows[1].Selected = a.Rows[2].Selected = true;
				answer(() => call(f, "cloneToolStripMenuItem_Click", null, no));
				// Rows 0 to 2 take 1.00, and row 3 keeps its 3.00.
				Assert.Equal(new object[] { 1.00M, 1.00M, 1.00M, 3.00M }, rows(a).Select(r => (object)decimal.Parse(r.Split('|')[2])));
			}
		}

		/// <summary>Sends the window messages of a mouse click or a key press to the control, as the message loop does.</summary>
		static void message(Control c, params int[] m)
		{
			// The arguments come in threes: message id, wParam and lParam.
			for (int k = 0; k < m.Length; k += 3)
				call(c, "WndProc", Message.Create(c.Handle, m[k], (IntPtr)m[k + 1], (IntPtr)m[k + 2]));
		}

		static void click(Control c, System.Drawing.Rectangle r)
		{
			// lParam holds y in its high 16 bits and x in its low bits, here the centre of r.
			int at = ((r.Y + r.Height / 2) << 16) | (r.X + r.Width / 2);
			// Sends 0x201 then 0x202, the Win32 left-button down and up messages, with wParam 1
			// marking the left button held on the down message.
			message(c, 0x201, 1, at, 0x202, 0, at);
		}

		[Fact]
		public void row_header_click_selects_rows_again_after_a_column_was_selected()
		{
			using (FormMain f = form("tabItems", true))
			{
				DataGridView a = items(f);
				fill_items(f, "1\tA\t1\t1.00", "2\tB\t2\t2.00");
				a.Rows[0].Selected = true;
				// Row index -1 is the column header, so this click selects the price column.
				click(a, a.GetCellDisplayRectangle(a.Columns["item_price"].Index, -1, false));
				Assert.Equal(new[] { a.Columns["item_price"] }, a.SelectedColumns.Cast<DataGridViewColumn>());
				// Column index -1 is the row header of row 1.
				click(a, a.GetCellDisplayRectangle(-1, 1, false));
				Assert.Equal(new[] { a.Rows[1] }, a.SelectedRows.Cast<DataGridViewRow>());
				Assert.False(a.Columns["item_price"].Selected);
			}
		}

		[Fact]
		public void refused_ctrl_v_leaves_the_grid_unchanged()
		{
			using (FormMain f = form("tabItems", true))
			{
				Program.form_main = f;
				DataGridView a = items(f);
				fill_items(f, "1\tA\t1\t1.00");
				a.Rows[0].Selected = true;
				call(f, "FormMain_KeyDown", f, new KeyEventArgs(Keys.Control | Keys.C));
				f.tabMain.SelectedTab = f.tabMain.TabPages["tabSubgroups"];
				DataGridView d = get<DataGridView>(f, "dataDepartments");
				string[] before = rows(d);
				d.CurrentCell = d["dept_name", 0];
				// Ctrl held down as Mono's X11 keyboard tracks it
				object kb = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
				byte[] keys = get<byte[]>(kb, "key_state_table");
				// Sets the high bit of the Ctrl entry in the key state table, so Ctrl reads as
				// pressed.
				keys[(int)Keys.ControlKey] = 0x80;
				// Sends 0x100 and 0x101, key down and key up, for V; finally clears the Ctrl entry
				// so later tests do not see Ctrl held.
				try { message(d, 0x100, (int)Keys.V, 0, 0x101, (int)Keys.V, 0); }
				finally { keys[(int)Keys.ControlKey] = 0; }
				// Ends any edit the keystroke opened, so the compared rows reflect the grid's
				// committed values.
				d.EndEdit();
				Assert.Equal(before, rows(d));
			}
		}

		/// <summary>Runs job with el-GR (comma decimal separator, dot group separator) as the current culture.</summary>
		static void greek(Action job)
		{
			var old = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("el-GR");
			try { job(); }
			finally { System.Globalization.CultureInfo.CurrentCulture = old; }
		}

		[Fact]
		public void numbers_typed_and_imported_in_a_greek_culture_take_the_dot_as_decimal_point()
		{
			greek(() =>
			{
				using (FormMain f = form("tabItems", true))
				{
					DataGridView g = items(f);
					type(g, "item_name", 0, "Coffee");
					// In el-GR, "12.50" is still read as 12.50 and not as 1250.
					type(g, "item_price", 0, "12.50");
					Assert.Equal(12.50M, g["item_price", 0].Value);
					// the grid's own text of a price keeps its group separator
					type(g, "item_name", 1, "Tea");
					// The culture's own format, with a dot grouping thousands and a comma before
					// the decimals, reads as 1234.50.
					type(g, "item_price", 1, "1.234,50");
					Assert.Equal(1234.50M, g["item_price", 1].Value);
					// an import whose header row names the columns in the user's language (en)
					Assert.True((bool)call(f, "import_nav", g, new[] { "Name\tPrice", "Tea\t1.5" }));
					Assert.Equal(new object[] { "Tea", 1.5M }, new[] { g["item_name", 0].Value, g["item_price", 0].Value });
				}
			});
		}

		[Fact]
		public void department_file_of_seven_fields_keeps_its_flag_and_limit_and_one_of_five_gets_them_from_its_text()
		{
			using (FormMain f = form("tabSubgroups"))
			{
				DataGridView d = get<DataGridView>(f, "dataDepartments");
				string p = path("dept.txt");
				// Written in code page 1253; the seven-field line sets flag 1 and limit 50.00, and
				// the five-field line ends with flag 0 and limit 1.00.
				File.WriteAllLines(p, new[] { "1\tDrinks\t2.50\tx\t1\t1\t50.00", "2\tBread\t1.00\tΜέγιστη τιμή\t1" }, Encoding.GetEncoding(1253));
				Assert.True((bool)call(f, "menu_open_file", p));
				Assert.Equal(new object[] { 1, 50.00M, 0, 1.00M },
					new[] { d["dept_user_price", 0].Value, d["dept_price_limit", 0].Value, d["dept_user_price", 1].Value, d["dept_price_limit", 1].Value });
			}
		}

		[Fact]
		public void items_are_found_by_name_barcode_price_and_row_number()
		{
			using (FormMain f = form("tabItems", true))
			{
				DataGridView g = items(f);
				fill_items(f, "1\tCoffee\t520\t1.50", "2\tTea\t111\t2.25", "3\tMilk\t222\t0.99", "4\tCoffee beans\t333\t7.00");
				var box = get<ToolStripTextBox>(f, "findToolStripTextBox");
				g.CurrentCell = g[0, 0];
				Func<string, System.Drawing.Point> find = s =>
				{
					box.Text = s;
					call(f, "findToolStripTextBox_KeyDown", box, new KeyEventArgs(Keys.Enter));
					return g.CurrentCellAddress;
				};
				int name = g.Columns["item_name"].Index, code = g.Columns["item_barcode"].Index, price = g.Columns["item_price"].Index;
				// The search starts after the current cell, so "Coffee" first finds "Coffee beans"
				// in row 3, and find next wraps round to row 0.
				Assert.Equal(new System.Drawing.Point(name, 3), find("Coffee"));
				call(f, "find_nextToolStripMenuItem_Click", null, no);
				Assert.Equal(new System.Drawing.Point(name, 0), g.CurrentCellAddress);
				Assert.Equal(new System.Drawing.Point(code, 1), find("111"));
				// A price is searched as the current culture prints it.
				Assert.Equal(new System.Drawing.Point(price, 2), find((0.99M).ToString()));
				// "##2" goes to row number 2, which is index 1.
				Assert.Equal(new System.Drawing.Point(name, 1), find("##2"));
				// A text that is not found leaves the current cell where it was.
				Assert.Equal(new System.Drawing.Point(name, 1), find("nothing"));
				// an empty search text only opens the find box again
				box.Text = "";
				call(f, "find_nextToolStripMenuItem_Click", null, no);
				Assert.Equal(new System.Drawing.Point(name, 1), g.CurrentCellAddress);
				// the drop-down was shown: disposed here, or Mono's finalizer lays it out at exit
				get<ToolStripDropDownButton>(f, "findToolStripButton").DropDown.Dispose();
			}
		}

		[Fact]
		public void prices_multiply_without_item_mirror_rows()
		{
			using (FormMain f = form("tabItems"))
			{
				fill_items(f, "1\tA\t\t1.25", "2\tB\t\t2.50");
				// Loading items adds no set-price rows; factor 2 then doubles 1.25 to 2.50 and
				// 2.50 to 5.00.
				Assert.Equal(0, get<DataGridView>(f, "dataSetPrice").Rows.Count);
				answer(() => call(f, "settingsToolStripButton_Click", null, no), w => { if (w is FormOptions) ((FormOptions)w).textBoxM.Text = "2"; });
				Assert.Equal(new object[] { 2.50M, 5.00M }, new[] { items(f)["item_price", 0].Value, items(f)["item_price", 1].Value });
			}
		}

		[Fact]
		public void language_and_barcode_options_are_kept_and_checksum_and_preview_answer()
		{
			using (FormMain f = form("tabItems"))
			{
				var lang = get<ToolStripDropDownButton>(f, "toolStripDropDownButton1");
				// Each language choice is written to the registry right away.
				lang.DropDownItems["el"].PerformClick();
				Assert.Equal("el", Program.ReadRegistry(Registry.CurrentUser, reg, "Language"));
				lang.DropDownItems["en"].PerformClick();
				Assert.Equal("en", Program.ReadRegistry(Registry.CurrentUser, reg, "Language"));

				var bc = get<ToolStripDropDownButton>(f, "barcodeToolStripDropDownButton");
				// The barcode text option is toggled and CODE-39 chosen; a new window must show
				// both, read back from the stored settings.
				bool text = ((ToolStripMenuItem)bc.DropDownItems["barcodetextToolStripMenuItem"]).Checked;
				bc.DropDownItems["barcodetextToolStripMenuItem"].PerformClick();
				bc.DropDownItems["3:CODE-39"].PerformClick();
				using (FormMain g = form("tabItems"))
				{
					var bg = get<ToolStripDropDownButton>(g, "barcodeToolStripDropDownButton");
					Assert.Equal(!text, ((ToolStripMenuItem)bg.DropDownItems["barcodetextToolStripMenuItem"]).Checked);
					Assert.True(((ToolStripMenuItem)bg.DropDownItems["3:CODE-39"]).Checked);
					Assert.False(((ToolStripMenuItem)bg.DropDownItems["-1:no_barcode"]).Checked);
				}
				Program.form_main = f;
				// Toggles the text option back and picks no barcode, so later windows do not start
				// with CODE-39.
				bc.DropDownItems["barcodetextToolStripMenuItem"].PerformClick();
				bc.DropDownItems["-1:no_barcode"].PerformClick();

				// The checksum message must contain the SHA-256 of the program's executable in
				// upper-case hex.
				byte[] sha = SHA256.Create().ComputeHash(File.ReadAllBytes(Application.ExecutablePath));
				string cs = answer(() => call(f, "checksumToolStripDropDownButton_Click", null, no)).Single();
				Assert.Contains(string.Concat(sha.Select(b => b.ToString("X2"))), cs);

				// a preview needs a printer queue; without one the reason is shown
				fill_items(f, "1\tA");
				string shown = answer(() => call(f, "printToolStripButton_Click", null, no)).First();
				Assert.True(shown == "PrintPreviewDialog" || shown.Contains("printer"), shown);
			}
		}
	}
}
