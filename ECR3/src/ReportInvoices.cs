/*
 * Downloads an invoice report into a read-only grid, sending Program.report_params as the command.
 * A leading 'Y' selects the seven-field layout, otherwise only invoice and client are read.
 * fill_row stops after two cells when the record has fewer than seven entries.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace ECR3
{
	public class ReportInvoices : BaseECR
	{
		private int[] fields;

		public ReportInvoices(ECRDataGrid data)
			: base(data)
		{
		}

		public override int MaxRows
		{
			get
			{
				return 100000;
			}
		}

		public override int InitRows
		{
			get
			{
				return -1;
			}
		}

		public override bool CanUpload
		{
			get
			{
				return false;
			}
		}

		public override bool CanCopyPaste
		{
			get
			{
				return false;
			}
		}

		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			DateTime dt = DateTime.Now;
			// Leading spaces and dashes are dropped from the invoice, leading zeros from the
			// client.
			row.Cells["rpt1_invoice"].Value = str_data(data[0]).TrimStart(new char[] { ' ', '-' });
			row.Cells["rpt1_client"].Value = str_data(data[1]).TrimStart(new char[] { '0' });
			// The two-field layout (report_params without a leading 'Y') ends here.
			if (data.Count < 7)
				return;
			row.Cells["rpt1_bulstat"].Value = str_data(data[2]);
			string text = str_data(data[3]);
			// Text laid out as day, month, four-digit year, hour and minute at fixed positions is
			// reordered year first for parsing; short or unparseable text leaves the time cell
			// unchanged.
			if (text.Length >= 16 &&
				DateTime.TryParse(string.Format("{0}-{1}-{2} {3}:{4}:00"
					, text.Substring(6, 4), text.Substring(3, 2), text.Substring(0, 2)
					, text.Substring(11, 2), text.Substring(14, 2)), out dt))
			{
				row.Cells["rpt1_time"].Value = dt;
			}
			row.Cells["rpt1_items"].Value = dec_data(data[4]);
			row.Cells["rpt1_total"].Value = dec_data(data[5]);
			row.Cells["rpt1_vat"].Value = dec_data(data[6]);
		}

		public override void DownloadFromECR(ECRSerialPort p)
		{
			if (Program.report_params[0] == 'Y')
			{
				// Widths for invoice, client, bulstat, time, items, total and VAT; RO and MD widen
				// the bulstat field to 20.
				fields = new int[] { 10, 4, 13, 16, 4, 9, 9 };
				if (Program.is_country(ecr_country.RO, ecr_country.MD)) fields[2] = 20;
			}
			else fields = new int[] { 10, 4 };
			download_data(p, Program.report_params, fields, 0);
		}

		public override bool CanLoad
		{
			get
			{
				return false;
			}
		}
	}
}
