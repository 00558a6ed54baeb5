// Tests of ECR3's dialogs: price factor, client discounts (prepare_invoice is tested against the device stand-in in ReportSaleTests).
using System;
using System.Threading;
using System.Windows.Forms;
using ECR3;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
	public class DialogTests
	{
		[Fact]
		public void price_factor_multiplies_prices_and_an_empty_one_changes_nothing()
		{
			using (FormMain f = new FormMain())
			{
				// Both grids get the same number of rows: each item has a price, and each
				// set-price row starts empty.
				DataGridView items = get<DataGridView>(f, "dataItems"), set = get<DataGridView>(f, "dataSetPrice");
				string ip = get<DataGridViewColumn>(f, "item_price").Name, sp = get<DataGridViewColumn>(f, "sp_price").Name;
				items.Rows.Clear();
				set.Rows.Clear();
				foreach (decimal p in new[] { 10.00M, 2.50M })
				{
					items[ip, items.Rows.Add()].Value = p;
					set.Rows.Add();
				}
				// An empty factor comes first, then 0.05; the dot is swapped for the culture's
				// decimal separator so the dialog can parse the text.
				foreach (string k in new[] { "", "0.05" })
					answer(() => call(f, "menu_options"),
						frm => { if (frm is FormOptions) ((FormOptions)frm).textBoxM.Text = k.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator); });
				// 2.50 x 0.05 = 0.125 rounds to even: 0.12; the empty factor before it left both prices alone
				Assert.Equal(new object[] { 0.50M, 0.12M }, new[] { items[ip, 0].Value, items[ip, 1].Value });
				// The set-price rows were empty, yet they end with the same prices as the items.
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
				// The fill callback sets discounts only in the client discount dialog and leaves
				// any other dialog as it is.
				answer(fill: frm =>
				{
					var d = frm as FormClientDiscounts;
					if (d == null)
						return;
					d.gridClientDiscounts["cd_discount", 2].Value = 3;
					d.gridClientDiscounts["cd_discount", 5].Value = 1;
				}, job: () => call(f, "dataClients_CellContentClick", clients, new DataGridViewCellEventArgs(clients.Columns[cd].Index, r)));
				// The cell's Tag keeps one discount number per department.
				int[] dsc = (int[])clients[cd, r].Tag;
				Assert.Equal(Program.num_departments, dsc.Length);
				Assert.Equal(new[] { 0, 0, 3, 0, 0, 1 }, new[] { dsc[0], dsc[1], dsc[2], dsc[3], dsc[4], dsc[5] });
				// Two departments have a nonzero discount, and the cell shows 2.
				Assert.Equal(2, Convert.ToInt32(clients[cd, r].Value));
				// a stored number beyond the discount list leaves its cell unset; OK makes it 0
				dsc[2] = 99;
				answer(() => call(f, "dataClients_CellContentClick", clients, new DataGridViewCellEventArgs(clients.Columns[cd].Index, r)));
				// The 99 came back as 0, leaving one nonzero entry, so the cell shows 1.
				Assert.Equal(new[] { 0, 1 }, new[] { ((int[])clients[cd, r].Tag)[2], Convert.ToInt32(clients[cd, r].Value) });
			}
		}
	}
}
