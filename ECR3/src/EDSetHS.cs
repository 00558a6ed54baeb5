/*
 * Upload-only table assigning HS data to articles. Each row with a tax group and an HS code longer
 * than one character sends one "K…;5;" command with the tax group, the code, the name fitted to 20
 * characters and the unit.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDSetHS : BaseECR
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

		public EDSetHS(ECRDataGrid data) : base(data) { }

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
			// Rows failing either check send nothing; res is still cleared.
			if (grid["hs_item_tax_gr", r].Value != null
				&& grid["item_hs_code", r].FormattedValue.ToString().Length > 1)
			{
				fp.SendCommand(true, "K{0:00000};5;{1};{2};{3};{4}", r + RowBase,
					grid["hs_item_tax_gr", r].Value, grid["item_hs_code", r].Value,
					fix(grid["item_hs_name", r].Value, 20), grid["hs_item_uom", r].FormattedValue);
			}
		}
	}
}
