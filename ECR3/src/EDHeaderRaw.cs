/*
 * Header variant whose fill_row puts the record's second entry into the first cell unchanged, with
 * no width or alignment handling.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDHeaderRaw : EDHeader
	{
		public EDHeaderRaw(ECRDataGrid data) : base(data) { }

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells[0].Value = data[1];
		}
	}
}
