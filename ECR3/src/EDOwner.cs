using System;
using System.Collections;
using System.Windows.Forms;

namespace ECR3
{
	//------------------------------------------------------------
	//		Data for table "Owner data"
	//------------------------------------------------------------
	public class EDOwner : BaseECR
	{
		/// <summary>
		/// One entry per reply field, passed to download_data as is; the two line entries are 1 and
		/// the SELL and BUY entries are -1.
		/// </summary>
		private int[] fields = {
			1, //Операционен ред 1
			1, //Операционен ред 2
			-1, //SELL
			-1  //BUY
		};

		public override int InitRows { get { return 2; } }
		public override int RowBase { get { return 1; } }
		public override void FixFields()
		{
		}
		public override bool FP_Prot { get { return true; } }
		public override bool CanLoad { get { return true; } }
		public override bool CanSave { get { return true; } }
		public override bool CanDownload { get { return true; } }
		public override bool CanUpload { get { return true; } }
		public override bool CanCopyPaste { get {return true; } }
		public override int MaxRows { get { return 2; } }

		public EDOwner(ECRDataGrid data)
			: base(data)
		{
		}

		//Изчисти таблицата. skip е брой редове, които да не се пипат отгоре.
		public override void ClearTable(int skip)
		{
			base.ClearTable(skip);
			// Labels are set again after the base clear, which would otherwise leave column 0
			// empty.
			for (int i = 0; i < grid.Rows.Count; i++)
				grid[0, i].Value = Program.msg(String.Format("owd_line_{0}", i + 1)) + ":";
		}

		//Заредете таблицата с данни
		public override void fill_row(DataGridViewRow row, ArrayList data)
		{
			row.Cells["owd_descr"].Value = Program.msg(String.Format("owd_line_{0}", row.Index + 1)) + ":";
			// The line text is element 3 of the row data.
			row.Cells["owd_text"].Value = str_data(data[3]);
		}

		//Подгответе ред от таблицата за качване
		public override void prepare_upload(int r, ArrayList res)
		{
			// The register handle is taken before res is cleared, because Clear would remove it.
			Normevio.FP fp = (Normevio.FP)res[0];
			res.Clear();
			string s = grid["owd_text", r].FormattedValue.ToString();
			//Операционен ред 1-2
			fp.SendCommand(true, "IN;{0};{1};{2}", r + RowBase, s.Length, s);
		}

		//Свалете операционните редове
		public override void DownloadFromECR(ECRSerialPort p)
		{
			FixFields();
			if (Program.protocol_version == -1) //Първично - за ревизия
				ecr.GetInfoFast(p);
			//Операционни редове
			download_data(p, "iN;", fields, -1);
		}

	}
}
