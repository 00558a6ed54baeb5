/*
 * Reads and writes receipt header lines for several device families. FixFields picks the layout
 * (number width, then text width from Program.hdr_length), and FP_Prot chooses between the
 * byte-command path and the printer-command path. fill_row detects double-width lines, marked by a
 * caret before every character. It strips the markers and infers centering from the padding.
 * prepare_upload puts the markers back on GR_Brivalin and sends each row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class EDHeader : BaseECR
	{
		/// <summary>
		/// Static layouts shared by all instances; FixFields writes hdr_length into entry 1, so the
		/// change is seen everywhere.
		/// </summary>
		private static int[] fields_ecr = new int[] { 2, 32 };
		private static int[] fields_fp = new int[] { 2, 38 };
		private static int[] fields_fp_et = new int[] { 1, 18 };
		private static int[] fields_fp_rs = new int[] { 1, 18 };
		private static int[] fields_fp_ke = new int[] { 3, 32 };
		private static int[] fields_fp_me = new int[] { 1, 38 };
		private static int[] fields_fp_am = new int[] { 1, 29 };
		private static int[] fields_fp_pa = new int[] { 1, 32 };
		private static int[] fields_fp_ro = new int[] { 1, 32 };
		private static int[] fields_fp_gr = new int[] { 2, 35 };
		private static int[] fields_fp_pl = new int[] { 1, 1, 35 };

		private int[] fields = fields_ecr;

		public EDHeader(ECRDataGrid data)
			: base(data)
		{
		}

		public override int RowBase
		{
			get
			{
				return base.RowBase;
			}
		}

		public override int MaxRows
		{
			get
			{
				return Program.num_headers;
			}
		}

		public override void FixFields()
		{
			fields = fields_ecr;
			if (!Program.model_s03)
			{
				fields = fields_fp;
				fields[1] = Program.hdr_length;
			}
			fields = fields_fp_gr;
			fields[1] = Program.hdr_length;
		}

		public override bool FP_Prot
		{
			get
			{
				// model_s03 devices and protocol version 0x39 use the byte-command path.
				return !Program.model_s03 && Program.protocol_version != 0x39;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			for (int j = 0; j < 6; j += 2)
			{
				if (j > 0) break;
				string text = str_data(data[j + 1]);
				int align = (int)hdr_aligns.haText;
				int max_len = fields[1];
				// Double-width detection runs only when the hdr_width column is visible.
				if (row.Cells["hdr_width"].OwningColumn.Visible)
				{
					// A line is double width only if it is non-empty and every even position holds
					// '^', e.g. "^A^B".
					bool dw = text.Length > 0;
					for (int i = 0; i < text.Length; i += 2)
					{
						if (text[i] != '^')
						{
							dw = false;
							break;
						}
					}
					row.Cells["hdr_width"].Value = dw;
					if (dw)
					{
						// A marked line is measured against the cell's input limit instead of the
						// layout width.
						max_len = ((DataGridViewTextBoxCell)row.Cells["hdr_text"]).MaxInputLength;
						// Removing at each index in turn drops every marker: "^A^B" becomes "A^B",
						// then "AB".
						for (int i = 0; i < text.Length; ++i)
						{
							text = text.Remove(i, 1);
						}
					}
				}
				// With max_len 32 and 10 trimmed characters, pad is (32 + 1 - 10) / 2 = 11; about
				// 11 spaces of padding (within one) marks the line centered.
				int pad = (max_len + 1 - text.Trim().Length) / 2;
				if (pad > 0 && (Math.Abs(text.Length - text.Trim().Length - pad) < 2)
					&& (text.Length > 0))
				{
					align = (int)hdr_aligns.haCenter;
				}
				switch (j)
				{
					case 0: row.Cells["hdr_align"].Value = align;
						row.Cells["hdr_text"].Value = text;
						break;
					case 2: row.Cells["hdr_text_rs"].Value = text;
						break;
					case 4: row.Cells["hdr_text_en"].Value = text;
						break;
				}
			}
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			if (Program.GR_Brivalin)
			{
				Normevio.ESD esd = (Normevio.ESD)res[0];
				res.Clear();

				bool dw = grid["hdr_width", r].Value != null
						&& ((bool)grid["hdr_width", r].Value);

				string line = grid["hdr_text", r].FormattedValue.ToString();
				if (dw)
				{
					// Puts a '^' before each character: "AB" becomes "^AB", then "^A^B".
					for (int i = 0; i < line.Length; line = line.Insert(i, "^"), i += 2) ;
				}

				string text = esd.SendCommand(String.Format("]/{0}/{1}", r + RowBase, fix(line, fields[1])));
				// A reply whose second '/'-separated part is "1" tags the text cell, once per
				// cell.
				if (grid["hdr_text", r].Tag == null && !string.IsNullOrEmpty(text)
					&& text.Split('/')[1] == "1")
				{
					grid["hdr_text", r].Tag = "1";
				}
				return;
			}

			Normevio.FP fp = null;
			for (int k = 0; k < 3; ++k)
			{
				if (k > 0) break;
				string cn = "hdr_text";
				if (k == 1) cn = "hdr_text_rs";
				if (k == 2) cn = "hdr_text_en";
				if (!this.FP_Prot)
				{
					// Byte path: 'w' plus the row number zero-padded to fields[0] digits, e.g.
					// "w01" for a row number of 1 and width 2.
					res.Add(b_str(String.Format("w{0}", (r + RowBase).ToString().PadLeft(fields[0], '0'))));
					res.Add(b_encode(grid["hdr_text", r].Value, fields[1]));
				}
				else
				{
					if (fp == null)
					{
						// The printer object arrives as res[0]; res is cleared once so no bytes
						// are queued as well.
						fp = (Normevio.FP)res[0];
						res.Clear();
					}
					string fs = "I_;{1}";
					fs = "I{0};{1}";
					byte[] buf = fp.TextEncoding.GetBytes(String.Format(fs, r + RowBase, fix(grid[cn, r].Value, fields[k * 2 + 1]), r - 7));
					if (buf[1] == '_' && buf[1] == '_')
						buf[1] = (byte)(r + RowBase + 0x30);
					fp.SendCommand(true, buf);
				}
			}
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			// Sets the layout before reading so the text width follows Program.hdr_length.
			FixFields();
			if (Program.GR_Brivalin)
			{
				download_data(p, "[/{1}", fields, -2);
				return;
			}
			// An unknown protocol version (-1) gets a fast info read on the same port before
			// FP_Prot, which tests protocol_version, picks the read command.
			if (Program.protocol_version == -1)
			{
				ecr.GetInfoFast(p);
			}
			if (!this.FP_Prot)
			{
				download_data(p, "W", fields, 2);
			}
			else
			{
				download_data(p, "i", fields, -1);
			}
		}
	}
}
