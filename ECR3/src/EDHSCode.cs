/*
 * Shows the HS code table; CanLoad, CanUpload and CanDownload all return false. Each record read
 * with "OZ;R;{1:0000}" is checked and shown in a row, and also formatted as a comma-separated line
 * in hs_list. When the row at index num_hs_codes - 1 is filled, the collected lines are written as
 * HS_CODE.csv in the startup folder.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace ECR3
{
	public class EDHSCode : BaseECR
	{
		public override int InitRows
		{
			get
			{
				return -1;
			}
		}

		public override int MaxRows
		{
			get
			{
				// A num_hs_codes of zero falls back to a limit of 1000000 rows.
				return (Program.num_hs_codes != 0) ? Program.num_hs_codes : 1000000;
			}
		}

		private int[] fields = new int[] { 1, 1, 4, 10, 20, 1, 3, -1 };

		public EDHSCode(ECRDataGrid data) : base(data) { }

		public override bool CanLoad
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

		public override bool CanDownload
		{
			get
			{
				return false;
			}
		}

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// CSV lines indexed by the record's own line number minus one; recreated whenever row 0 is
		/// filled.
		/// </summary>
		private string[] hs_list;

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			string code = str_data(data[3]);
			for (int i = 0; i < code.Length; i++)
			{
				// A code must have only digits and dots, at least four characters and no two dots
				// in a row, or filling stops with an exception, e.g. "12.3" is refused.
				if (!Char.IsDigit(code[i]) && code[i] != '.') 
					throw new Exception("Bad HS code: "+code);
			}
			if (code.Length < 4 || code.IndexOf("..")!=-1) throw new Exception("Bad HS code: " + code);
			row.Cells["hs_code"].Value = code;
			row.Cells["hs_text"].Value = str_data(data[4]);
			row.Cells["hs_tax_status"].Value = str_data(data[5]) == "1" ? "Exempted" : "Taxable";
			row.Cells["hs_uom"].Value = str_data(data[6]);
			// Strips the percent sign and surrounding zeros, e.g. "20.00%" becomes "20", and
			// "0.00%" shrinks to "" and is padded back to "0".
			row.Cells["hs_tax"].Value = str_data(data[7]).TrimEnd('%').Trim('0').TrimEnd('.').PadLeft(1, '0');

			if (row.Index == 0) hs_list = new string[Program.num_hs_codes];
			int line = int.Parse(str_data(data[2]));
			// Records numbered above num_hs_codes are shown but left out of the file.
			if (line <= Program.num_hs_codes)
			{
				string text = row.Cells["hs_text"].FormattedValue.ToString();
				// Text holding a comma is quoted so it stays one CSV field.
				if (text.IndexOf(',') != -1) text = "\"" + text + "\"";
				hs_list[line - 1] 
					= string.Format("{0},{1},{2},{3},{4}",
						row.Cells["hs_code"].Value, 
						text,
						row.Cells["hs_tax_status"].Value,
						row.Cells["hs_uom"].Value, 
						row.Cells["hs_tax"].Value);
			}
			// The file is written only when this exact row index is reached, so a shorter download
			// writes nothing.
			if (row.Index == Program.num_hs_codes - 1)
			{
				File.WriteAllLines(
					String.Format("{0}\\HS_CODE.csv", Application.StartupPath),
					hs_list, Encoding.UTF8);
			}
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			if (grid["pay_type", r].Value != null)
			{
				Normevio.FP fp = (Normevio.FP)res[0];
				res.Clear();
				fp.SendCommand(true, "DP;{0};{1};{2}", r + RowBase
					, fix(grid["pay_name", r].Value, fields[2]), grid["pay_type", r].Value);
			}
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			download_data(p, "OZ;R;{1:0000}", fields, -4);
		}
	}
}
