/*
 * Edits eleven rows of company details, each labelled from Program.msg with keys hdr_line_1 to
 * hdr_line_11. Download reads them with "iN;". Upload sends nothing to the device. It composes the
 * details into the company-info header grid on the main form and switches to that tab.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDHeaderData : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return 11;
			}
		}

		public override int MaxRows
		{
			get
			{
				return 11;
			}
		}

		public override bool CanDownload
		{
			get { return true; }
		}

		public override void ClearTable(int skip)
		{
			// Labels are rewritten after the base clear so each row keeps its hdr_line_N caption.
			base.ClearTable(skip);

			for (int r = 0; r < grid.Rows.Count; r++)
			{
				grid[0, r].Value = Program.msg(String.Format("hdr_line_{0}", r + 1)) + ":";
			}
		}

		private int[] fields = new int[] { 1, 1, 70 };

		public EDHeaderData(ECRDataGrid data) : base(data) { }

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			// Trailing semicolons and spaces are stripped from the stored text.
			row.Cells["hdr_data"].Value = str_data(data[2]).TrimEnd(';', ' ');
			row.Cells[0].Value = Program.msg(String.Format("hdr_line_{0}", row.Index + 1)) + ":";

		}

		public override void prepare_upload(int r, ArrayList res)
		{
			// Any selection is cleared and the call treated as row 0, so the composition still
			// runs.
			if (grid.SelectedRows.Count > 0)
			{
				foreach (DataGridViewRow row in grid.Rows)
					row.Selected = false;
				r = 0;
			}

			// Only row 0 does the work; calls for other rows change nothing.
			if (r == 0)
			{
				Program.form_main.dataCompanyInfo["hdr_text", 0].Value
					= grid["hdr_data", 0].Value;
				Program.form_main.dataCompanyInfo["hdr_align", 0].Value = (int)hdr_aligns.haCenter;

				Program.form_main.dataCompanyInfo["hdr_text", 1].Value
					= grid["hdr_data", 1].Value;
				Program.form_main.dataCompanyInfo["hdr_align", 1].Value = (int)hdr_aligns.haCenter;

				string street = grid["hdr_data", 2].FormattedValue.ToString();
				if (street.Trim().Length > 0)
				{
					Program.form_main.dataCompanyInfo["hdr_text", 2].Value
						=  string.Format("{0} {1}/{2} {3}", street,
						grid["hdr_data", 3].Value, grid["hdr_data", 4].Value, grid["hdr_data", 5].Value);
					Program.form_main.dataCompanyInfo.Rows[2].Tag = "2,3,4,5";
				}
				else
				{
					// Without a street the text is row 5, then rows 3/4, tagged "3,4,5".
					Program.form_main.dataCompanyInfo["hdr_text", 2].Value
						= string.Format("{0} {1}/{2}",
						grid["hdr_data", 5].Value, grid["hdr_data", 3].Value, grid["hdr_data", 4].Value);
					Program.form_main.dataCompanyInfo.Rows[2].Tag = "3,4,5";
				}
				Program.form_main.dataCompanyInfo["hdr_align", 2].Value = (int)hdr_aligns.haCenter;

				Program.form_main.dataCompanyInfo["hdr_text", 3].Value
					= string.Format("{0} {1}"
						, grid["hdr_data", 6].Value, grid["hdr_data", 7].Value);
				Program.form_main.dataCompanyInfo["hdr_align", 3].Value = (int)hdr_aligns.haCenter;
				Program.form_main.dataCompanyInfo.Rows[3].Tag = "6,7";

				Program.form_main.dataCompanyInfo["hdr_text", 4].Value
					= grid["hdr_data", 8].Value;
				Program.form_main.dataCompanyInfo["hdr_align", 4].Value = (int)hdr_aligns.haCenter;

				Program.form_main.dataCompanyInfo["hdr_text", 5].Value
					= grid["hdr_data", 9].Value;
				Program.form_main.dataCompanyInfo["hdr_align", 5].Value = (int)hdr_aligns.haCenter;

				Program.form_main.dataCompanyInfo["hdr_text", 6].Value
					= grid["hdr_data", 10].Value;
				Program.form_main.dataCompanyInfo["hdr_align", 6].Value = (int)hdr_aligns.haCenter;

				Program.form_main.tabMain.SelectedTab = Program.form_main.tabMain.TabPages["tabCompanyInfo"];
			}
		}
		public override void DownloadFromECR(ECRSerialPort p)
		{
			download_data(p, "iN;", fields, -1);
		}
	}
}
