/*
 * Reads and writes up to 100 item text lines. Download uses "Z2;R;" and fill_row shows the fourth
 * entry. prepare_upload sends "Z2;W;" with a three-digit row number and the text fitted to 35
 * characters, e.g. "Z2;W;001;text" for row 0 with a RowBase of 1.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDItemText : BaseECR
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

		private int[] fields = new int[] { 1, 1, 3, 35 };

		public EDItemText(ECRDataGrid data) : base(data) { }

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["itxt_name"].Value = str_data(data[3]);
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			Normevio.FP fp = (Normevio.FP)res[0];
			res.Clear();
			fp.SendCommand(true, "Z2;W;{0:000};{1}", r + RowBase
				, fix(grid["itxt_name", r].Value, fields[3]));
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			download_data(p, "Z2;R;", fields, -3);
		}
	}
}
