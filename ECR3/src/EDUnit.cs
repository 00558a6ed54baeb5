/*
 * Eight unit rows that are neither uploaded nor downloaded. With more than one row, ClearTable
 * ends any edit and nulls only the first column, keeping the rows. With one row or none it defers
 * to the base clear.
 */
using System.Windows.Forms;

namespace ECR3
{
	public class EDUnit : BaseECR
	{
		public override bool CanDownload
		{
			get
			{
				return false;
			}
		}

		public override bool CanUpload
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
				return 8;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 8;
			}
		}

		public override void ClearTable(int skip)
		{
			if (grid.Rows.Count > 1)
			{
				grid.EndEdit();
				for (int i = 0; i < grid.Rows.Count; ++i)
				{
					grid[0, i].Value = null;
				}
			}
			else
			{
				base.ClearTable(skip);
			}
		}
		public EDUnit(ECRDataGrid data)
			: base(data)
		{
		}

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}
	}
}
