// EDDept: editor of the departments table (grid dataDepartments, tab "subgroups"); the GR_Brivalin device reads and writes it over ESD.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace ECR3
{
	/// <summary>
	/// Departments, a fixed table of Program.num_departments rows numbered from 0 (as the subgroup
	/// list numbers them). GR_Brivalin record, '/'-separated:
	///   write "E/no/name/price/user_price/price_limit/tax_group[/category]"
	///   read  "D/no", reply "no/name/price/user_price/price_limit/tax_group[/category]/sales_qty/sales/refund_qty/refund"
	/// category is part of the record only on firmware 5.00 (Program.GR_Brivalin_V5, probed by
	/// FormMain before every department transfer). Reply widths (fields): name 23 and tax_group 1
	/// are exact (blank padded); every other field is free (-1). The same widths cut the text
	/// sent. The last four are device totals, read only. Numbers are sent in invariant culture,
	/// user_price and category as integers; an empty price limit is sent as 999999.99 and an
	/// empty category as 1, the defaults that department file import uses.
	/// </summary>
	public class EDDept : BaseECR
	{
		private int[] fields = fields_gr;

		static int[] fields_gr = new int[] { -1, 23, -1, -1, -1, 1, -1, -1, -1, -1 };
		static int[] fields_gr_v5 = new int[] { -1, 23, -1, -1, -1, 1, -1, -1, -1, -1, -1 };

		public EDDept(ECRDataGrid data)
			: base(data)
		{
		}

		public override int MaxRows
		{
			get
			{
				return Program.num_departments;
			}
		}

		public override bool FP_Prot
		{
			get
			{
				return true;
			}
		}

		public override void FixFields()
		{
			fields = Program.GR_Brivalin_V5 ? fields_gr_v5 : fields_gr;
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			// With the V5 layout the category comes before the totals.
			int add = fields.Length - fields_gr.Length;
			row.Cells["dept_name"].Value = str_data(data[1]);
			row.Cells["dept_price"].Value = dec_data(data[2]);
			row.Cells["dept_user_price"].Value = (int)dec_data(data[3]);
			row.Cells["dept_price_limit"].Value = dec_data(data[4]);
			row.Cells["dept_tax_group"].Value = str_data(data[5]);
			if (add > 0)
				row.Cells["dept_category"].Value = (int)dec_data(data[6]);
			row.Cells["dept_sales_qty"].Value = dec_data(data[6 + add]);
			row.Cells["dept_sales"].Value = dec_data(data[7 + add]);
			row.Cells["dept_refund_qty"].Value = dec_data(data[8 + add]);
			row.Cells["dept_refund"].Value = dec_data(data[9 + add]);
		}

		public override void prepare_upload(int r, ArrayList res)
		{
			// Only GR_Brivalin devices are written; on the FP path res[0] is ignored.
			if (!Program.GR_Brivalin)
				return;
			Normevio.ESD esd = (Normevio.ESD)res[0];
			res.Clear();
			string cmd = String.Format(CultureInfo.InvariantCulture, "E/{0}/{1}/{2}/{3}/{4}/{5}", r + RowBase,
				fix(grid["dept_name", r].Value, fields[1]),
				grid["dept_price", r].Value ?? 0M,
				grid["dept_user_price", r].Value ?? 0,
				grid["dept_price_limit", r].Value ?? 999999.99M,
				fix(grid["dept_tax_group", r].Value, fields[5]));
			if (fields.Length > fields_gr.Length)
				cmd += String.Format(CultureInfo.InvariantCulture, "/{0}", grid["dept_category", r].Value ?? 1);
			esd.SendCommand(cmd);
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			FixFields();
			// Only GR_Brivalin devices are read; other devices load nothing.
			if (Program.GR_Brivalin)
				download_data(p, "D/{1}", fields, -1);
		}
	}
}
