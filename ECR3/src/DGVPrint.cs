// DGVPrint: print preview of a DataGridView (visible columns and rows) with title, subtitle and page numbers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ECR3
{
	public class DGVPrint
	{
		public string SubTitle { get; set; } = "";
		/// <summary>True: the columns are scaled to the page width; false: columns that do not fit go to further page parts.</summary>
		public bool PorportionalColumns { get; set; }
		public StringAlignment SubTitleAlignment { get; set; } = StringAlignment.Center;
		public StringFormatFlags SubTitleFormatFlags { get; set; } = StringFormatFlags.NoWrap;
		/// <summary>Space between the last row and the footer.</summary>
		public float FooterSpacing { get; set; }
		public string PageNoText { get; set; } = "Page";
		public string PagePartText { get; set; } = "Part";

		private DataGridView grid;
		private string title;
		private List<DataGridViewRow> rows;
		private List<List<DataGridViewColumn>> parts;
		private Dictionary<DataGridViewColumn, float> widths = new Dictionary<DataGridViewColumn, float>();
		private int part, row, page;

		/// <summary>
		/// Shows the preview. The title is the text of the grid's window; each page repeats title,
		/// subtitle and column headers, and its footer holds the page number (and the part number
		/// when the columns need more than one page width).
		/// </summary>
		public void PrintPreviewDataGridView(DataGridView dgv)
		{
			grid = dgv;
			Form frm = dgv.FindForm();
			title = frm != null ? frm.Text : "";
			rows = new List<DataGridViewRow>();
			foreach (DataGridViewRow r in dgv.Rows)
				if (r.Visible && !r.IsNewRow)
					rows.Add(r);
			using (PrintDocument doc = new PrintDocument())
			using (PrintPreviewDialog dlg = new PrintPreviewDialog())
			{
				// as .NET's preview does: without a printer there are no pages, and the caller shows why
				if (!doc.PrinterSettings.IsValid)
					throw new InvalidPrinterException(doc.PrinterSettings);
				doc.DocumentName = title;
				doc.BeginPrint += new PrintEventHandler(begin_print);
				doc.PrintPage += new PrintPageEventHandler(print_page);
				dlg.Document = doc;
				dlg.WindowState = FormWindowState.Maximized;
				dlg.ShowDialog(frm);
			}
		}

		private void begin_print(object sender, PrintEventArgs e)
		{
			part = 0;
			row = 0;
			page = 0;
			parts = null;
		}

		private static string cell_text(DataGridViewCell c)
		{
			object v = c.FormattedValue;
			if (v is bool)
				return (bool)v ? "X" : "";
			return v is string ? (string)v : "";
		}

		private static StringFormat cell_format(DataGridViewContentAlignment a)
		{
			StringFormat sf = new StringFormat(StringFormatFlags.LineLimit);
			sf.Trimming = StringTrimming.EllipsisCharacter;
			sf.LineAlignment = StringAlignment.Center;
			string s = a.ToString();
			sf.Alignment = s.EndsWith("Right") ? StringAlignment.Far : s.EndsWith("Center") ? StringAlignment.Center : StringAlignment.Near;
			return sf;
		}

		/// <summary>Column widths in page units: scaled to the page width, or as on screen and split into parts.</summary>
		private void make_parts(float page_width)
		{
			List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
			foreach (DataGridViewColumn c in grid.Columns)
				if (c.Visible && !(c is DataGridViewImageColumn))
					cols.Add(c);
			cols.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			float total = 0;
			foreach (DataGridViewColumn c in cols)
				total += c.Width;
			parts = new List<List<DataGridViewColumn>>();
			List<DataGridViewColumn> cur = new List<DataGridViewColumn>();
			float used = 0;
			foreach (DataGridViewColumn c in cols)
			{
				float w = PorportionalColumns ? c.Width * page_width / total : Math.Min(c.Width, page_width);
				if (cur.Count > 0 && used + w > page_width + 0.5f)
				{
					parts.Add(cur);
					cur = new List<DataGridViewColumn>();
					used = 0;
				}
				cur.Add(c);
				widths[c] = w;
				used += w;
			}
			parts.Add(cur);
		}

		private void print_page(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle m = e.MarginBounds;
			if (parts == null)
				make_parts(m.Width);
			page++;
			float y = m.Top;
			using (Font f_title = new Font(grid.Font.FontFamily, 14, FontStyle.Bold))
			using (Font f_sub = new Font(grid.Font.FontFamily, 11))
			using (Font f_head = new Font(grid.Font, FontStyle.Bold))
			using (StringFormat sf_sub = new StringFormat(SubTitleFormatFlags))
			{
				if (title.Length > 0)
				{
					g.DrawString(title, f_title, Brushes.Black, new RectangleF(m.Left, y, m.Width, f_title.GetHeight(g)));
					y += f_title.GetHeight(g) + 4;
				}
				if (!string.IsNullOrEmpty(SubTitle))
				{
					sf_sub.Alignment = SubTitleAlignment;
					float h = g.MeasureString(SubTitle, f_sub, m.Width, sf_sub).Height;
					g.DrawString(SubTitle, f_sub, Brushes.Black, new RectangleF(m.Left, y, m.Width, h), sf_sub);
					y += h + 8;
				}

				// footer: page number, and the part number when the columns take several parts
				string footer = page_text(PageNoText, page);
				if (parts.Count > 1)
					footer += "   " + page_text(PagePartText, part + 1);
				float fh = grid.Font.GetHeight(g);
				float bottom = m.Bottom - fh - FooterSpacing;
				using (StringFormat sf_foot = new StringFormat())
				{
					sf_foot.Alignment = StringAlignment.Far;
					g.DrawString(footer, grid.Font, Brushes.Black, new PointF(m.Right, m.Bottom - fh), sf_foot);
				}

				List<DataGridViewColumn> cols = parts[part];
				y += draw_row(g, null, cols, f_head, m.Left, y, bottom, true);
				int n = 0;
				while (row < rows.Count)
				{
					// a row that does not fit goes to the next page, unless the page has no row yet
					float h = draw_row(g, rows[row], cols, grid.Font, m.Left, y, bottom, n == 0);
					if (h < 0)
						break;
					y += h;
					row++;
					n++;
				}
			}
			if (row >= rows.Count && part + 1 < parts.Count)
			{
				part++;
				row = 0;
			}
			e.HasMorePages = row < rows.Count;
		}

		private static string page_text(string text, int n)
		{
			return text.Contains("{0}") ? string.Format(text, n) : text + " " + n;
		}

		/// <summary>Draws one row (null: the column headers) and returns its height; -1 when it does not fit above bottom and is not forced (a forced row is cut at bottom).</summary>
		private float draw_row(Graphics g, DataGridViewRow r, List<DataGridViewColumn> cols, Font font, float x, float y, float bottom, bool force)
		{
			float h = font.GetHeight(g) + 4;
			string[] texts = new string[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				texts[i] = r == null ? cols[i].HeaderText : cell_text(r.Cells[cols[i].Index]);
				h = Math.Max(h, g.MeasureString(texts[i], font, (int)widths[cols[i]] - 4).Height + 4);
			}
			if (y + h > bottom)
			{
				if (!force)
					return -1;
				h = Math.Max(bottom - y, 1);
			}
			for (int i = 0; i < cols.Count; i++)
			{
				float w = widths[cols[i]];
				RectangleF rc = new RectangleF(x, y, w, h);
				if (r == null)
					g.FillRectangle(Brushes.LightGray, rc);
				g.DrawRectangle(Pens.Black, x, y, w, h);
				DataGridViewContentAlignment a = r == null ? cols[i].HeaderCell.InheritedStyle.Alignment : r.Cells[cols[i].Index].InheritedStyle.Alignment;
				using (StringFormat sf = cell_format(a))
					g.DrawString(texts[i], font, Brushes.Black, new RectangleF(x + 2, y + 2, w - 4, h - 4), sf);
				x += w;
			}
			return h;
		}
	}
}
