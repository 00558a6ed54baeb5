// Tests of ECR3's report, sale and logo jobs (issue 8 B), run through FormMain's handlers against the device stand-in (TCP 8000 and its pty).
using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ECR3;
using Normevio;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
	/// <summary>
	/// bin/DeviceStandIn.exe on TCP 8000 and a pty, temp state; waits while another process holds 8000.
	/// </summary>
	public class TcpDevice : IDisposable
	{
		public string pty, state = Path.GetTempFileName();
		Process p;

		public TcpDevice() { reset(); }

		/// <summary>
		/// (Re)starts the stand-in with an empty memory (ReportSaleTests does so before each test).
		/// </summary>
		public void reset()
		{
			Dispose();
			File.Delete(state);
			// Binding and releasing a listener probes port 8000; while it is taken the loop
			// retries once a second and rethrows on the 62nd failure, about a minute.
			for (int i = 0; ; i++)
				try { var l = new TcpListener(IPAddress.Loopback, 8000); l.Start(); l.Stop(); break; }
				catch (SocketException) { if (i > 60) throw; Thread.Sleep(1000); }
			string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TcpDevice).Assembly.CodeBase).LocalPath), "..", "DeviceStandIn.exe");
			// Shell execution is off so stdout can be redirected; the quotes keep a path with
			// spaces as one argument.
			p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --state " + state) { UseShellExecute = false, RedirectStandardOutput = true });
			pty = p.StandardOutput.ReadLine();
			// The TCP listener may open after that line, so connection is retried up to 52 times,
			// 100 ms apart.
			for (int i = 0; ; i++)
				try { new TcpClient("127.0.0.1", 8000).Close(); break; }
				catch (SocketException) { if (i > 50) throw; Thread.Sleep(100); }
		}

		public void Dispose()
		{
			// A second call does nothing; tests also call it to drop the device in the middle of a
			// job.
			if (p == null) return;
			p.Kill();
			// Waiting for exit frees port 8000 and the state file before the delete and before a
			// restart probes the port.
			p.WaitForExit();
			p = null;
			File.Delete(state);
		}
	}

	/// <summary>
	/// Tests in the "device" collection are not run in parallel with each other, since they share
	/// port 8000 and the static ESD.sock.
	/// </summary>
	[Collection("device")]
	public class ReportSaleTests : IClassFixture<TcpDevice>
	{
		TcpDevice dev;

		public ReportSaleTests(TcpDevice dev)
		{
			if (ESD.sock != null)
				ESD.sock.Close();
			ESD.sock = null;
			this.dev = dev;
			dev.reset();
			Program.lang = "en";
		}

		FormMain form(string tab, string port)
		{
			FormMain f = new FormMain();
			f.Show();
			f.tabMain.SelectedTab = f.tabMain.TabPages[tab];
			get<ToolStripComboBox>(f, "portToolStripComboBox").Text = port == "pty" ? dev.pty : port;
			return f;
		}

		/// <summary>
		/// Types text into a sales cell.
		/// </summary>
		static string type(FormMain f, string col, int row, string text)
		{
			return TestUtil.type(get<DataGridView>(f, "dataSales"), col, row, text);
		}

		/// <summary>
		/// Items 1 Coffee 1.50 A dept 1 (barcode 5201234567890) and 2 Tea 2.25 B dept 2; sells over the
		/// pty 2 Coffee by code with 10 % off and 1 Tea as a receipt, then over TCP as an invoice
		/// (client 3) 1 Coffee by barcode and 3 Tea, 0.50 off the total, 5.00 by card, the rest in cash.
		/// </summary>
		void sell()
		{
			using (FormMain f = form("tabSales", "pty"))
			{
				DataGridView g = get<DataGridView>(f, "dataItems");
				// Values are in the column order of c: name, barcode, price, tax group,
				// department.
				object[,] v = { { "Coffee", "5201234567890", 1.50M, "A", 1 }, { "Tea", "", 2.25M, "B", 2 } };
				string[] c = { "item_name", "item_barcode", "item_price", "item_taxgroup", "item_dept" };
				// n is the index Rows.Add returns for the new row.
				for (int r = 0; r < 2; r++)
					for (int k = 0, n = g.Rows.Add(); k < c.Length; k++)
						g[c[k], n].Value = v[r, k];
				// An empty error text means the code was accepted.
				Assert.Equal("", type(f, "sale_code", 0, "1"));
				type(f, "sale_qty", 0, "2");
				type(f, "sale_disc", 0, "10");
				// An unknown code leaves the row's text empty; typing a valid code in the same row
				// afterwards clears the error.
				Assert.Equal("Unknown code", type(f, "sale_code", 1, "99"));
				Assert.Null(get<DataGridView>(f, "dataSales")["sale_text", 1].Value);
				Assert.Equal("", type(f, "sale_code", 1, "2"));
				// The receipt goes over the pty: Coffee 2 × 1.50 less 10 % is 2.70, with Tea 2.25
				// the total is 4.95.
				Assert.True((bool)call(f, "print_sale"));
				// Starts a new sale so the next one fills rows from 0.
				call(f, "newToolStripButton_Click", null, EventArgs.Empty);
				// Coffee is found here by its barcode rather than its code.
				Assert.Equal("", type(f, "sale_code", 0, "5201234567890"));
				Assert.Equal("", type(f, "sale_code", 1, "2"));
				type(f, "sale_qty", 1, "3");
				get<ComboBox>(f, "sale_clientComboBox").Text = "003 - ACME";
				get<ToolStripComboBox>(f, "portToolStripComboBox").Text = "127.0.0.1";
				get<ListView>(f, "doc_typeListView").Items[1].Selected = true;
				// Discount and card payment are set on the FPSale held in the grid's Tag, since no
				// cells are typed for them.
				FPSale sale = (FPSale)get<DataGridView>(f, "dataSales").Tag;
				sale.sale_hdr.discount_value = 0.50M;
				sale.sale_hdr.paid1 = 5.00M;
				// The invoice is 1.50 + 3 × 2.25 = 8.25, less 0.50 is 7.75: 5.00 by card and 2.75
				// in cash.
				Assert.True((bool)call(f, "print_sale"));
			}
		}

		/// <summary>
		/// Runs download() on the form's tab; returns the message boxes shown.
		/// </summary>
		static string download(FormMain f)
		{
			// The progress window is left out, so an empty string means no message box was shown.
			return string.Join("|", answer(() => call(f, "download")).FindAll(m => m != "FormProgressIO"));
		}

		string report(string tab, string port, DateTime from, DateTime to)
		{
			using (FormMain f = form(tab, port))
			{
				// The department tab uses the dep pickers, any other tab the item pickers; n[2] is
				// the box the report text goes to.
				string[] n = tab == "tabReport3" ? new[] { "date_depStart", "date_depEnd", "textBoxReportDep" } : new[] { "date_itemStart", "date_itemEnd", "textBoxReportItem" };
				((DateTimePicker)get<ToolStripControlHost>(f, n[0]).Control).Value = from;
				((DateTimePicker)get<ToolStripControlHost>(f, n[1]).Control).Value = to;
				string shown = download(f);
				return flat(get<TextBox>(f, n[2]).Text) + shown;
			}
		}

		/// <summary>
		/// Text with each run of blanks and line ends as one space.
		/// </summary>
		static string flat(string s) { return System.Text.RegularExpressions.Regex.Replace(s, @"\s+", " ").Trim(); }

		[Fact]
		public void department_item_and_invoice_reports_are_computed_from_the_sales()
		{
			sell();
			string dep = report("tabReport3", "127.0.0.1", DateTime.Today, DateTime.Today);
			// Department 1 is 2.70 + 1.50 = 4.20 over 3 units, department 2 is 2.25 + 6.75 = 9.00
			// over 4; 13.20 less the 0.50 discount gives 12.70.
			Assert.EndsWith("DPT 01 QTY 3.000 4.20 DPT 02 QTY 4.000 9.00 DISCOUNT/MARKUP -0.50 " + new string('-', 40) + " TOTAL 12.70", dep);
			// The range starts a day earlier, yet both of today's sales are counted.
			Assert.Contains("PLU ---- Coffee QTY 3.000 4.20 PLU ---- Tea QTY 4.000 9.00", report("tabReport4", "pty", DateTime.Today.AddDays(-1), DateTime.Today));
			using (FormMain f = form("tabReport5", "127.0.0.1"))
			{
				((DateTimePicker)get<ToolStripControlHost>(f, "date_invoiceDate").Control).Checked = true;
				Assert.Equal("", download(f));
				Assert.Equal("1", get<ToolStripTextBox>(f, "rpt5_znumToolStripTextBox").Text);
				Assert.Contains("Z 0001 ---", flat(get<TextBox>(f, "textBoxReportInvoice").Text));
				// The invoice was the second document, after the receipt.
				Assert.Contains("INVOICE 000002", flat(get<TextBox>(f, "textBoxReportInvoice").Text));
				Assert.Contains("TOTAL 7.75", flat(get<TextBox>(f, "textBoxReportInvoice").Text));
			}
		}

		[Fact]
		public void report_errors_show_in_the_tab()
		{
			Assert.Equal("Error: There are no fiscal data for the requested period.", report("tabReport3", "127.0.0.1", DateTime.Today, DateTime.Today));
			// The end date lies before the start date.
			Assert.Equal("Error: WRONG DATE RANGE", report("tabReport4", "127.0.0.1", DateTime.Today, DateTime.Today.AddDays(-1)));
			// No device at this serial path.
			Assert.StartsWith("ERROR: ", report("tabReport3", "/dev/ttyS89", DateTime.Today, DateTime.Today));
		}

		[Fact]
		public void a_report_ends_with_an_error_when_the_device_goes_away_while_it_is_busy()
		{
			sell();
			using (FormMain f = form("tabReport3", "127.0.0.1"))
			{
				TextBox box = get<TextBox>(f, "textBoxReportDep");
				box.TextChanged += delegate { if (box.Text.Contains("Wait")) dev.Dispose(); };
				// Split of an empty string yields one empty item, so this demands exactly one
				// non-empty message.
				Assert.Single(download(f).Split('|'), m => m.Length > 0);
				Assert.StartsWith("ERROR: ", box.Text);
			}
		}

		[Fact]
		public void sale_prints_as_receipt_and_invoice_and_the_text_report_counts_it()
		{
			sell();
			using (FormMain f = form("tabReport2", "127.0.0.1"))
			{
				Assert.Equal("", download(f));
				string x = flat(get<TextBox>(f, "textBoxReport").Text);
				Assert.Contains("X REPORT Z 0001", x);
				// Cash is 4.95 from the receipt plus 2.75 from the invoice, 7.70.
				Assert.Contains("RECEIPTS 1 INVOICES 1 VAT A 24.00% 4.11 VAT 0.79 VAT B 13.00% 8.59 VAT 0.99 Card 5.00 CASH 7.70", x);
				Assert.EndsWith("TOTAL 12.70", x);
			}
		}

		[Fact]
		public void invoices_of_a_client_are_listed_and_one_is_shown()
		{
			sell();
			using (var esd = new ESD())
			{
				esd.OpenPort("127.0.0.1", 0);
				// Sends a header command on its own connection so the invoice's company line has
				// known text, then frees the static socket for the form.
				esd.SendCommand("H/1/MY SHOP" + string.Concat(Enumerable.Repeat("/1/", 9)));
				ESD.sock.Close();
				ESD.sock = null;
			}
			using (FormMain f = form("tabReport1", "127.0.0.1"))
			{
				get<ToolStripComboBox>(f, "report_clientToolStripComboBox").Text = "003 - ACME";
				Assert.Equal("", download(f));
				DataGridView g = get<DataGridView>(f, "dataReportInvoices");
				// Invoice 2 for client 3, total 7.75, VAT 1.00.
				Assert.Equal(new object[] { "2", "3", 7.75M, 1.00M }, new[] { g["rpt1_invoice", 0].Value, g["rpt1_client", 0].Value, g["rpt1_total", 0].Value, g["rpt1_vat", 0].Value });
				string xml = null;
				answer(() => xml = (string)call(f, "prepare_invoice", 0, true));
				var doc = new XmlDocument();
				Assert.DoesNotMatch(@"\$\$|@@|\{", xml);
				doc.LoadXml(xml);
				// Attributes give their Value; elements have a null Value and give their inner
				// text.
				Func<string, string> at = q => doc.SelectSingleNode(q).Value ?? doc.SelectSingleNode(q).InnerText;
				Assert.Equal("MY SHOP", at("//company/line").Trim());
				// Tea is 3 × 2.25 = 6.75.
				Assert.Equal(new[] { "Tea", "3", "6.75", "0.78" }, new[] { at("//sale[2]/@name"), at("//sale[2]/@quantity"), at("//sale[2]/@amount"), at("//sale[2]/@vat") });
				Assert.Equal("-0.50", at("//discount/@amount"));
				Assert.Equal(new[] { "Card", "5.00", "CASH", "2.75" }, new[] { at("//payment_name[1]"), at("//payment[1]/@amount"), at("//payment_name[2]"), at("//payment[2]/@amount") });
				Assert.Equal("0.73", at("//vat[2]/@amount"));
				// the HTML goes to the browser control (Mono's shows nothing); no error on the way
				Assert.Empty(answer(() => call(f, "dataReportInvoices_CellDoubleClick", g, new DataGridViewCellEventArgs(0, 0))));
				Assert.True(get<WebBrowser>(f, "webBrowserInvoice").Visible);
				// an invoice the device does not have: its '*' reply
				g["rpt1_invoice", 0].Value = "99";
				Assert.StartsWith("Error # 13 (0x0D)\nThe requested Fiscal record", answer(() => call(f, "fill_invoice"))[0]);
			}
		}

		[Fact]
		public void sold_item_barcode_is_printed_after_its_line_as_the_barcode_menu_chooses()
		{
			using (FormMain f = form("tabSales", "127.0.0.1"))
			{
				DataGridView g = get<DataGridView>(f, "dataItems");
				g.Rows.Add(2);
				g["item_name", 0].Value = "Coffee"; g["item_barcode", 0].Value = "5201234567890"; g["item_price", 0].Value = 1.50M;
				g["item_name", 1].Value = "Tea"; g["item_price", 1].Value = 2.25M;
				var bc = get<ToolStripDropDownButton>(f, "barcodeToolStripDropDownButton");
				Assert.True(bc.Visible);
				// Each layout item found checked is clicked before the text layout is chosen, so
				// the test starts from the same menu state whatever was chosen before.
				foreach (string mi in new[] { "barcodetextToolStripMenuItem", "barcodeverticalToolStripMenuItem" })
					if (((ToolStripMenuItem)bc.DropDownItems[mi]).Checked)
						call(f, "BarcodeMenu_Click", bc.DropDownItems[mi], EventArgs.Empty);
				call(f, "BarcodeMenu_Click", bc.DropDownItems["barcodetextToolStripMenuItem"], EventArgs.Empty);
				// The first sale prints with EAN-13 barcodes, the second with none.
				foreach (string type_mi in new[] { "1:EAN-13", "-1:no_barcode" })
				{
					call(f, "BarcodeMenu_Click", bc.DropDownItems[type_mi], EventArgs.Empty);
					call(f, "newToolStripButton_Click", null, EventArgs.Empty);
					type(f, "sale_code", 0, "1");
					type(f, "sale_code", 1, "2");
					Assert.True((bool)call(f, "print_sale"));
				}
				// The state file keeps each document on a line "doc N=" with its line ends written
				// as \n.
				string[] docs = File.ReadAllLines(dev.state).Where(l => l.StartsWith("doc 1=") || l.StartsWith("doc 2=")).ToArray();
				// Coffee's sale line is followed by a B line before Tea's line; Tea has no
				// barcode, so it gets no B line.
				Assert.Matches(@"\\nS\tCoffee\t[^\\]*\\nB\tht101012520123456789\t[^\\]*\\nS\tTea\t", docs[0]);
				Assert.DoesNotContain("\\nB\t", docs[1]);
			}
		}

		[Fact]
		public void logo_is_picked_previewed_listed_and_uploaded()
		{
			// A blank 64 × 32 bitmap in a temp folder serves as the logo.
			string dir = Path.Combine(Path.GetTempPath(), "ecr3_logo"), bmp = Path.Combine(dir, "logo.bmp");
			Directory.CreateDirectory(dir);
			using (var b = new System.Drawing.Bitmap(64, 32))
				b.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
			using (FormMain f = form("tabLogo", "127.0.0.1"))
			{
				var cb = get<ToolStripComboBox>(f, "logoToolStripComboBox");
				cb.Text = bmp;
				// After browsing with its dialogs answered, the path set in the box is expected
				// first in the list, in the preview's Tag and first among the recent logos in the
				// registry.
				answer(() => call(f, "logo_browseToolStripButton_Click", null, EventArgs.Empty));
				Assert.Equal(bmp, cb.Items[0]);
				Assert.Equal(bmp, get<PictureBox>(f, "logoPictureBox").Image.Tag);
				Assert.Equal(bmp, ((string[])Program.ReadRegistry(Microsoft.Win32.Registry.CurrentUser, @"Software\Normevio\ECR", "RecentLogo"))[0]);
				Assert.Empty(answer(() => call(f, "upload")));
				Assert.Contains("logo=" + Convert.ToBase64String(File.ReadAllBytes(bmp)), File.ReadAllText(dev.state));
				// without a device
				get<ToolStripComboBox>(f, "portToolStripComboBox").Text = "/dev/ttyS89";
				// Without a device the upload shows exactly one message.
				Assert.Single(answer(() => call(f, "upload")));
			}
		}
	}
}
