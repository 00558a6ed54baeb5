// BaseECR: base of every grid editor (shape, device transfer through FormProgressIO, text file, cell and field codecs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ECR3
{
	/// <summary>
	/// Drives one ECRDataGrid. Row r of the grid is device record r + RowBase.
	/// </summary>
	public abstract class BaseECR
	{
		public ECRDataGrid grid;

		/// <summary>
		/// The editor is found through the grid's Tag (FormMain.ed, ECRDataGrid), and the table is
		/// given its start shape.
		/// </summary>
		public BaseECR(ECRDataGrid data)
		{
			grid = data;
			grid.Tag = this;
			ClearTable();
		}

		/// <summary>
		/// Row cap of the table.
		/// </summary>
		public abstract int MaxRows { get; }

		/// <summary>
		/// Rows of a fixed table; -1 for a growing one, where the user adds rows and a download
		/// reads up to MaxRows.
		/// </summary>
		public virtual int InitRows
		{
			get { return MaxRows; }
		}

		public virtual int RowBase
		{
			get { return 0; }
		}

		/// <summary>
		/// True for the Normevio.FP protocol, false for the legacy ecr frames.
		/// </summary>
		public virtual bool FP_Prot
		{
			get { return false; }
		}

		public virtual bool CanLoad
		{
			get { return true; }
		}

		public virtual bool CanSave
		{
			get { return true; }
		}

		public virtual bool CanDownload
		{
			get { return true; }
		}

		public virtual bool CanUpload
		{
			get { return true; }
		}

		public virtual bool CanCopyPaste
		{
			get { return true; }
		}

		public virtual void FixFields()
		{
		}

		/// <summary>
		/// Fills a row from one device record: data holds one byte[] per entry of the field list.
		/// </summary>
		public virtual void fill_row(DataGridViewRow row, ArrayList data)
		{
		}

		/// <summary>
		/// Legacy: adds the byte[] parts of row r to res (pack_cmd frames them). FP/ESD: res[0] is
		/// the connection, and the editor sends the row itself.
		/// </summary>
		public virtual void prepare_upload(int r, ArrayList res)
		{
		}

		/// <summary>
		/// Command for row line when the download command is empty; "" ends the read.
		/// </summary>
		public virtual string ZfpCmd(int line)
		{
			return "";
		}

		public virtual void DownloadFromECR(ECRSerialPort p)
		{
		}

		public virtual void UploadToECR(ECRSerialPort p)
		{
			using (FormProgressIO f = new FormProgressIO(false))
			{
				f.p = p;
				f.ed = this;
				f.fp_protocol = FP_Prot;
				f.ShowDialog(Program.form_main);
			}
		}

		public void ClearTable()
		{
			ClearTable(0);
		}

		/// <summary>
		/// Keeps the first skip rows and removes the rest; a fixed table then gets blank rows up to
		/// InitRows, a growing one its new-row line (unless the grid is read-only).
		/// </summary>
		public virtual void ClearTable(int skip)
		{
			grid.EndEdit();
			// Mono still counts a current new-row line as being edited once it is removed, and
			// then makes no new one: the current cell leaves it first.
			if (grid.CurrentRow != null && grid.CurrentRow.IsNewRow)
				grid.CurrentCell = null;
			bool add = InitRows == -1 && !grid.ReadOnly;
			grid.AllowUserToAddRows = false;
			if (skip <= 0)
				grid.Rows.Clear();
			else
				while (grid.Rows.Count > skip)
					grid.Rows.RemoveAt(grid.Rows.Count - 1);
			// A grid without columns cannot hold rows.
			if (grid.Columns.Count > 0 && InitRows > grid.Rows.Count)
				grid.Rows.Add(InitRows - grid.Rows.Count);
			grid.AllowUserToAddRows = add;
		}

		/// <summary>
		/// Reads the table: FormProgressIO sends cmd per row (n: number width, negative for the
		/// FP/ESD protocols, 0 for one streamed command) and splits each reply by fields. The grid
		/// is then refilled in reply order.
		/// </summary>
		protected void download_data(ECRSerialPort p, string cmd, int[] fields, int n)
		{
			ArrayList data;
			using (FormProgressIO f = new FormProgressIO(true))
			{
				f.p = p;
				f.ed = this;
				f.ecr_cmd = cmd;
				f.res_fields = fields;
				f.fmt_no = Math.Abs(n);
				f.fp_protocol = n < 0;
				f.ShowDialog(Program.form_main);
				data = f.data;
			}
			ClearTable(0);
			if (data == null)
				return;
			for (int r = 0; r < data.Count; r++)
			{
				if (r >= grid.Rows.Count || grid.Rows[r].IsNewRow)
					grid.Rows.Add();
				fill_row(grid.Rows[r], (ArrayList)data[r]);
			}
			grid.add_final_row();
		}

		/// <summary>
		/// Tab-separated lines as LoadFromFile reads them: the record number, column 0, then every
		/// visible column. Empty rows at the end are left out.
		/// </summary>
		public virtual void SaveToFile(string file)
		{
			grid.EndEdit();
			int last = grid.Rows.Count - 1;
			while (last >= 0 && (grid.Rows[last].IsNewRow || empty_row(grid.Rows[last])))
				last--;
			using (StreamWriter w = new StreamWriter(file, false, ECRDevice.text_encoding()))
			{
				for (int r = 0; r <= last; r++)
				{
					StringBuilder line = new StringBuilder((r + RowBase).ToString());
					for (int c = 0; c < grid.Columns.Count; c++)
						if (c == 0 || grid.Columns[c].Visible)
							line.Append('\t').Append(save_cell(grid[c, r]));
					w.WriteLine(line.ToString());
				}
			}
		}

		static bool empty_row(DataGridViewRow row)
		{
			foreach (DataGridViewCell c in row.Cells)
				if (c.Value != null)
					return false;
			return true;
		}

		/// <summary>
		/// Cell value as text: "" for none, "1"/"0" for a check box, numbers in invariant culture.
		/// </summary>
		public static string save_cell(DataGridViewCell c)
		{
			object v = c.Value;
			if (v == null || v == DBNull.Value)
				return "";
			if (v is bool)
				return (bool)v ? "1" : "0";
			if (v is IFormattable)
				return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
			return v.ToString();
		}

		/// <summary>
		/// The reverse of save_cell: check box -> bool, combo box -> int, a column whose format
		/// starts with 'N' -> decimal (invariant text first, then the current culture), other text
		/// cut to the cell's MaxInputLength. Empty or unreadable text clears the cell.
		/// </summary>
		public static void load_cell(DataGridViewCell c, string s)
		{
			object v = null;
			if (s != null && s.Length > 0)
			{
				string format = c.OwningColumn != null ? c.OwningColumn.DefaultCellStyle.Format : "";
				if (c is DataGridViewCheckBoxCell)
					v = s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
				else if (c is DataGridViewComboBoxCell)
				{
					int i;
					if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
						v = i;
				}
				else if (format != null && format.Length > 0 && format[0] == 'N')
				{
					decimal d;
					if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
						|| decimal.TryParse(s, out d))
						v = d;
				}
				else
				{
					// The cell's own limit or the column's, whichever is smaller (Mono's cells do
					// not always take the column's).
					int len = int.MaxValue;
					if (c is DataGridViewTextBoxCell)
						len = ((DataGridViewTextBoxCell)c).MaxInputLength;
					if (c.OwningColumn is DataGridViewTextBoxColumn)
						len = Math.Min(len, ((DataGridViewTextBoxColumn)c.OwningColumn).MaxInputLength);
					v = fix(s, len);
				}
			}
			c.Value = v;
		}

		/// <summary>
		/// Value as text cut to len characters (no padding, no trimming).
		/// </summary>
		public static string fix(object value, int len)
		{
			string s = value == null ? "" : value.ToString();
			if (len >= 0 && s.Length > len)
				s = s.Substring(0, len);
			return s;
		}

		/// <summary>
		/// A byte[] reply field as text; trailing blanks go, NULs stay.
		/// </summary>
		public static string str_data(object field)
		{
			byte[] b = field as byte[];
			if (b == null)
				return field == null ? "" : field.ToString();
			return ECRDevice.text_encoding().GetString(b).TrimEnd(' ');
		}

		/// <summary>
		/// A number field ("000012.50", blank padded, ',' or '.') as decimal; null, empty or bad
		/// text give 0.
		/// </summary>
		public static decimal dec_data(object field)
		{
			string s = str_data(field).Trim(' ', '\0').Replace(',', '.');
			decimal d;
			if (!decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				d = 0;
			return d;
		}

		/// <summary>
		/// First byte of a field as a small number: with the high bit set its low 7 bits, else its
		/// low nibble ('0'..'9' give 0..9).
		/// </summary>
		public static int c_data(object field)
		{
			byte[] b = field as byte[];
			if (b == null || b.Length == 0)
				return 0;
			return b[0] >= 0x80 ? b[0] & 0x7F : b[0] & 0x0F;
		}

		public static byte[] b_str(string s)
		{
			return ECRDevice.text_encoding().GetBytes(s ?? "");
		}

		/// <summary>
		/// Fixed-width field: the value cut or padded with fill to len, then term.
		/// </summary>
		public static byte[] b_encode(object value, int len, char fill = ' ', string term = "")
		{
			return b_str(fix(value, len).PadRight(len, fill) + term);
		}

		/// <summary>
		/// "1" for a checked box, else "0".
		/// </summary>
		public static byte[] b_flag(object value)
		{
			return b_str((value is bool && (bool)value) ? "1" : "0");
		}

		/// <summary>
		/// Command byte and a one-byte index: an ASCII digit up to 9, 0x80 + n above.
		/// </summary>
		public static byte[] b_byte1(char cmd, int n)
		{
			return new byte[] { (byte)cmd, (byte)(n > 9 ? 0x80 + n : 0x30 + n) };
		}

		/// <summary>
		/// Joins the parts with ';' (none after a part that already ends in ';') and wraps them in
		/// the legacy frame of the ecr class.
		/// </summary>
		public static byte[] pack_cmd(ArrayList parts)
		{
			List<byte> res = new List<byte>();
			foreach (byte[] b in parts)
			{
				if (res.Count > 0 && res[res.Count - 1] != ';')
					res.Add((byte)';');
				res.AddRange(b);
			}
			return ecr.frame(res.ToArray());
		}
	}
}
