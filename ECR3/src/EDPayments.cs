/*
 * Reads and writes the seven payment rows of a fiscal printer. "dP;{1}" reads name and type, and
 * "DP;row;name;type" writes them, with the name fitted to 10 characters.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDPayments : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return 7;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 7;
			}
		}

		private int[] fields = new int[] { 1, 1, 10, 1 };

		public EDPayments(ECRDataGrid data) : base(data) { }

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["pay_name"].Value = str_data(data[2]);
			row.Cells["pay_type"].Value = (int)dec_data(data[3]);
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			// Rows with no type send nothing, and res is then left holding the printer object
			// instead of being cleared.
			if (grid["pay_type", r].Value != null)
			{
				Normevio.FP fp = (Normevio.FP)res[0];
				res.Clear();
				fp.SendCommand(true, "DP;{0};{1};{2}", r + RowBase
					, fix(grid["pay_name", r].Value, fields[2]), grid["pay_type", r].Value);
			}
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			download_data(p, "dP;{1}", fields, -1);
		}
	}
}
