/*
 * Upload-only table that writes a barcode for each article row with a "K" command. It can neither
 * download nor load and starts with no rows.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDSetBarcode : BaseECR
	{
		public override bool CanDownload
		{
			get
			{
				return false;
			}
		}

		public override bool CanLoad
		{
			get
			{
				return false;
			}
		}
		public override int InitRows
		{
			get
			{
				return 0;
			}
		}
		public override int MaxRows
		{
			get
			{
				return Program.num_articles;
			}
		}

		public EDSetBarcode(ECRDataGrid data) : base(data) { }

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			Normevio.FP fp = (Normevio.FP)res[0];
			res.Clear();
			// An empty barcode is sent as 13 spaces; otherwise it is left-padded with zeros to 13
			// digits, e.g. "12345" becomes "0000000012345".
			string bcd = "             ";
			if (grid["bar_code", r].FormattedValue.ToString().Trim().Length > 0)
			{
				bcd = grid["bar_code", r].FormattedValue.ToString().PadLeft(13, '0');
			}
			// The article number has five digits, e.g. K00001 for row 0 with a RowBase of 1.
			fp.SendCommand(true, "K{0:00000};#@3+$;{1}", r + RowBase, bcd);
		}
	}
}
