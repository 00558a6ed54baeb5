/*
 * Sale grid together with its header state: paid amounts, addition percent, document type and
 * client. ClearTable nulls the amounts and percent, refreshes the header's owner control if set,
 * sets doc_type and client to -1 and then clears the rows.
 */
using System.Windows.Forms;

namespace ECR3
{
	public class FPSale : BaseECR
	{
		public sale_prop sale_hdr;
		public int doc_type;
		public int client;

		public FPSale(ECRDataGrid grid) : base(grid) { }

		public override bool CanDownload
		{
			get
			{
				return false;
			}
		}

		public override int MaxRows
		{
			get
			{
				return Program.num_sales;
			}
		}

		public override int InitRows
		{
			get
			{
				return -1;
			}
		}

		public override void ClearTable(int skip)
		{
			if (this.sale_hdr != null)
			{
				for (int i = 0; i < this.sale_hdr.paid.Length; i++)
				{
					this.sale_hdr.paid[i] = null;
				}
				this.sale_hdr.addition_percent = null;
				if (this.sale_hdr.owner != null)
				{
					this.sale_hdr.owner.Refresh();
				}
			}
			this.doc_type = this.client = -1;
			base.ClearTable(skip);
		}
	}
}
