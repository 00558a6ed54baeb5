/*
 * Reads and writes one row of ESD options: ticket number, discount, addition and maximum price.
 * Upload sends them in one slash-separated "%/W/" command, and download reads them with "%/R/{1}"
 * only on GR_Brivalin devices.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;

namespace ECR3
{
	public class EDSettings : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return 1;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 1;
			}
		}

		private int[] fields = new int[] { 1, 8, 5, 5, 9 };

		public EDSettings(ECRDataGrid data) : base(data) { }

		public override bool CanUpload
		{
			get
			{
				return true;
			}
		}

		public override bool CanDownload
		{
			get
			{
				return true;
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
			row.Cells["opt_ticket"].Value = dec_data(data[1]);
			row.Cells["opt_discount"].Value = dec_data(data[2]);
			row.Cells["opt_addition"].Value = dec_data(data[3]);
			row.Cells["opt_price_limit"].Value = dec_data(data[4]);
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			Decimal dw_number = 0;
			Decimal dw_discount = 0;
			Decimal dw_additional = 0;
			// Empty cells fall back to zero, or to 999999.99 for the price limit.
			Decimal dw_maximum_price = 999999.99M;

			if (grid["opt_ticket", r].Value != null)
			{
				// Cells must hold decimal values; any other boxed type makes the cast throw.
				dw_number = (Decimal)grid["opt_ticket", r].Value;
			}

			if (grid["opt_discount", r].Value != null)
			{
				dw_discount = (Decimal)grid["opt_discount", r].Value;
			}

			if (grid["opt_addition", r].Value != null)
			{
				dw_additional = (Decimal)grid["opt_addition", r].Value;
			}

			if (grid["opt_price_limit", r].Value != null)
			{
				dw_maximum_price = (Decimal)grid["opt_price_limit", r].Value;
			}

			// res[0] must be the ESD object; res is cleared so nothing else is queued.
			Normevio.ESD esd = (Normevio.ESD)res[0];
			res.Clear();
			// Invariant culture keeps '.' as the decimal separator whatever the user's locale,
			// e.g. "%/W/1/0/0/0/999999.99" for empty cells and a row number of 1.
			esd.SendCommand(String.Format(CultureInfo.InvariantCulture, "%/W/{0}/{1}/{2}/{3}/{4}", r + RowBase
				, dw_number, dw_discount, dw_additional, dw_maximum_price));
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			// Only GR_Brivalin devices are read; other devices load nothing.
			if (Program.GR_Brivalin)
			{
				download_data(p, "%/R/{1}", fields, -1);
				return;
			}
		}
	}
}
