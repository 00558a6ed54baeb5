// EDItems: editor of the items table (grid dataItems); the GR_Brivalin device reads and writes it over ESD.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace ECR3
{
	/// <summary>
	/// Items, a growing table numbered from 1. GR_Brivalin record, '/'-separated:
	///   write "J/no/name/barcode/price/user_price/unit_name/tax_group/single_tran/dept/in_stock/count_mode"
	///   read  "I/no", reply "no/name/barcode/price/user_price/unit_name/tax_group/single_tran/dept/in_stock/count_mode/sold/value/refund/refund_value"
	/// Reply widths (fields): name 24, barcode 13, unit_name 6 and tax_group 1 are exact (blank
	/// padded); every other field is free (-1). The same widths cut the text sent. The last four
	/// are device totals, read only. Numbers are sent in invariant culture ("12.50"), the combo
	/// values (user_price, single_tran, count_mode) and dept as integers.
	/// </summary>
	public class EDItems : BaseECR
	{
		private int[] fields = new int[] { -1, 24, 13, -1, -1, 6, 1, -1, -1, -1, -1, -1, -1, -1, -1 };

		public EDItems(ECRDataGrid data)
			: base(data)
		{
		}

		public override int MaxRows
		{
			get
			{
				return Program.num_articles;
			}
		}

		public override int InitRows
		{
			get
			{
				return -1;
			}
		}

		public override int RowBase
		{
			get
			{
				// Item numbers start at 1, as item files number them (LoadFromFile puts item id
				// at row id - 1).
				return 1;
			}
		}

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["item_name"].Value = str_data(data[1]);
			row.Cells["item_barcode"].Value = str_data(data[2]);
			row.Cells["item_price"].Value = dec_data(data[3]);
			row.Cells["item_user_price"].Value = (int)dec_data(data[4]);
			row.Cells["item_unit_name"].Value = str_data(data[5]);
			row.Cells["item_taxgroup"].Value = str_data(data[6]);
			row.Cells["item_single_tran"].Value = (int)dec_data(data[7]);
			row.Cells["item_dept"].Value = (int)dec_data(data[8]);
			row.Cells["item_in_stock"].Value = dec_data(data[9]);
			row.Cells["item_count_mode"].Value = (int)dec_data(data[10]);
			row.Cells["item_sold"].Value = dec_data(data[11]);
			row.Cells["item_value"].Value = dec_data(data[12]);
			row.Cells["item_refund"].Value = dec_data(data[13]);
			row.Cells["item_refund_val"].Value = dec_data(data[14]);
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			// Only GR_Brivalin devices are written; on the FP path res[0] is ignored.
			if (!Program.GR_Brivalin)
				return;
			Normevio.ESD esd = (Normevio.ESD)res[0];
			res.Clear();
			esd.SendCommand(String.Format(CultureInfo.InvariantCulture, "J/{0}/{1}/{2}/{3}/{4}/{5}/{6}/{7}/{8}/{9}/{10}", r + RowBase,
				fix(grid["item_name", r].Value, fields[1]),
				fix(grid["item_barcode", r].Value, fields[2]),
				grid["item_price", r].Value ?? 0M,
				grid["item_user_price", r].Value ?? 0,
				fix(grid["item_unit_name", r].Value, fields[5]),
				fix(grid["item_taxgroup", r].Value, fields[6]),
				grid["item_single_tran", r].Value ?? 0,
				grid["item_dept", r].Value ?? 0,
				grid["item_in_stock", r].Value ?? 0M,
				grid["item_count_mode", r].Value ?? 0));
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			// Only GR_Brivalin devices are read; other devices load nothing.
			if (Program.GR_Brivalin)
				download_data(p, "I/{1}", fields, -1);
		}
	}
}
