/*
 * Maps the device's category table onto a grid and back. The GR_Brivalin flag selects everything
 * per device: the field layout set in the constructor, the read command, which record entries
 * fill_row reads, and the write path. That path is an ESD "R" command on GR_Brivalin and an FP
 * "Y…;P" command otherwise. download_data reads records using the fields array and hands each one
 * to fill_row, and prepare_upload sends one row at a time.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDCategory : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return 30;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 30;
			}
		}

		private int[] fields = new int[] { 2, 23, 11, 11 };

		public EDCategory(ECRDataGrid data)
			: base(data)
		{
			// Field layouts differ by device. GR_Brivalin has the name second with width 23; the
			// others have a leading skipped field, then a one-char field, then the name.
			if (Program.GR_Brivalin)
			{
				fields = new int[] { 2, 23, -1, -1, -1, -1 };
			}
			else
			{
				fields = new int[] { -1, 1, 23, -1, -1, -1 };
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
			if (Program.GR_Brivalin)
			{
				row.Cells["cat_name"].Value = str_data(data[1]);
				row.Cells["cat_turnover"].Value = dec_data(data[2]);
				row.Cells["cat_sold"].Value = dec_data(data[3]);
				// Refund columns are filled only when the record has more than five entries, since
				// entries 4 and 5 are read.
				if (data.Count > 5)
				{
					row.Cells["cat_refund_turnover"].Value = dec_data(data[4]);
					row.Cells["cat_refund_count"].Value = dec_data(data[5]);
				}
			}
			else
			{
				row.Cells["cat_name"].Value = str_data(data[2]);
				row.Cells["cat_turnover"].Value = dec_data(data[3]);
				row.Cells["cat_sold"].Value = dec_data(data[4]);
				row.Cells["cat_refund_turnover"].Value = dec_data(data[5]);
			}
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			if (Program.GR_Brivalin)
			{
				// res[0] carries the device object; res is cleared so no other bytes are queued
				// for this row.
				Normevio.ESD esd = (Normevio.ESD)res[0];
				res.Clear();
				esd.SendCommand("R", (r + RowBase).ToString(),
					fix(grid["cat_name", r].Value, fields[1]));
				return;
			}
			Normevio.FP fp = (Normevio.FP)res[0];
			res.Clear();
			// The name width in this layout is fields[2], and the row number has two digits, e.g.
			// row 4 with a RowBase of 1 gives "Y05;P;name".
			fp.SendCommand(true, "Y{0:00};P;{1}", r + RowBase, fix(grid["cat_name", r].Value, fields[2]));
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			if (Program.GR_Brivalin)
			{
				download_data(p, "Q/{1}", fields, -1);
				return;
			}
			download_data(p, "Y{1};R", fields, -1);
		}
	}
}
