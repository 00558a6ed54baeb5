/*
 * Upload-only table setting article prices. Each row with a price sends it together with the
 * user-price cell in a "K" command, with a five-digit article number.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDSetPrice : BaseECR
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

		public EDSetPrice(ECRDataGrid data) : base(data) { }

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
			// Rows without a price send nothing; res is still cleared.
			if (grid["sp_price", r].Value != null)
			{
				fp.SendCommand(true, "K{0:00000};#@4+$;{1};{2}", r + RowBase, grid["sp_price", r].Value, grid["sp_user_price", r].Value);
			}
		}
	}
}
