using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace ECR3
{
    /// <summary>
    /// Grid that shows page-offset row numbers, caps the row count at the page's MaxRows and turns
    /// text typed into numeric columns back into decimals.
    /// </summary>
    public class ECRDataGrid : DataGridView
    {
        /// <summary>
        /// When it has an entry for a row index, that entry is drawn in the row header in place of
        /// the number.
        /// </summary>
        public System.Collections.ArrayList rowTitle = new System.Collections.ArrayList();

        internal static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        public ECRDataGrid()
        {
            this.RowHeadersWidth = 70;
            this.AllowUserToResizeRows = false;
            this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; // center header
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            if (!this.Rows[e.RowIndex].IsNewRow)
            {
                int rowBase = 0;
                if (Tag != null)
                {
                    rowBase = ((BaseECR)Tag).RowBase;
                }
                // Example: RowBase 100 and row index 5 give "105", which is padded to "0105". The
                // width is measured on the padded form, so one header width fits every number up
                // to 9999; a custom title is measured as it is.
                string rowTitleFormat = (e.RowIndex + rowBase).ToString(); // x th. page-dependent
                while (rowTitleFormat.Length < 4)
                {
                    rowTitleFormat = "0" + rowTitleFormat; // add leading zeros
                }
                SizeF textSize = e.Graphics.MeasureString(rowTitleFormat, this.DefaultCellStyle.Font);
                if (rowTitle.Count > 0 && e.RowIndex < rowTitle.Count)
                {
                    rowTitleFormat = rowTitle[e.RowIndex].ToString();
                    textSize = e.Graphics.MeasureString(rowTitleFormat, this.DefaultCellStyle.Font);
                }
                else
                {
                    rowTitleFormat = rowTitleFormat.TrimStart('0');
                    // Trimming "0000" leaves an empty string, so the first row of a page with
                    // RowBase 0 is shown as "0".
                    if (e.RowIndex + rowBase == 0 && rowTitleFormat.Length == 0)
                    {
                        rowTitleFormat = "0";
                    }
                }
                // The width only ever grows, so a wide custom title is never clipped on later
                // paints.
                if (this.RowHeadersWidth < (int)(textSize.Width + 20))
                {
                    this.RowHeadersWidth = (int)(textSize.Width + 20); // 20 more is enough
                }
                // font color
                Brush brush = SystemBrushes.ControlText;
                // style headers
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Far;
                // place
                RectangleF rect = new RectangleF(e.RowBounds.Location.X, e.RowBounds.Location.Y +
                    (e.RowBounds.Height - textSize.Height) / 2, this.RowHeadersWidth - 10, textSize.Height);
                // draw text
                e.Graphics.DrawString(rowTitleFormat, this.DefaultCellStyle.Font, brush, rect, format);
                format.Dispose();
            }
            // base
            base.OnRowPostPaint(e);
        }

        protected override void OnColumnHeaderMouseClick(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // The first left click switches the grid into column selection and selects that
            // column. Only later clicks, or other buttons, reach the default handling.
            if (e.Button == MouseButtons.Left && this.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
            {
                this.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                this.Columns[e.ColumnIndex].Selected = true;
            }
            else
            {
                base.OnColumnHeaderMouseClick(e);
            }
        }

        protected override void OnRowHeaderMouseClick(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // Row-header clicks work the same way, switching the grid into row selection first.
            if (e.Button == MouseButtons.Left && this.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
            {
                this.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                this.Rows[e.RowIndex].Selected = true;
            }
            else
            {
                base.OnRowHeaderMouseClick(e);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // .NET clears the selection when the header clicks below switch the selection mode, and
            // raises the row header click (also in column selection); Mono does neither.
            HitTestInfo h = HitTest(e.X, e.Y);
            if (mono && e.Button == MouseButtons.Left && (h.Type == DataGridViewHitTestType.RowHeader && SelectionMode != DataGridViewSelectionMode.RowHeaderSelect
                || h.Type == DataGridViewHitTestType.ColumnHeader && SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect))
                ClearSelection();
            base.OnMouseClick(e);
            if (mono && h.Type == DataGridViewHitTestType.RowHeader)
                OnRowHeaderMouseClick(new DataGridViewCellMouseEventArgs(-1, h.RowIndex, e.X, e.Y, e));
        }

        bool modifier_key;

        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            // .NET starts no cell edit on a key pressed with Ctrl or Alt, Mono does and its editor
            // takes the key: a Ctrl+V that the window refused pasted text into the cell.
            modifier_key = !IsCurrentCellInEditMode && (ModifierKeys & (Keys.Control | Keys.Alt)) != 0;
            try { return base.ProcessKeyEventArgs(ref m); }
            finally { modifier_key = false; }
        }

        public override bool BeginEdit(bool selectAll)
        {
            return !modifier_key && base.BeginEdit(selectAll);
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable; // avoid sorting on some column header click
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// Returns true once the row count, which includes the new-row placeholder, exceeds
        /// MaxRows. Adding is then turned off so no further row can be started.
        /// </summary>
        public bool add_final_row()
        {
            // The cast runs before the null check, so a Tag that is not a BaseECR throws even when
            // the page has no limit.
            BaseECR curr_page = (BaseECR)Tag;
            if (Tag != null && this.Rows.Count > curr_page.MaxRows)
            {
                this.AllowUserToAddRows = false;
                return true;
            }
            return false;
        }

        public void delete_final_row()
        {
            BaseECR curr_page = (BaseECR)Tag;
            // Adding is turned back on only for pages whose InitRows is -1 and only when the grid
            // is editable.
            if (Tag != null && !this.AllowUserToAddRows && curr_page.InitRows == -1 && !this.ReadOnly)
            {
                this.AllowUserToAddRows = true;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // .NET keeps the selection on a right click, Mono moves it; the context menu (clone)
            // works on the selected rows.
            if (e.Button != MouseButtons.Right)
                base.OnMouseDown(e);
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            // .NET hands a text column's MaxInputLength to its cells, Mono does not; the code reads
            // the limit from the cells.
            for (int r = e.RowIndex; r < e.RowIndex + e.RowCount && r < Rows.Count; r++)
                limit_cells(r);
            base.OnRowsAdded(e);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Mono makes the new-row line without OnRowsAdded: its cells get the limits before
            // the editor takes one.
            if (e.RowIndex >= 0 && Rows[e.RowIndex].IsNewRow)
                limit_cells(e.RowIndex);
            base.OnCellBeginEdit(e);
        }

        void limit_cells(int r)
        {
            foreach (DataGridViewColumn c in Columns)
                if (c is DataGridViewTextBoxColumn && Rows[r].Cells[c.Index] is DataGridViewTextBoxCell)
                    ((DataGridViewTextBoxCell)Rows[r].Cells[c.Index]).MaxInputLength = ((DataGridViewTextBoxColumn)c).MaxInputLength;
        }

        // .NET shows a combo cell's item text and commits the selected item's value; Mono shows
        // the value and parses the item text, which fails: both are mapped through cb_list items.
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewComboBoxColumn c = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex] as DataGridViewComboBoxColumn : null;
            if (c != null && c.DataSource is IEnumerable && e.Value != null)
                foreach (object o in (IEnumerable)c.DataSource)
                    if (o is cb_list && ((cb_list)o).Value.ToString() == e.Value.ToString())
                    {
                        e.Value = ((cb_list)o).Display;
                        e.FormattingApplied = true;
                        break;
                    }
            base.OnCellFormatting(e);
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            ComboBox cb = EditingControl as ComboBox;
            if (cb != null && cb.SelectedItem is cb_list && (e.Context & DataGridViewDataErrorContexts.Commit) != 0)
            {
                this[e.ColumnIndex, e.RowIndex].Value = ((cb_list)cb.SelectedItem).Value;
                e.ThrowException = false;
                return;
            }
            base.OnDataError(displayErrorDialogIfNoHandler, e);
        }

        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            base.OnUserAddedRow(e);
            // Checked after the base call so the row just added is counted.
            add_final_row();
        }

        protected override void OnUserDeletedRow(DataGridViewRowEventArgs e)
        {
            delete_final_row();
            base.OnUserDeletedRow(e);
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // A single click starts editing and selects the cell's text.
                this.BeginEdit(true);
            }
            else
            {
                this.EndEdit();
            }
            base.OnCellClick(e);
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                string format = this.Columns[e.ColumnIndex].DefaultCellStyle.Format;
                // Only columns whose format starts with "N" are parsed.
                if (format.Length > 0 && format[0] == 'N')
                {
                    decimal val;
                    // Current-culture parsing is tried first and invariant culture second. Text
                    // such as "12.50" is then still accepted when the current culture uses a comma
                    // as the decimal separator: the culture's group separator counts only when
                    // three digits follow it, as in "1.234,50".
                    string text = this[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();
                    System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.CurrentInfo;
                    int grp = text.LastIndexOf(nfi.NumberGroupSeparator), dec = text.IndexOf(nfi.NumberDecimalSeparator);
                    if ((grp < 0 || (dec < 0 ? text.Length : dec) - grp - nfi.NumberGroupSeparator.Length == 3) && decimal.TryParse(text, out val) ||
                        decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
                    {
                        this[e.ColumnIndex, e.RowIndex].Value = val;
                    }
                    else
                    {
                        // Text that neither culture accepts clears the cell instead of keeping it.
                        this[e.ColumnIndex, e.RowIndex].Value = null;
                    }
                }
            }
            base.OnCellEndEdit(e);
        }
    }
}
