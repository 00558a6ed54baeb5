/*
 * Upload-only table setting stock quantities. Each row with a quantity sends it and the mode cell
 * in a "K" command with a five-digit article number.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDSetQty : BaseECR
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

		public override void ClearTable(int skip)
		{
			base.ClearTable(skip);
		}

		public EDSetQty(ECRDataGrid data) : base(data) { }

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
			if (grid["qty_in_stock", r].Value != null)
			{
				// qty_mode must hold an int whenever a quantity is set, since the cast unboxes it
				// directly and throws otherwise.
				fp.SendCommand(true, "K{0:00000};#@2+$;{1};{2}", r + RowBase, grid["qty_in_stock", r].Value, (int)grid["qty_mode", r].Value);
			}
		}
	}
}
