// Tests of ECR3's dialogs and invoice template: price factor, client discounts, prepare_invoice (device side: a loopback socket in the test).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ECR3;
using Normevio;
using Xunit;

namespace Tests
{
	public class DialogTests
	{
		const BindingFlags ALL = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		static T get<T>(FormMain f, string name)
		{
			return (T)typeof(FormMain).GetField(name, ALL).GetValue(f);
		}

		static object call(FormMain f, string name, params object[] args)
		{
			return typeof(FormMain).GetMethod(name, ALL).Invoke(f, args);
		}

		/// <summary>
		/// Runs job while a timer answers every modal window it opens: fill gets each one, then its
		/// accept button is pressed (or, without one, it closes with OK).
		/// </summary>
		static void answer(Action<Form> fill, Action job)
		{
			using (var t = new System.Windows.Forms.Timer { Interval = 300 })
			{
				t.Tick += (s, e) =>
				{
					var open = new List<Form>();
					foreach (Form frm in Application.OpenForms)
						open.Add(frm);
					foreach (Form frm in open)
					{
						if (frm is FormMain || !frm.Visible)
							continue;
						fill(frm);
						if (frm.AcceptButton != null)
							frm.AcceptButton.PerformClick();
						else
							frm.DialogResult = DialogResult.OK;
					}
				};
				t.Start();
				job();
			}
		}

		[Fact]
		public void price_factor_multiplies_prices_and_an_empty_one_changes_nothing()
		{
			using (FormMain f = new FormMain())
			{
				DataGridView items = get<DataGridView>(f, "dataItems"), set = get<DataGridView>(f, "dataSetPrice");
				string ip = get<DataGridViewColumn>(f, "item_price").Name, sp = get<DataGridViewColumn>(f, "sp_price").Name;
				items.Rows.Clear();
				set.Rows.Clear();
				foreach (decimal p in new[] { 10.00M, 2.50M })
				{
					items[ip, items.Rows.Add()].Value = p;
					set.Rows.Add();
				}
				foreach (string k in new[] { "", "0.05" })
					answer(frm => { if (frm is FormOptions) ((FormOptions)frm).textBoxM.Text = k.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator); },
						() => call(f, "menu_options"));
				// 2.50 x 0.05 = 0.125 rounds to even: 0.12; the empty factor before it left both prices alone
				Assert.Equal(new object[] { 0.50M, 0.12M }, new[] { items[ip, 0].Value, items[ip, 1].Value });
				Assert.Equal(new object[] { 0.50M, 0.12M }, new[] { set[sp, 0].Value, set[sp, 1].Value });
			}
		}

		[Fact]
		public void client_discounts_set_in_the_dialog_land_in_the_row()
		{
			using (FormMain f = new FormMain())
			{
				DataGridView clients = get<DataGridView>(f, "dataClients");
				string cd = get<DataGridViewColumn>(f, "cl_discount").Name;
				int r = clients.Rows.Add();
				clients[get<DataGridViewColumn>(f, "cl_name").Name, r].Value = "Client A";
				answer(frm =>
				{
					var d = frm as FormClientDiscounts;
					if (d == null)
						return;
					d.gridClientDiscounts["cd_discount", 2].Value = 3;
					d.gridClientDiscounts["cd_discount", 5].Value = 1;
				}, () => call(f, "dataClients_CellContentClick", clients, new DataGridViewCellEventArgs(clients.Columns[cd].Index, r)));
				int[] dsc = (int[])clients[cd, r].Tag;
				Assert.Equal(Program.num_deptartments, dsc.Length);
				Assert.Equal(new[] { 0, 0, 3, 0, 0, 1 }, new[] { dsc[0], dsc[1], dsc[2], dsc[3], dsc[4], dsc[5] });
				Assert.Equal(2, Convert.ToInt32(clients[cd, r].Value));
			}
		}

		[Fact]
		public void invoice_template_gets_every_placeholder_filled()
		{
			string[] records = { "\x11" + "2;1.50;3.00;Coffee;24;1;A;x", "\x13" + "0;1;0;10;0.30;;24", "\x19" + "Cash",
				"\x1A" + "1;0;0;3.30", "\x16" + "3.30", "\x17" + "0.64;A", "\x18" + "0.00;A", "@" };
			var reply = new List<byte> { 6 };
			foreach (string rec in records)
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
			ESD.sock = new TcpClient("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port) { ReceiveTimeout = 2000 };
			try
			{
				using (FormMain f = new FormMain())
				{
					get<ToolStripComboBox>(f, "portToolStripComboBox").Text = "127.0.0.1";
					get<ToolStripComboBox>(f, "speedToolStripComboBox").SelectedIndex = 0;
					// company header line n is record F0+n, 35 bytes as the device keeps it
					byte[] hdr = new byte[36];
					hdr[0] = 0xF0;
					Encoding.ASCII.GetBytes("MY SHOP".PadRight(35), 0, 35, hdr, 1);
					get<ArrayList>(f, "company_info").Add(hdr);
					DataGridView inv = get<DataGridView>(f, "dataReportInvoices");
					inv[get<DataGridViewColumn>(f, "rpt1_invoice").Name, inv.Rows.Add()].Value = "12";
					string res = (string)call(f, "prepare_invoice", 0, true);
					Assert.DoesNotContain("$$", res);
					Assert.DoesNotContain("@@", res);
					Assert.DoesNotContain("{", res);
					var doc = new XmlDocument();
					doc.LoadXml("<r>" + res + "</r>");
					Assert.Equal("MY SHOP", doc.SelectSingleNode("//company/line").InnerText);
					Assert.Equal("Coffee", doc.SelectSingleNode("//sale/@name").Value);
					Assert.Equal("0.58", doc.SelectSingleNode("//sale/@vat").Value);
					Assert.Equal("%", doc.SelectSingleNode("//discount/@percent").Value);
					Assert.Equal("Cash", doc.SelectSingleNode("//payment_name").InnerText);
					Assert.Equal("3.30", doc.SelectSingleNode("//payment/@amount").Value);
					Assert.Equal("0.64", doc.SelectSingleNode("//vat/@amount").Value);
				}
			}
			finally { ESD.sock.Close(); ESD.sock = null; l.Stop(); peer.Join(); }
		}
	}
}
