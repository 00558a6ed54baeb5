/*
 * Reads and writes up to 100 packet records. Download with "Z1;R;" and the eleven-field layout
 * fills name, price, sales and refund totals and counts, last Z and its time. Upload sends only
 * the name (fitted to 34 characters) and price with "Z1;W;", so the counters are only read.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDPacket : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return -1;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 100;
			}
		}

		private int[] fields = new int[] { 1, 1, 3, 34, 11, 11, 11, 11, 11, 5, 16 };

		public EDPacket(ECRDataGrid data) : base(data) { }

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["pack_name"].Value = str_data(data[3]);
			row.Cells["pack_price"].Value = dec_data(data[4]);
			row.Cells["pack_sales"].Value = dec_data(data[5]);
			row.Cells["pack_sales_qty"].Value = dec_data(data[6]);
			row.Cells["pack_refund"].Value = dec_data(data[7]);
			row.Cells["pack_refund_qty"].Value = dec_data(data[8]);
			row.Cells["pack_last_z"].Value = dec_data(data[9]);
			// The time entry is trimmed because it comes in a fixed 16-character field.
			row.Cells["pack_z_time"].Value = str_data(data[10]).Trim();
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			Normevio.FP fp = (Normevio.FP)res[0];
			res.Clear();
			// Row numbers have three digits, e.g. 001 for row 0 with a RowBase of 1.
			fp.SendCommand(true, "Z1;W;{0:000};{1};{2}", r + RowBase
				, fix(grid["pack_name", r].Value, fields[3]), grid["pack_price", r].Value);
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			download_data(p, "Z1;R;", fields, -3);
		}
	}
}
