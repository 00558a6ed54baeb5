/*
 * Handles the main form's keyboard shortcuts, copying, cutting and pasting grid rows or columns
 * through the clipboard as XML text, print previews, tab-separated import into a grid, and event
 * handlers that fill default values into grids. Copy writes the selected rows or columns of the
 * active editor's grid (`ed.grid`) as XML whose root element is named after the grid's tab page.
 * Paste reads that text back and accepts it only when the root matches the current grid's tab.
 * When the active editor is EDItems and the price tab is present, cut, paste and import also
 * change the price, barcode, quantity, category and HS grids. Those grids are kept aligned with
 * the item grid row by row, by index. The handlers share the form fields `ed`, `enter_qty` and
 * `htiClone`.
 */
using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

namespace ECR3 {
    public partial class FormMain : Form {
        /// <summary>
        /// Ctrl combinations are handled in the first branch. Cases that end in break reach the
        /// SuppressKeyPress line, so the key goes no further. Cases that return leave the key
        /// unsuppressed, so the focused control still receives it. Without Ctrl, F3, F4, F8 and F12
        /// act only when the active editor is exactly FPSale, and Escape closes the invoice view.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e) {
            if (e.Control) {
                switch (e.KeyCode) {
                    case Keys.D:
                        // The download command runs only while its toolbar separator is visible,
                        // so the separator's visibility serves as the flag for whether the command
                        // is available.
                        if (downToolStripSeparator.Visible)
                            download();
                        break;
                    case Keys.U:
                    case Keys.F12:
                        // Ctrl+U and Ctrl+F12 both upload. Plain F12, handled in the other branch,
                        // confirms a sale instead.
                        if (upToolStripSeparator.Visible)
                            upload();
                        break;
                    case Keys.C:
                        if (ed != null) {
                            // Copy is refused while a cell is being edited or when no whole row or
                            // column is selected. The return also skips SuppressKeyPress, so
                            // Ctrl+C still reaches the editing control.
                            if ((ed.grid.EditingControl != null) || (ed.grid.SelectedRows.Count + ed.grid.SelectedColumns.Count == 0))
                                return;
                            CopyDataGrid(ed.grid, false);
                        }
                        break;
                    case Keys.X:
                        if (ed != null) {
                            // Cut uses the same guard as copy and then asks CopyDataGrid to clear
                            // or remove what was copied.
                            if ((ed.grid.EditingControl != null) || (ed.grid.SelectedRows.Count + ed.grid.SelectedColumns.Count == 0))
                                return;
                            CopyDataGrid(ed.grid, true);
                        }
                        break;
                    case Keys.V:
                        if (ed != null) {
                            // A paste that fails, or that PasteDataGrid declines (wrong clipboard
                            // content, no current cell), returns without suppressing the key. A
                            // successful paste falls through to suppression.
                            if ((ed.grid.EditingControl != null) || (!PasteDataGrid(ed.grid)))
                                return;
                        }
                        break;
                    case Keys.P:
                        print_preview();
                        break;
                    case Keys.F:
                        if (findToolStripButton.Visible && findToolStripButton.Enabled) {
                            // The pending cell edit is committed first. The search box then opens
                            // with its old text selected, so typing replaces it.
                            ed.grid.EndEdit();
                            findToolStripButton.ShowDropDown();
                            findToolStripTextBox.SelectAll();
                            findToolStripTextBox.Focus();
                        }
                        break;
                    case Keys.OemQuestion:
                        toolStripDropDownButton1.ShowDropDown();
                        break;
                    case Keys.A:
                        // Ctrl+A selects the text of the report text box on report tabs 3 and 4.
                        // The return lets other controls handle Ctrl+A normally.
                        if (tabMain.SelectedTab.Name == tabReport3.Name) textBoxReportDep.SelectAll();
                        if (tabMain.SelectedTab.Name == tabReport4.Name) textBoxReportItem.SelectAll();
                        return;
                    default:
                        // Ctrl+1 to Ctrl+9 select a tab by position, with D1 mapping to index 0.
                        // The last test caps the key at the tab count: with 4 tabs the limit is
                        // D0+4, which is D4, so Ctrl+4 selects index 3 and Ctrl+5 is ignored.
                        if ((e.KeyValue >= (int)Keys.D1) && (e.KeyValue <= (int)Keys.D9) && (e.KeyValue <= ((int)Keys.D0 + tabMain.TabPages.Count)))
                            tabMain.SelectedIndex = e.KeyValue - (int)Keys.D1;
                        return;
                }
                // Reached only by cases that end in break; it stops the key from also being
                // handled as a keystroke by the focused control.
                e.SuppressKeyPress = true;
            } else switch (e.KeyCode) {
                    case Keys.F3:
                        if (ed != null && ed.GetType() == typeof(FPSale)) {
                            ed.grid.Focus();
                            // F3 moves to the code column of the grid's last row, ready for a new
                            // sale line.
                            ed.grid.CurrentCell = ed.grid[sale_code.Name, ed.grid.Rows.Count - 1];
                        }
                        break;
                    case Keys.F4:
                        if (ed != null && ed.GetType() == typeof(FPSale)) {
                            // CurrentCellAddress.Y is -1 when there is no current cell, so row 0
                            // is used instead. BeginEdit(true) opens the quantity cell with its
                            // text selected, and enter_qty records that quantity entry was started
                            // from the keyboard.
                            int iRow = ed.grid.CurrentCellAddress.Y;
                            if (iRow < 0) iRow = 0;
                            ed.grid.CurrentCell = ed.grid[sale_qty.Name, iRow];
                            enter_qty = true;
                            ed.grid.BeginEdit(true);
                        }
                        break;
                    case Keys.F8:
                        if (ed != null && ed.GetType() == typeof(FPSale)) {
                            int iRow = ed.grid.CurrentCellAddress.Y;
                            // F8 adds one to the quantity of the current row: an empty cell
                            // becomes 1, and 2 becomes 3. The cast requires a non-empty cell to
                            // hold a decimal.
                            decimal dQty = 1;
                            if (iRow < 0) { iRow = 0; ed.grid.CurrentCell = ed.grid[sale_code.Name, iRow]; }
                            if (ed.grid[sale_qty.Name, iRow].Value != null)
                                dQty = (decimal)ed.grid[sale_qty.Name, iRow].Value + 1;
                            ed.grid[sale_qty.Name, iRow].Value = dQty;
                        }
                        break;
                    case Keys.F12:
                        // Plain F12 acts only when the sale has at least one real line, meaning
                        // row 0 is not the new-row placeholder. EndEdit commits the value being
                        // typed, so it is included before the confirmation.
                        if ((ed != null) && (ed.GetType() == typeof(FPSale)) && (ed.grid.Rows.Count > 0) && (!ed.grid.Rows[0].IsNewRow)) {
                            ed.grid.EndEdit();
                            if (MessageBox.Show(Program.msg_def("confirm_sale"), Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                                // Pending window messages are processed so the form repaints after
                                // the dialog closes and before printing starts.
                                Application.DoEvents();
                                // The sale table is cleared only when print_sale reports success.
                                // If printing fails, the lines stay for another attempt. Focus
                                // returns to the grid in both cases.
                                if (print_sale()) {
                                    ed.ClearTable();
                                    ed.grid.CurrentCell = ed.grid[sale_code.Name, 0];
                                }
                            }
                            ed.grid.Focus();
                        }
                        break;
                    case Keys.Escape:
                        // Escape closes the invoice browser only on the first report tab and only
                        // while the browser is shown, then returns focus to the invoice list.
                        if (tabMain.SelectedTab.Name == tabReport1.Name && webBrowserInvoice.Visible) {
                            show_invoice(false);
                            dataReportInvoices.Focus();
                        }
                        break;
                }
        }

