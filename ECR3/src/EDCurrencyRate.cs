/*
 * Reads and writes the two currency-rate rows of a fiscal printer. Download uses "dC;{1}" with the
 * five-field layout, and fill_row takes name, rate and enable flag from entries 2 to 4.
 * prepare_upload takes the printer object from res[0], clears res and sends one "DC" command for
 * the row.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDCurrencyRate : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return 2;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 2;
			}
		}

		private int[] fields = new int[] { 1, 1, 3, 10, 1 };

		public EDCurrencyRate(ECRDataGrid data) : base(data) { }

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["crn_name"].Value = str_data(data[2]);
			row.Cells["crn_rate"].Value = dec_data(data[3]);
			// The enable flag is true only when the entry reads as 1.
			row.Cells["crn_enable"].Value = (int)dec_data(data[4]) == 1;
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			Normevio.FP fp = (Normevio.FP)res[0];
			res.Clear();
			// The rate is written with five integer and four decimal digits, e.g. 1.9558 becomes
			// 00001.9558; an empty or unchecked enable cell sends 0.
			fp.SendCommand(true, "DC;{0};{1};{2:00000.0000};{3}", r + RowBase
				, fix(grid["crn_name", r].Value, fields[2])
				, grid["crn_rate", r].Value
				, grid["crn_enable", r].Value == null || ((bool)grid["crn_enable", r].Value) == false ? 0 : 1);
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			download_data(p, "dC;{1}", fields, -1);
		}
	}
}
