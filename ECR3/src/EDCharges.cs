/*
 * Edits charge names over the byte-command path (FP_Prot is false). Download reads with "U" and
 * the two-entry layout. Each uploaded row becomes a 'b' command byte with the row number, followed
 * by the name encoded to 12 characters.
 */
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDCharges : BaseECR
	{
		private int[] fields = { 1, 12 };

		public EDCharges(ECRDataGrid data)
			: base(data)
		{
		}

		/// <summary>
		/// Empty override, so the declared layout is kept when DownloadFromECR calls it.
		/// </summary>
		public override void FixFields()
		{ }

		public override bool FP_Prot
		{
			get { return false; }
		}

		public override int MaxRows
		{
			get
			{
				return Program.num_item_charges;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["ot_name"].Value = str_data(data[1]);
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			res.Add(b_byte1('b', r + RowBase));
			res.Add(b_encode(grid["ot_name", r].Value, fields[1]));
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			FixFields();
			download_data(p, "U", fields, 1);
		}
	}
}
