// Tests of ECR3's device jobs (issue 8 A): get info, device search, download and upload of each kept table, the network tool button; through FormMain's handlers against the stand-in (TCP 127.0.0.1 and its pty).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ECR3;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
	/// <summary>
	/// TcpDevice (TCP 8000 and a pty) serves the jobs; StandIn (pty linked as /dev/ttyS90) is what the search finds.
	/// </summary>
	[Collection("device")]
	public class DeviceJobsTests : IClassFixture<TcpDevice>, IClassFixture<StandIn>, IDisposable
	{
		/// <summary>
		/// The TcpDevice fixture listens on this loopback address at port 8000.
		/// </summary>
		const string TCP = "127.0.0.1";
		string pty;
		TcpDevice dev;
		/// <summary>
		/// Static settings that the tests change; Dispose restores them from this array in the same
		/// order.
		/// </summary>
		int[] saved = { Program.num_articles, Program.num_clients, Program.num_departments, Program.num_oper, Program.num_headers, Program.hdr_length, Normevio.ESD.retries };

		public DeviceJobsTests(TcpDevice dev, StandIn linked)
		{
			pty = dev.pty;
			this.dev = dev;
			Program.lang = "en";
			// Every table limit is set to 3, so each job works on three records.
			Program.num_articles = Program.num_clients = Program.num_departments = Program.num_oper = 3;
		}

		public void Dispose()
		{
			Program.num_articles = saved[0]; Program.num_clients = saved[1]; Program.num_departments = saved[2];
			Program.num_oper = saved[3]; Program.num_headers = saved[4]; Program.hdr_length = saved[5]; Normevio.ESD.retries = saved[6];
			// ESD.sock is static and shared, so it is closed here and the next test opens its own
			// connection.
			if (Normevio.ESD.sock != null) { Normevio.ESD.sock.Close(); Normevio.ESD.sock = null; }
		}

		/// <summary>
		/// Shows the form, selects the tab by name, types the port into the port box, and picks the
		/// first listed speed.
		/// </summary>
		static FormMain form(string tab, string port)
		{
			FormMain f = new FormMain();
			f.Show();
			f.tabMain.SelectedTab = f.tabMain.TabPages[tab];
			get<ToolStripComboBox>(f, "portToolStripComboBox").Text = port;
			get<ToolStripComboBox>(f, "speedToolStripComboBox").SelectedIndex = 0;
			return f;
		}

		/// <summary>
		/// Runs a private FormMain handler with a null sender and returns what answer collected
		/// from the dialogs the handler showed.
		/// </summary>
		static List<string> run(FormMain f, string handler) { return answer(() => call(f, handler, null, EventArgs.Empty)); }

		/// <summary>
		/// Sends Ctrl plus the key through the form's KeyDown handler, as the keyboard shortcut
		/// would.
		/// </summary>
		static List<string> ctrl(FormMain f, Keys k) { return answer(() => call(f, "FormMain_KeyDown", f, new KeyEventArgs(Keys.Control | k))); }

		/// <summary>
		/// Joins both status labels with "|", so "|" alone means both labels are empty.
		/// </summary>
		static string status(FormMain f) { return f.serialToolStripStatusLabel.Text + "|" + f.versionToolStripStatusLabel.Text; }

		/// <summary>
		/// Puts the rows into the tab's grid, uploads them, clears the grid and downloads it (Ctrl+U
		/// and Ctrl+D, or the toolbar); the grid must then show the same values. Returns the messages.
		/// </summary>
		List<string> round_trip(string tab, string port, bool keys, string[] cols, params object[][] rows)
		{
			using (FormMain f = form(tab, port))
			{
				ECRDataGrid g = get<BaseECR>(f, "ed").grid;
				for (int r = 0; r < rows.Length; r++)
				{
					while (r >= g.Rows.Count || g.Rows[r].IsNewRow) g.Rows.Add();
					for (int c = 0; c < cols.Length; c++) g[cols[c], r].Value = rows[r][c];
				}
				List<string> shown = keys ? ctrl(f, Keys.U) : run(f, "uploadToolStripButton_Click");
				((BaseECR)g.Tag).ClearTable();
				// The first column must be empty after ClearTable, so any value that comes back
				// after the download was read from the device.
				foreach (DataGridViewRow row in g.Rows) Assert.Null(row.Cells[cols[0]].Value);
				shown.AddRange(keys ? ctrl(f, Keys.D) : run(f, "downloadToolStripButton_Click"));
				for (int r = 0; r < rows.Length; r++)
					for (int c = 0; c < cols.Length; c++)
						Assert.Equal(rows[r][c], g[cols[c], r].Value);
				return shown;
			}
		}

		[Fact]
		public void get_info_shows_serial_and_version_over_tcp_and_serial_then_not_from_an_absent_address()
		{
			foreach (string port in new[] { TCP, pty, "127.0.0.2" })
				using (FormMain f = form("tabItems", port))
				{
					Assert.Equal(port.StartsWith("127.0.0.2") ? 1 : 0, run(f, "getinfoToolStripMenuItem_Click").Count);
					Assert.Equal(port.StartsWith("127.0.0.2") ? "|" : "Device found, serial # BR000127|5.00", status(f));
				}
		}

		[Fact]
		public void search_stops_at_the_stand_in_and_finds_nothing_without_it()
		{
			// One retry per port keeps the search over every candidate port short.
			Normevio.ESD.retries = 1;
			using (FormMain f = form("tabItems", "COM7"))
			{
				Assert.Empty(run(f, "searchToolStripButton_Click"));
				// The search leaves the port box on the linked device path it stopped at.
				Assert.Equal(StandIn.LINK, get<ToolStripComboBox>(f, "portToolStripComboBox").Text);
				Assert.StartsWith("BR000127|", status(f));
				// With the link moved away the search finds nothing and empties the status;
				// finally puts the link back for later tests.
				File.Move(StandIn.LINK, StandIn.LINK + ".off");
				try { Assert.Empty(run(f, "searchToolStripButton_Click")); }
				finally { File.Move(StandIn.LINK + ".off", StandIn.LINK); }
				Assert.Equal("|", status(f));
			}
		}

		[Fact]
		public void items_upload_all_then_only_the_selected_row()
		{
			string[] cols = { "item_name", "item_barcode", "item_price", "item_unit_name", "item_taxgroup", "item_dept", "item_in_stock" };
			// Uploading every row asks this question before any row is written.
			Assert.Contains("Items: write all items to the device?", round_trip("tabItems", TCP, false, cols,
				new object[] { "Coffee", "5201234567890", 2.50M, "kg", "A", 1, 10M }, new object[] { "Tea", "", 1.20M, "", "B", 2, 0M }));
			using (FormMain f = form("tabItems", TCP))
			{
				DataGridView g = get<DataGridView>(f, "dataItems");
				// A new window with two rows in which only row 1 is selected, so Ctrl+U writes
				// that one row.
				g.Rows.Add(2);
				g["item_name", 0].Value = "Milk";
				g["item_name", 1].Value = "Juice";
				g.ClearSelection();
				g.Rows[1].Selected = true;
				Assert.Contains("Write the selected row to the device?", ctrl(f, Keys.U));
				((BaseECR)g.Tag).ClearTable();
				ctrl(f, Keys.D);
				// Row 0 comes back as the "Coffee" uploaded earlier, because "Milk" was never
				// written; row 1 is the uploaded "Juice", and row 2 comes back as "".
				Assert.Equal(new object[] { "Coffee", "Juice", "" }, new[] { g["item_name", 0].Value, g["item_name", 1].Value, g["item_name", 2].Value });
			}
		}

		[Fact]
		public void departments_keep_the_v5_category_over_serial()
		{
			round_trip("tabSubgroups", pty, true, new[] { "dept_name", "dept_price", "dept_user_price", "dept_price_limit", "dept_tax_group", "dept_category" },
				new object[] { "Food", 1.50M, 1, 99.99M, "A", 3 }, new object[] { "Drinks", 0M, 0, 500M, "B", 2 });
			Assert.True(Program.GR_Brivalin_V5);
		}

		[Fact]
		public void clients_come_back_equal()
		{
			round_trip("tabClients", TCP, true, new[] { "cl_name", "cl_profession", "cl_tax_office", "cl_person", "cl_vatnumber", "cl_address", "cl_citizen_card" },
				new object[] { "Alpha SA", "Retail", "Athens A", "G. Papas", "123456789", "Odos 1", "AB123456" });
		}

		[Fact]
		public void operators_come_back_equal_over_serial()
		{
			round_trip("tabOperators", pty, false, new[] { "op_name", "op_password" }, new object[] { "Maria", "1234" }, new object[] { "Nikos", "" });
		}

		[Fact]
		public void categories_and_settings_come_back_equal()
		{
			// Both grids have a single text column checked across two rows, while settings hold
			// one row of four values.
			round_trip("tabCategories", TCP, false, new[] { "cat_name" }, new object[] { "Bakery" }, new object[] { "Dairy" });
			round_trip("tabSettings", TCP, true, new[] { "opt_ticket", "opt_discount", "opt_addition", "opt_price_limit" }, new object[] { 5M, 10.5M, 2M, 999.99M });
		}

		[Fact]
		public void header_lines_keep_centring_and_double_width()
		{
			using (FormMain f = form("tabCompanyInfo", pty))
			{
				DataGridView g = get<DataGridView>(f, "dataCompanyInfo");
				g["hdr_text", 0].Value = "SHOP";
				g["hdr_align", 0].Value = 1;
				g["hdr_text", 1].Value = "Main St 1";
				g["hdr_width", 1].Value = true;
				g["hdr_text", 2].Value = "Tel 123";
				// With hdr_align 1, "SHOP" already carries 16 leading spaces, and the bold button
				// puts '^' before each character of the current cell's "Tel 123".
				g.CurrentCell = g["hdr_text", 2];
				run(f, "boldToolStripButton_Click");
				g["hdr_text", 11].Value = "Thank you";
				Assert.Equal(new object[] { new string(' ', 16) + "SHOP", "^T^e^l^ ^1^2^3" }, new[] { g["hdr_text", 0].Value, g["hdr_text", 2].Value });
				Assert.Contains("The header lines on the device will change. Continue?", run(f, "uploadToolStripButton_Click"));
				((BaseECR)g.Tag).ClearTable();
				run(f, "downloadToolStripButton_Click");
				Assert.Equal(new object[] { new string(' ', 16) + "SHOP", 1, "Main St 1", true, "Tel 123", true, "Thank you" },
					new[] { g["hdr_text", 0].Value, g["hdr_align", 0].Value, g["hdr_text", 1].Value, g["hdr_width", 1].Value, g["hdr_text", 2].Value, g["hdr_width", 2].Value, g["hdr_text", 11].Value });
			}
		}

		[Fact]
		public void absent_device_error_reply_and_short_reply_are_reported()
		{
			// An address with no listener and a serial path that does not exist are each reported
			// in exactly one message and leave both status labels empty.
			foreach (string port in new[] { "127.0.0.2", "/dev/ttyS_none" })
				using (FormMain f = form("tabItems", port))
				{
					Assert.Single(run(f, "getinfoToolStripMenuItem_Click"));
					Assert.Equal("|", status(f));
				}
			Program.num_headers = 13;   // the device has 12 header lines: "[/12" gets error 06
			using (FormMain f = form("tabCompanyInfo", TCP))
				Assert.Contains(run(f, "downloadToolStripButton_Click"), s => s.StartsWith("Error 0x06"));
			Program.num_headers = 12;
			Program.hdr_length = 40;   // its 35-character lines are short for 40
			using (FormMain f = form("tabCompanyInfo", pty))
				Assert.Contains(run(f, "downloadToolStripButton_Click"), s => s.EndsWith("Wrong response content; Communication error."));
		}

		[Fact]
		public void a_refused_handshake_leaves_no_connection_behind()
		{
			dev.Dispose();   // the peer below takes port 8000
			try
			{
				// asked for the password twice, then a reply that is none of the handshake's
				foreach (byte[] replies in new[] { new byte[] { 0x69, 0x69 }, new byte[] { 0x42 } })
				{
					// This listener takes the fixture's place at port 8000 and sends each reply in
					// turn after receiving a request.
					var l = new TcpListener(IPAddress.Loopback, 8000);
					l.Start();
					var peer = new Thread(() =>
					{
						using (Socket s = l.AcceptSocket())
						{
							foreach (byte r in replies)
							{
								s.Receive(new byte[16]);
								s.Send(new[] { r });
							}
							// Keeps the socket open a little longer, so the client reads the last
							// reply before the connection drops.
							Thread.Sleep(300);
						}
					});
					peer.Start();
					try
					{
						// OpenPort must fail on both reply sequences and must not leave ESD.sock
						// set.
						Assert.ThrowsAny<Exception>(() => new Normevio.ESD().OpenPort(TCP, 0));
						Assert.Null(Normevio.ESD.sock);
					}
					finally { peer.Join(); l.Stop(); }
				}
			}
			finally { dev.reset(); }
		}

		[Fact]
		public void network_tool_gets_port_and_speed_only_for_a_serial_port()
		{
			foreach (string port in new[] { pty, TCP })
				using (FormMain f = form("tabItems", port))
				{
					// The network tool button shows no dialog; with speed index 0, a serial port
					// gives the tool the single argument "port:115200", and TCP gives it none.
					Assert.Empty(run(f, "netToolStripButton_Click"));
					Assert.Equal(port == TCP ? "" : port + ":115200", started_net_tool());
				}
		}

		/// <summary>
		/// Waits for the network tool this process started, ends it by its id and returns its arguments.
		/// </summary>
		static string started_net_tool()
		{
			// This process id as text, compared with each process's parent id.
			string me = Process.GetCurrentProcess().Id.ToString();
			// Checks every running process up to 100 times, 100 ms apart, so it gives up after
			// about ten seconds.
			for (int t = 0; t < 100; t++, Thread.Sleep(100))
				foreach (string d in Directory.GetDirectories("/proc"))
				{
					string[] cmd;
					try
					{
						// The fourth space-separated field of /proc/<pid>/stat is the parent
						// process id; processes started by others are skipped.
						if (File.ReadAllText(d + "/stat").Split(' ')[3] != me) continue;
						// cmdline separates arguments with NUL and ends with one, so the last
						// split element is empty and is left out of the join below.
						cmd = File.ReadAllText(d + "/cmdline").Split('\0');
					}
					catch (Exception) { continue; }
					int i = Array.FindIndex(cmd, a => a.EndsWith("NetworkSettings_Brivalin.exe"));
					if (i < 0) continue;
					// Ends the tool so no window stays open after the test.
					Process.GetProcessById(int.Parse(Path.GetFileName(d))).Kill();
					return string.Join(" ", cmd, i + 1, cmd.Length - i - 2);
				}
			return null;
		}
	}
}