        /// <summary>
        /// Swaps the invoice list for the full-size browser and back. The close button and its
        /// separator are visible only while the browser is shown, and focus moves to whichever
        /// control becomes visible.
        /// </summary>
        void show_invoice(bool show) {
            if (show) {
                dataReportInvoices.Visible = false;
                webBrowserInvoice.Dock = DockStyle.Fill;
                webBrowserInvoice.Visible = true;
                closeToolStripButton.Visible = true;
                webBrowserInvoice.Focus();
            } else {
                webBrowserInvoice.Visible = false;
                closeToolStripButton.Visible = false;
                dataReportInvoices.Visible = true;
                dataReportInvoices.Focus();
            }
            closeToolStripSeparator.Visible = show;
        }

        private void closeToolStripButton_Click(object sender, EventArgs e) {
            show_invoice(false);
        }

        private void webBrowserInvoice_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Catches Escape when keyboard focus is inside the browser rather than on the form.
            if (e.KeyCode == Keys.Escape)
                show_invoice(false);
        }

        private void webBrowserInvoice_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
        }

        /// <summary>
        /// Shows the browser's own print preview while an invoice is displayed. Otherwise it
        /// previews the active grid through DGVPrint, but only if the grid has a real row. Any
        /// exception, including the cast of the grid's parent to TabPage, is reported through
        /// Program.Error and not rethrown.
        /// </summary>
        private void print_preview() {
            try {
                if (tabMain.SelectedTab.Name == tabReport1.Name && webBrowserInvoice.Visible)
                    webBrowserInvoice.ShowPrintPreviewDialog();
                else
                if (ed != null && ed.grid.Rows.Count > 0 && (!ed.grid.Rows[0].IsNewRow)) {
                    DGVPrint dgvPrint = new DGVPrint();
                    // Committing the current edit first makes the value being typed appear in the
                    // preview.
                    ed.grid.EndEdit();
                    // The page subtitle is the caption of the tab page that holds the grid.
                    dgvPrint.SubTitle = ((TabPage)ed.grid.Parent).Text;
                    dgvPrint.PorportionalColumns = true;
                    dgvPrint.SubTitleAlignment = StringAlignment.Near;
                    dgvPrint.SubTitleFormatFlags = StringFormatFlags.NoClip | StringFormatFlags.LineLimit;
                    dgvPrint.FooterSpacing = 15;
                    dgvPrint.PageNoText = Program.msg("print_page");
                    dgvPrint.PagePartText = Program.msg("print_part");
                    dgvPrint.PrintPreviewDataGridView(ed.grid);
                }
            } catch (Exception ex) {
                Program.Error(ex.Message);

            }
        }
        private void printToolStripButton_Click(object sender, EventArgs e) {
            print_preview();
        }
        /// <summary>
        /// Does nothing unless there is an editor and it allows copy and paste. RowHeaderSelect
        /// mode means whole rows are copied; any other mode copies only the selected columns. Each
        /// copied row becomes a row element with one child per column, named after the column. The
        /// text comes from BaseECR.save_cell, and PasteDataGrid reads it back with
        /// BaseECR.load_cell. When fCut is set, the copied data is then removed or cleared.
        /// </summary>
        private void CopyDataGrid(ECRDataGrid dg, Boolean fCut) {
            if (ed != null && ed.CanCopyPaste) try {
                    Boolean fSelectedRows = (dg.SelectionMode == DataGridViewSelectionMode.RowHeaderSelect);
                    XmlDocument doc = new XmlDocument();
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    // The root name is the tab page name with "tab" removed, in lower case; for
                    // example, tabItems gives "items". PasteDataGrid builds the same name to check
                    // that the clipboard came from the same kind of grid.
                    XmlElement docRoot = doc.CreateElement(((TabPage)dg.Parent).Name.Replace("tab", "").ToLower());
                    doc.InsertBefore(dec, doc.DocumentElement);
                    foreach (DataGridViewRow r in dg.Rows) {
                        // In row mode only selected rows are taken; in column mode every row is
                        // taken. The new-row placeholder is always left out.
                        if (!r.IsNewRow && (r.Selected || !fSelectedRows)) {
                            XmlElement row = doc.CreateElement("row");
                            foreach (DataGridViewColumn c in dg.Columns) {
                                // Image columns are never copied. In row mode every other column
                                // is taken; in column mode only the selected ones are.
                                if (c.GetType() != typeof(DataGridViewImageColumn) && (fSelectedRows || c.Selected)) {
                                    XmlElement e = doc.CreateElement(c.Name);
                                    e.InnerText = BaseECR.save_cell(r.Cells[c.Name]);
                                    row.AppendChild(e);
                                }
                            }
                            docRoot.AppendChild(row);
                        }
                    }
                    doc.AppendChild(docRoot);
                    // The XML is stored as plain Unicode text, so other programs see it as
                    // ordinary text.
                    Clipboard.SetData(DataFormats.UnicodeText, doc.OuterXml);
                    if (fCut) {
                        if (fSelectedRows) {
                            // Rows are visited from the bottom up so that RemoveAt does not shift
                            // the indices of rows still to be checked. When the grid does not
                            // allow row deletion, the row's cells are blanked instead: combo box
                            // cells are set to 0 and all others to null.
                            for (int i = dg.Rows.Count - 1; i >= 0; i--)
                                if (dg.Rows[i].Selected && (!dg.Rows[i].IsNewRow)) {
                                    if (dg.AllowUserToDeleteRows) {
                                        dg.Rows.RemoveAt(i);
                                        // The linked item grids lose the row at the same index,
                                        // which relies on them holding one row per item row in the
                                        // same order. The category grid is included only when its
                                        // tab is shown, and the HS grid only when its tab exists.
                                        if (ed.GetType() == typeof(EDItems) && tabMain.TabPages.IndexOfKey(tabPrice.Name)!= -1) {
                                            dataSetPrice.Rows.RemoveAt(i);
                                            dataSetBarcode.Rows.RemoveAt(i);
                                            dataSetQty.Rows.RemoveAt(i);
                                            if (tabMain.TabPages.Contains(tabItemCategories))
                                                dataSetCategory.Rows.RemoveAt(i);
                                            if (tabMain.TabPages.IndexOfKey(tabSetHS.Name) != -1)
                                               dataSetHS.Rows.RemoveAt(i);
                                        }
                                    } else
                                        foreach (DataGridViewCell cell in dg.Rows[i].Cells)
                                            if (cell.GetType() == typeof(DataGridViewComboBoxCell))
                                                cell.Value = 0;
                                            else
                                                cell.Value = null;
                                }
                            dg.delete_final_row();
                        } else {
                            // A column-mode cut clears the selected columns in every real row and
                            // never removes rows. Combo box cells are set to 0 and all others to
                            // null.
                            for (int i = 0; i < dg.Rows.Count; i++)
                                if (!dg.Rows[i].IsNewRow)
                                    foreach (DataGridViewColumn c in dg.SelectedColumns) {
                                        DataGridViewCell cell = dg[c.Name, i];
                                        if (cell.GetType() == typeof(DataGridViewComboBoxCell))
                                            cell.Value = 0;
                                        else
                                            cell.Value = null;
                                    }

                        }
                    }
                } catch (Exception ex) {
                    Program.Error(ex.Message);
                }
        }
        /// <summary>
        /// `import[0]` is the tab-separated header row and the remaining entries are data lines.
        /// With one line or fewer, it does nothing and returns false. Otherwise it clears the grid
        /// (and the linked item grids when they apply), adds one row per line whose name column is
        /// not empty, and returns true. Any failure inside the loop is rethrown wrapped in the
        /// "error_bad_format" message.
        /// </summary>
        Boolean import_nav(ECRDataGrid dg, string[] import) {
            dg.EndEdit();
            if (import.Length > 1) {
                string[] cols = import[0].Split(new char[] { '\t' });
                Hashtable cols_ht = new my_Hashtable();
                // Maps each non-empty header text to its column position in the line; empty header
                // cells are not mapped.
                for (int i = 0; i < cols.Length; i++) if (cols[i].Length > 0) cols_ht.Add(cols[i], i);
                // The cursor, scrollbars and status text are saved here so the finally block can
                // restore them whether the import succeeds or fails.
                Cursor cur = Cursor;
                ScrollBars sb = dg.ScrollBars;
                // Progress is shown only for files of more than 300 lines.
                Boolean fMsg = import.Length > 300;
                string s = serialToolStripStatusLabel.Text;
                try {
                    int sq = -1;
                    Cursor = Cursors.WaitCursor;
                    // Scrolling, the grid, the toolbar and the tabs are disabled and layout is
                    // suspended while rows are added. This keeps the user from acting during the
                    // DoEvents calls below.
                    dg.ScrollBars = ScrollBars.None;
                    dg.Enabled = false;
                    toolStrip1.Enabled = false;
                    tabMain.Enabled = false;
                    dg.SuspendLayout();
                    dg.Rows.Clear();
                    if (ed.GetType() == typeof(EDItems) && tabMain.TabPages.IndexOfKey(tabPrice.Name) != -1) {
                        ((BaseECR)dataSetPrice.Tag).ClearTable();
                        ((BaseECR)dataSetBarcode.Tag).ClearTable();
                        ((BaseECR)dataSetQty.Tag).ClearTable();
                        if (tabMain.TabPages.Contains(tabItemCategories))
                            ((BaseECR)dataSetCategory.Tag).ClearTable();
                    }
                    // Starts at 1 to skip the header line.
                    for (int i = 1; i < import.Length; i++) {
                        string[] row = import[i].Split(new char[] { '\t' });
                        // Lines with an empty name column are skipped. A file without the XLS_NAME
                        // header (in the user's language, as the header row carries it) makes this
                        // cast throw, and the message is wrapped as a bad-format error.
                        if (row[(int)cols_ht[Program.msg("XLS_NAME", Program.lang, "XLS_NAME")]].Length > 0) {
                            DataGridViewRow r = dg.Rows[dg.Rows.Add()];
                            // For each entry of imp_table, index 0 holds the target column, index
                            // 1 a type code whose first character 'D' or 'I' selects decimal or
                            // integer parsing, and index 2 the default value. Hidden columns are
                            // left untouched.
                            for (int j = 0; j < imp_table.GetLength(0); j++) {
                                DataGridViewColumn c = imp_table[j, 0] as DataGridViewColumn;
                                if (c.Visible) {
                                    object val = imp_table[j, 2];
                                    string val_str;
                                    // A column's Tag text, when set, replaces its Name as the key
                                    // used to look up its header text.
                                    string col_from_language =  c.Tag == null ? c.Name : c.Tag.ToString();
                                    // A column is filled only when its language text maps to an
                                    // "xls" header name whose text in the user's language is
                                    // present in the file; otherwise it keeps the default and is
                                    // tinted so the user can see which cells were not imported.
                                    if ((val_str = Program.msg(col_from_language, "xls", "")).Length > 0 && cols_ht.ContainsKey(val_str = Program.msg(val_str, Program.lang, val_str))) {
                                        // Columns whose type code is neither 'D' nor 'I' keep the
                                        // raw text from the file.
                                        val = row[(int)cols_ht[val_str]];
                                        switch (imp_table[j, 1].ToString()[0]) {
                                            case 'D':
                                                val = dec_nav(row, cols_ht, val_str);
                                                break;
                                            case 'I':
                                                val = int_nav(row, cols_ht, val_str);
                                                break;
                                        }
                                    } else {
                                        r.Cells[c.Name].Style.BackColor = Color.LightSalmon;
                                        // A user price column missing from the file defaults to 1
                                        // rather than the table's default value.
                                        switch (c.Name) {
                                            case "item_user_price": val = 1; break;
                                        }
                                    }
                                    r.Cells[c.Name].Value = val;
                                }
                            }
                            // For the item editor, each imported row also appends one row to the
                            // price, barcode and quantity grids, and to the category grid when its
                            // tab is shown. Each gets the item name and the matching values,
                            // keeping every grid aligned by index.
                            if (ed.GetType() == typeof(EDItems) && tabMain.TabPages.IndexOfKey(tabPrice.Name) != -1) {
                                DataGridViewRow rp = dataSetPrice.Rows[dataSetPrice.Rows.Add()];
                                DataGridViewRow rb = dataSetBarcode.Rows[dataSetBarcode.Rows.Add()];
                                DataGridViewRow rq = dataSetQty.Rows[dataSetQty.Rows.Add()];
                                rp.Cells[sp_item.Name].Value = r.Cells[item_name.Name].Value;
                                rp.Cells[sp_price.Name].Value = r.Cells[item_price.Name].Value;
                                rp.Cells[sp_user_price.Name].Value = r.Cells[item_user_price.Name].Value;
                                rb.Cells[bar_item.Name].Value = r.Cells[item_name.Name].Value;
                                rb.Cells[bar_code.Name].Value = r.Cells[item_barcode.Name].Value;
                                rq.Cells[qty_item.Name].Value = r.Cells[item_name.Name].Value;
                                rq.Cells[qty_in_stock.Name].Value = r.Cells[item_in_stock.Name].Value;
                                rq.Cells[qty_mode.Name].Value = r.Cells[item_count_mode.Name].Value;
                                if (tabMain.TabPages.Contains(tabItemCategories)) {
                                    DataGridViewRow rc = dataSetCategory.Rows[dataSetCategory.Rows.Add()];
                                    rc.Cells[sc_item.Name].Value = r.Cells[item_name.Name].Value;
                                    rc.Cells[sc_category.Name].Value = r.Cells[item_category.Name].Value;
                                }
                            }

                        }
                        if (fMsg) {
                            // The label is updated only when the percentage enters a new 5% step,
                            // so it changes at most 21 times. With 1000 lines, at i = 99 the
                            // percentage is (100 × 100) / 1000 = 10, giving step 2; steps are
                            // checked against sq.
                            int iPerc = ((i + 1) * 100) / import.Length;
                            if (iPerc / 5 > sq) {
                                sq = iPerc / 5;
                                serialToolStripStatusLabel.Text = String.Format(Program.msg("import_progress", Program.lang, "{0} %"), iPerc);
                                // Processes pending messages so the status label repaints while
                                // the rest of the form is disabled.
                                Application.DoEvents();
                            }
                        }
                    }
                    return true;
                } catch (Exception e) {
                    // The original exception is kept as the inner exception, and its message is
                    // inserted into the localized format text.
                    throw new Exception(String.Format(Program.msg("error_bad_format"), e.Message), e);
                } finally {
                    // Runs after a normal return as well as after an error, so the grid and form
                    // are always re-enabled.
                    dg.ResumeLayout();
                    dg.ScrollBars = sb;
                    dg.Enabled = true;
                    toolStrip1.Enabled = true;
                    tabMain.Enabled = true;
                    Cursor = cur;
                    serialToolStripStatusLabel.Text = s;
                }
            }
            return false;
        }
        decimal dec_nav(string[] r, Hashtable ht, string col) {
            // A '#' in the cell is read as a decimal point. Parsing tries the current culture
            // (without group separators, which would read "1.5" as 15) first and then the
            // invariant culture, so both "1,5" and "1.5" can be accepted.
            decimal val; string t = r[(int)ht[col]].Replace("#", ".");
            if (!decimal.TryParse(t, NumberStyles.Float, CultureInfo.CurrentCulture, out val)) if (!decimal.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out val)) {
                    // An empty cell fails both parses and is reported with the translated column
                    // name alone. A non-empty cell adds its text in brackets, for example "[abc]".
                    if (t.Length > 0) t = " [" + t + "]";
                    throw new Exception(Program.msg(col, Program.lang, col) + t);
                }
            return val;
        }
        /// <summary>
        /// Works like dec_nav, without the '#' replacement. The first parse uses the current
        /// culture with the default integer style. The fallback uses the invariant culture with
        /// NumberStyles.Any, so "1,000" fails the first parse and then reads as 1000.
        /// </summary>
        int int_nav(string[] r, Hashtable ht, string col) {
            int val; string t = r[(int)ht[col]];
            if (!int.TryParse(t, out val)) if (!int.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out val)) {
                    if (t.Length > 0) t = " [" + t + "]";
                    throw new Exception(Program.msg(col, Program.lang, col) + t);
                }
            return val;
        }

        /// <summary>
        /// Needs a current cell. Clearing XmlResolver stops the parser from resolving external
        /// resources named in the text. The paste is accepted only when the document has a root
        /// element named after this grid's tab. It returns true after a paste, and false when the
        /// clipboard has no text, the root does not match, or an error occurs.
        /// </summary>
        Boolean PasteDataGrid(ECRDataGrid dg) {
            if (dg.CurrentCellAddress.Y >= 0) {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                if (Clipboard.ContainsData(DataFormats.UnicodeText)) try {
                        doc.LoadXml(Clipboard.GetData(DataFormats.UnicodeText).ToString());
                        string path = "/" + ((TabPage)dg.Parent).Name.Replace("tab", "").ToLower();
                        dg.EndEdit();
                        if (doc.SelectSingleNode(path) != null) {
                            XmlNodeList rows = doc.SelectNodes(path + "/row");
                            Point p = dg.CurrentCellAddress;
                            int i = p.Y;
                            // With whole columns selected, the paste starts at the top row.
                            // Otherwise any cell selection is cleared, so only the pasted rows end
                            // up selected.
                            if (dg.SelectedColumns.Count > 0) {
                                i = 0;
                            } else if (dg.SelectedCells.Count > 0) {
                                foreach (DataGridViewCell c in dg.SelectedCells) c.Selected = false;
                            }

                            foreach (XmlNode n in rows) {
                                DataGridViewRow r;
                                Boolean nr = false;
                                // On a grid that allows adding rows, a new row is inserted at i
                                // before it is filled. The exception is column-select mode on an
                                // existing row, where that row is overwritten in place. On a grid
                                // without row adding, existing rows are always overwritten.
                                if (dg.AllowUserToAddRows) {
                                    if (dg.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect || dg.Rows[i].IsNewRow) {
                                        dg.Rows.Insert(i, 1);
                                        nr = true;
                                    }
                                }
                                r = dg.Rows[i++];
                                foreach (DataGridViewCell c in r.Cells) {
                                    // Each cell is filled from the row element's child named after
                                    // its column. A cell with no matching child keeps its current
                                    // value. In column mode, every column that received data
                                    // becomes selected.
                                    XmlNode x = n.SelectSingleNode(dg.Columns[c.ColumnIndex].Name);
                                    if (x != null) {
                                        BaseECR.load_cell(c, x.InnerText);
                                        if (dg.SelectedColumns.Count > 0 && !dg.Columns[c.ColumnIndex].Selected)
                                            dg.Columns[c.ColumnIndex].Selected = true;
                                    }
                                }
                                // i was already advanced, so i - 1 is the grid row just filled;
                                // the linked tables get a row at the same index only when the
                                // grid did, which keeps indices aligned.
                                if (ed.GetType() == typeof(EDItems) && tabMain.TabPages.IndexOfKey(tabPrice.Name) != -1) {
                                    if (nr) {
                                        // Linked rows are inserted only when the item grid got a
                                        // new row. Otherwise the existing linked row at the same
                                        // index is overwritten.
                                        dataSetPrice.Rows.Insert(i - 1, 1);
                                        dataSetBarcode.Rows.Insert(i - 1, 1);
                                        dataSetQty.Rows.Insert(i - 1, 1);
                                    }
                                    DataGridViewRow rp = dataSetPrice.Rows[i - 1];
                                    DataGridViewRow rb = dataSetBarcode.Rows[i - 1];
                                    DataGridViewRow rq = dataSetQty.Rows[i - 1];
                                    rp.Cells[sp_item.Name].Value = r.Cells[item_name.Name].Value;
                                    rp.Cells[sp_price.Name].Value = r.Cells[item_price.Name].Value;
                                    rp.Cells[sp_user_price.Name].Value = r.Cells[item_user_price.Name].Value;
                                    rb.Cells[bar_item.Name].Value = r.Cells[item_name.Name].Value;
                                    rb.Cells[bar_code.Name].Value = r.Cells[item_barcode.Name].Value;
                                    rq.Cells[qty_item.Name].Value = r.Cells[item_name.Name].Value;
                                    rq.Cells[qty_in_stock.Name].Value = r.Cells[item_in_stock.Name].Value;
                                    rq.Cells[qty_mode.Name].Value = r.Cells[item_count_mode.Name].Value;
                                    if (tabMain.TabPages.Contains(tabItemCategories)) {
                                        if (nr)
                                            dataSetCategory.Rows.Insert(i - 1, 1);
                                        DataGridViewRow rc = dataSetCategory.Rows[i - 1];
                                        rc.Cells[sc_item.Name].Value = r.Cells[item_name.Name].Value;
                                        rc.Cells[sc_category.Name].Value = r.Cells[item_category.Name].Value;
                                    }
                                    if (tabMain.TabPages.IndexOfKey(tabSetHS.Name) != -1)
                                    { 
                                        if (nr)
                                            dataSetHS.Rows.Insert(i - 1, 1);
                                        DataGridViewRow rc = dataSetHS.Rows[i - 1];
                                        rc.Cells[hs_item_name.Name].Value = r.Cells[item_name.Name].Value;
                                        rc.Cells[hs_item_tax_gr.Name].Value = r.Cells[item_taxgroup.Name].Value;
                                        rc.Cells[hs_item_uom.Name].Value = r.Cells[item_unit_name.Name].Value;
                                        rc.Cells[item_hs_code.Name].Value = r.Cells[item_hscode.Name].Value;
                                        rc.Cells[item_hs_name.Name].Value = r.Cells[item_hsname.Name].Value;
                                    }
                                }
                                // Marks the pasted row selected, so after the paste the selection
                                // shows exactly what was pasted.
                                r.Selected = true;
                                if (dg.add_final_row()) break;
                            }
                            // Restores the starting cell address. After a row-mode insert, that
                            // row now holds the first pasted row.
                            dg.CurrentCell = dg[p.X, p.Y];
                            return true;
                        }
                    } catch (Exception ex) {
                        // Clipboard text that is not XML is not a copy of rows and is left alone;
                        // a paste that fails halfway is reported.
                        if (!(ex is XmlException)) Program.Error(ex.Message);
                    }
            }
            return false;
        }

        private void copyToolStripButton_Click(object sender, EventArgs e) {
            if (ed != null) CopyDataGrid(ed.grid, false);
        }

        private void cutToolStripButton_Click(object sender, EventArgs e) {
            if (ed != null)
                CopyDataGrid(ed.grid, true);
        }

        /// <summary>
        /// Keeps company header text within the printer's line width and aligned. When
        /// Program.GR_Brivalin is set and the width flag changes to true, the text limit becomes 17
        /// characters and longer text is cut. The full text is kept in the width cell's Tag. When
        /// the flag changes back to false, the limit becomes 35 and the saved text is restored if
        /// the cut text still matches. Centered lines are then re-padded for the new width.
        /// </summary>
        private void dataCompanyInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex >= 0 && dataCompanyInfo[hdr_align.Name, e.RowIndex].Value != null) {
                if (Program.GR_Brivalin) if (dataCompanyInfo.Columns[e.ColumnIndex].Name == hdr_width.Name) {
                        // The width cell is cast to Boolean, so the double-width flag must be a
                        // bool value here.
                        Boolean fd = (Boolean)dataCompanyInfo[e.ColumnIndex, e.RowIndex].Value;
                        int max_len = 17;
                        DataGridViewTextBoxCell c = (DataGridViewTextBoxCell)dataCompanyInfo[hdr_text.Name, e.RowIndex];
                        Boolean fCenter = (int)dataCompanyInfo[hdr_align.Name, e.RowIndex].Value > 0;
                        string s = c.FormattedValue.ToString();
                        if (fd) {
                            c.MaxInputLength = max_len;
                            if (s.TrimEnd().Length > max_len) {
                                // Centered text that fits once trimmed is only trimmed; anything
                                // else loses its leading spaces and is cut to 17.
                                if (s.Trim().Length <= max_len && fCenter)
                                    c.Value = s.Trim();
                                else {
                                    // For example, "   SUPERMARKET CENTRAL CITY" loses its leading
                                    // spaces and keeps its first 17 characters, "SUPERMARKET
                                    // CENTR". The original text, spaces included, is saved in the
                                    // Tag for restoring later.
                                    c.Value = s.TrimStart(' ').Substring(0, Math.Min(max_len, s.TrimStart(' ').Length));
                                    dataCompanyInfo[e.ColumnIndex, e.RowIndex].Tag = s;
                                }
                            }
                        } else {
                            const int max_len2 = 35;
                            c.MaxInputLength = max_len2;
                            object o = dataCompanyInfo[e.ColumnIndex, e.RowIndex].Tag;
                            if (o != null) {
                                // The saved text comes back only if the cell still holds exactly
                                // the 17-character cut and the saved text, trimmed, begins with
                                // it. If the user edited the line in between, the edit is kept and
                                // the saved text is dropped.
                                if (s.Length == max_len && o.ToString().Trim().StartsWith(s))
                                    c.Value = o;
                                dataCompanyInfo[e.ColumnIndex, e.RowIndex].Tag = null;
                            }
                        }
                        // Left-aligned text is done here. Centered text continues so it is
                        // re-padded for the new limit.
                        if (!fCenter) return;
                    }

                // While the alignment cell itself is being edited, changes in other columns do not
                // trigger re-alignment.
                if (dataCompanyInfo[hdr_align.Name, e.RowIndex].IsInEditMode && dataCompanyInfo.Columns[e.ColumnIndex].Name != hdr_align.Name)
                    return;
                // The body runs only for i equal to 0, so the column aligned is hdr_text.
                for (int i = 0; i < 3; i++) if (i == 0) {
                    string c = hdr_text.Name;
                    if (i == 1) c = hdr_text_rs.Name;
                    if (i == 2) c = hdr_text_en.Name;
                    int alig = (int)dataCompanyInfo[hdr_align.Name, e.RowIndex].Value;
                    string t = dataCompanyInfo[c, e.RowIndex].FormattedValue.ToString();
                    if (alig == (int)hdr_aligns.haCenter) {
                        int cw = ((DataGridViewTextBoxCell)dataCompanyInfo[c, e.RowIndex]).MaxInputLength;
                        // Leading spaces are (limit + 1 − trimmed length) / 2. With limit 17 and
                        // "SHOP", that is (18 − 4) / 2 = 7, giving 7 spaces plus "SHOP". The value
                        // is written only when it differs, so the CellValueChanged raised by that
                        // write changes nothing and the handler stops.
                        int tc = (cw + 1 - t.Trim().Length) / 2;
                        if (tc > 0 && t != t.Trim().PadLeft(tc + t.Trim().Length))
                            dataCompanyInfo[c, e.RowIndex].Value = t.Trim().PadLeft(tc + t.Trim().Length);
                    } else if (alig == (int)hdr_aligns.haText && dataCompanyInfo.Columns[e.ColumnIndex].Name == hdr_align.Name)
                        dataCompanyInfo[c, e.RowIndex].Value = t.Trim();
                }
            }
        }

        private void copyContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // The menu is cancelled when there is no editor, no whole row or column is selected,
            // or the grid has only the new-row placeholder.
            if (ed == null || ed.grid.SelectedRows.Count + ed.grid.SelectedColumns.Count == 0 || ed.grid.Rows[0].IsNewRow) {
                e.Cancel = true; return;
            }
            Point cp = ed.grid.PointToClient(new Point(MousePosition.X, MousePosition.Y));
            // The hit test at the mouse position is stored in htiClone for the clone command to
            // use.
            htiClone = ed.grid.HitTest(cp.X, cp.Y);
            // Cloning is offered only when several rows are selected and the click is on an
            // editable cell that has a value. The options and reset items stay hidden.
            Boolean f_clone = ed.grid.SelectedRows.Count > 1 && htiClone.Type == DataGridViewHitTestType.Cell
                && !ed.grid.Columns[htiClone.ColumnIndex].ReadOnly && ed.grid[htiClone.ColumnIndex, htiClone.RowIndex].Value != null;
            Boolean f_opts = false;
            Boolean f_reset = false;
            cloneToolStripSeparator.Visible = f_clone | f_opts | f_reset;
            cloneToolStripMenuItem.Visible = f_clone;
            optionsToolStripMenuItem.Visible = f_opts;
            menuresetToolStripMenuItem.Visible = f_reset;
        }

        private void pasteToolStripButton_Click(object sender, EventArgs e) {
            if (ed != null)
                PasteDataGrid(ed.grid);
        }

        private void dataClients_UserAddedRow(object sender, DataGridViewRowEventArgs e) {
            // e.Row is the new placeholder row, so the row the user just started is at index
            // e.Row.Index − 1. That is the row that receives discount mode 0.
            e.Row.DataGridView[cl_discount_mode.Name, e.Row.Index - 1].Value = 0;
        }

        private void dataCompanyInfo_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            // Every row added to the company header grid starts with text alignment.
            for (int i = 0; i < e.RowCount; i++) dataCompanyInfo[hdr_align.Name, e.RowIndex + i].Value = (int)hdr_aligns.haText;
        }

        private void FormMain_Shown(object sender, EventArgs e) {
            // When a file to load was given at startup, it must first parse as XML; otherwise the
            // form returns silently. After load_all, the tab change handler is run to refresh the
            // current tab. On the sales tab, the cursor moves to the code cell of the last row.
            // The finally block clears auto_load even after the early return, so the load runs
            // only once. InitToolbar is called only when no file was given.
            if (Program.auto_load.Length > 0) try {
                    XmlDocument doc = new XmlDocument();
                    try {
                        doc.Load(Program.auto_load);
                    } catch { return ; }
                    load_all(Program.auto_load);
                    tabMain_SelectedIndexChanged(tabMain, new EventArgs());
                    if (tabMain.TabPages.IndexOfKey(tabSales.Name) != -1) {
                        dataSales.CurrentCell = dataSales[sale_code.Name, dataSales.Rows.Count - 1];
                    }
                } catch (Exception ex) {
                    Program.Error(ex.Message);
                } finally {
                    Program.auto_load = "";
                } else
                InitToolbar();
        }

        private void dataItems_UserAddedRow(object sender, DataGridViewRowEventArgs e) {
            // Sets defaults on the row just started, at e.Row.Index − 1. User price is 1 for RO,
            // MD and HU and 0 elsewhere. Other visible columns get 0 or 1.
            dataItems[item_user_price.Name, e.Row.Index - 1].Value = Program.is_country(new[] { ecr_country.RO, ecr_country.MD, ecr_country.HU}) ? 1 : 0;
            dataItems[item_count_mode.Name, e.Row.Index - 1].Value = list_count_mode[0].Value;
            if (item_unit.Visible)
                dataItems[item_unit.Name, e.Row.Index - 1].Value = 1;
            if (item_frqty.Visible)
                dataItems[item_frqty.Name, e.Row.Index - 1].Value = 0;
            if (item_single_tran.Visible)
                dataItems[item_single_tran.Name, e.Row.Index - 1].Value = 0;
            if (item_text.Visible)
                dataItems[item_text.Name, e.Row.Index - 1].Value = 0m;
            if (item_packing.Visible)
                dataItems[item_packing.Name, e.Row.Index - 1].Value = 0m;
            // For the listed countries, or when item sets are supported, one row is appended to
            // each linked grid, with user price 1 and quantity mode 0. This keeps them aligned by
            // index with the item grid.
            if (Program.is_country(new[] { ecr_country.RO, ecr_country.MD,
                ecr_country.MK, ecr_country.GE, ecr_country.PL, ecr_country.KE, ecr_country.RS}) || Program.f_item_set_support) {
                dataSetBarcode.Rows.Add();
                int i = dataSetPrice.Rows.Add();
                dataSetPrice[sp_user_price.Name, i].Value = 1;
                i = dataSetQty.Rows.Add();
                dataSetQty[qty_mode.Name, i].Value = 0;
                if (tabMain.TabPages.Contains(tabItemCategories))
                    dataSetCategory.Rows.Add();
            }
        }

        private void dataDepartments_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Empty user price and tare cells become 0, but only while those columns are shown.
            if (e.RowIndex >= 0 && dataDepartments[dept_user_price.Name, e.RowIndex].Value == null && dept_user_price.Visible) {
                dataDepartments[dept_user_price.Name, e.RowIndex].Value = 0;
            }
            if (e.RowIndex >= 0 && dataDepartments[dept_tare.Name, e.RowIndex].Value == null && dept_tare.Visible) {
                dataDepartments[dept_tare.Name, e.RowIndex].Value = 0;
            }
            // to upper
            if (e.RowIndex >= 0 && dataDepartments.Columns[e.ColumnIndex].Name == dept_tax_group.Name) {
                string val = dataDepartments[dept_tax_group.Name, e.RowIndex].FormattedValue.ToString();
                // Writing the upper-case value raises this event again, and that second pass finds
                // the text already upper case and stops.
                if (val.Length > 0 && val != val.ToUpper()) {
                    dataDepartments[dept_tax_group.Name, e.RowIndex].Value = val.ToUpper();
                }
            }
        }

        private void sale_clientComboBox_Validated(object sender, EventArgs e) {
            // Numeric text is replaced by the first list entry whose leading token (split on
            // spaces and hyphens) equals that number. For example, "12" becomes "12 - Client".
            // Text that already equals an entry, or that is not a number, is left as typed.
            int ival = -1;
            if (int.TryParse(sale_clientComboBox.Text, out ival))
                foreach (string s in sale_clientComboBox.Items)
                    if (s.Length > 0) {
                        if (sale_clientComboBox.Text == s)
                            return;
                        int client;
                        string[] ss = s.Split(new char[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (ss.Length > 0 && int.TryParse(ss[0], out client) && client == ival) {
                            sale_clientComboBox.Text = s;
                            return;
                        }
                    }
        }
    }
}
