/*
 * Upload-only table assigning a category to each article. Rows with a category send a "K" command
 * with a five-digit article number and the cell's formatted value.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDSetCat : BaseECR
	{
		public override bool CanDownload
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

		public EDSetCat(ECRDataGrid data) : base(data) { }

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
			// Rows with an empty category send nothing, though res is still cleared.
			if (grid["sc_category", r].Value  != null)
			{
				fp.SendCommand(true, "K{0:00000};#@2+$;{1}", r + RowBase, grid["sc_category", r].FormattedValue);
			}
		}
	}
}
