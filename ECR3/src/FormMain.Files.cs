/*
 * Moves the editor's table data between disk and the grids, and finds a connected register on a
 * serial port. Whole-project XML goes through save_all and load_all, which use the same layout: a
 * global/row_limit block, then one section per grid tab holding row elements. For some countries
 * the items grid can also be loaded from and saved to Excel through OLE DB, with a column-mapping
 * dialog when the header doesn't match. Single-grid text files go to the grid's own manager in ed.
 * After a load, update_combobox_list rebuilds the discount, subgroup and other-charge choice lists
 * that the client-discount dialog binds to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ECR3.Properties;
using Microsoft.Win32;


namespace ECR3
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Loads a file into the editor and returns false only when loading threw. If _file is
        /// non-empty the open dialog is skipped and that path is used. The result goes to load_all
        /// (XML), to the spreadsheet import, or to the current grid's LoadFromFile. Each successful
        /// load is recorded in the RecentFiles list.
        /// </summary>
        private bool menu_open_file(string _file)
        {
            bool rc = true;
            string imp = "";

            // The dialog's last filter index is kept in the registry under HKCU. An empty value
            // means none was stored yet, and a stored value is read back as an int (DWORD).
            object ret = Program.ReadRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "OpenFileFilter");
            if (ret.ToString().Length > 0)
                openFileDialog1.FilterIndex = (int)ret;

            // Replaces the dialog filter with the localized "file_filter" text, falling back to
            // the filter already set on the dialog.
            openFileDialog1.Filter = Program.msg("file_filter", Program.lang, openFileDialog1.Filter);

            // The || short-circuits, so the dialog is only shown when no path was passed in.
            if (_file.Length > 0 || openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Commits any cell edit in progress so it is not left pending while the grid is
                // reloaded.
                if (ed != null) ed.grid.EndEdit();
                // Routes a passed-in path through openFileDialog1.FileName, because the rest of
                // the method reads only that property.
                if (_file.Length > 0) openFileDialog1.FileName = _file;
                open_file = openFileDialog1.FileName;

                // Saves the cursor, the items-grid scrollbars and the serial status text so the
                // finally block can restore them. The load itself writes progress into that status
                // label.
                Cursor oldCursor = Cursor;
                ScrollBars oldScrollBar = dataItems.ScrollBars;
                string old_serial = serialToolStripStatusLabel.Text;
                try
                {
                    this.tabMain.Enabled = false;
                    this.toolStrip1.Enabled = false;
                    this.Cursor = Cursors.WaitCursor;
                    dataItems.ScrollBars = ScrollBars.None;
                    if (ed != null) this.ed.grid.SuspendLayout();

                    // A file counts as XML either by its .xml extension or, for other extensions,
                    // when its first line contains "<?xml". The second check reads the whole file
                    // as UTF-8 just to look at the first line.
                    bool isXml = Path.GetExtension(openFileDialog1.FileName).ToLower() == ".xml";
                    if (!isXml)
                    {
                        string[] lines = File.ReadAllLines(openFileDialog1.FileName, Encoding.UTF8);
                        if (lines.Length > 0)
                            if (lines[0].IndexOf("<?xml") != -1)
                                isXml = true;
                    }

                    // XML loads every grid at once through load_all and doesn't need an active
                    // grid manager. Every other format needs ed and goes only into the current
                    // grid.
                    if (isXml)
                    {
                        load_all(openFileDialog1.FileName);
                        imp = openFileDialog1.FileName;
                    }
                    else if (ed != null)
                    {
                        // s_import stays true only when the spreadsheet path did not handle the
                        // file, so the generic LoadFromFile below runs after it only in that case.
                        bool s_import = true;
                        // The spreadsheet import applies only for the listed countries and only
                        // when the current grid is the items grid. A .csv file falls through with
                        // s_import still true and so goes to LoadFromFile.
                        if ((Program.is_country(new ecr_country[]{ecr_country.RO, ecr_country.MD, ecr_country.BG, ecr_country.KO})) && ed.grid.Name == this.dataItems.Name)
                        {
                            switch(Path.GetExtension(openFileDialog1.FileName).ToLower())
                            {
                                case ".csv":

                                    break;
                                case ".xls":
                                case ".xlsx":
                                    try
                                    {
                                        // HDR=YES makes the ACE provider treat the first sheet row
                                        // as column names. IMEX=1 makes it read mixed-type columns
                                        // as text.
                                        string connStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0; Data Source=\"{0}\"; Extended Properties=\"Excel 12.0;HDR=YES;IMEX=1\";", openFileDialog1.FileName);
                                        using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connStr))
                                        {
                                            conn.Open();
                                            // Lists the workbook's tables (sheets). The first one
                                            // listed is imported unless the mapping dialog below
                                            // takes over.
                                            DataTable xlss = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                                            if (xlss != null && xlss.Rows.Count > 0)
                                            {
                                                string sheet = xlss.Rows[0]["TABLE_NAME"].ToString();
                                                // When the workbook lists more than one table, a "$"
                                                // is appended if missing, so the SELECT below
                                                // addresses a worksheet name.
                                                if (xlss.Rows.Count > 1 && !sheet.EndsWith("$")) sheet += "$";
                                                ArrayList list = new ArrayList();
                                                using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(string.Format("SELECT * FROM [{0}]", sheet), conn))
                                                {
                                                    System.Data.OleDb.OleDbDataReader ss = cmd.ExecuteReader();
                                                    int cnt = ss.FieldCount;
                                                    DataTable schemaTable = ss.GetSchemaTable();
                                                    string line = ss.GetName(0);
                                                    for (int i = 1; i < ss.FieldCount; i++) line += "\t" + ss.GetName(i);
                                                    list.Add(line);

                                                    while (ss.Read())
                                                    {
                                                        line = ss[0].ToString();
                                                        for (int i = 1; i < cnt; i++) line += "\t" + ss[i];
                                                        list.Add(line);
                                                    }
                                                    ss.Close();
                                                }
                                                if (list.Count > 0)
                                                {
                                                    string[] lines = (string[])list.ToArray(typeof(string));
                                                    string[] s0 = lines[0].Split(new char[] { '\t' });
                                                    // The sheet is taken as-is only when its first
                                                    // column is named with the localized XLS_PLUNO text
                                                    // and the header also contains the localized
                                                    // XLS_NAME text between two tabs. Otherwise the user
                                                    // maps the columns in FormImportColumns.
                                                    if (s0.Length > 0 && (s0[0] != Program.msg("XLS_PLUNO", Program.lang, "XLS_PLUNO") || lines[0].IndexOf("\t" + Program.msg("XLS_NAME", Program.lang, "XLS_NAME") + "\t") == -1))
                                                    {
                                                        using (FormImportColumns dlg = new FormImportColumns())
                                                        {
                                                            // The dialog receives the open connection and the
                                                            // list of sheet names, so it can read a different
                                                            // sheet than the one read above. Its own row list
                                                            // (dlg.a) then replaces the rows built here.
                                                            dlg.conn = conn;
                                                            dlg.dgData = this.dataItems;
                                                            dlg.Text = string.Format("{0} - {1}", dlg.Text, openFileDialog1.FileName);
                                                            foreach (DataRow r in xlss.Rows)
                                                                dlg.comboBoxSheet.Items.Add(r["TABLE_NAME"].ToString());

                                                            // Cancelling clears s_import so nothing is loaded.
                                                            // The break leaves the switch, and the using blocks
                                                            // dispose the dialog and the connection.
                                                            if (dlg.ShowDialog() != DialogResult.OK)
                                                            {
                                                                s_import = false;
                                                                break;
                                                            }
                                                            list = dlg.a;
                                                            string header = "";
                                                            // Rebuilds a tab-separated header from the dialog's
                                                            // first-row combo choices. A negative choice n names
                                                            // grid column -n-1 (for example -3 gives column 2),
                                                            // shown by that column's localized xls caption. Zero
                                                            // or positive choices leave an empty field, so those
                                                            // source columns stay unnamed for import_nav.
                                                            for (int idx = 0; idx < dlg.dg.Columns.Count; idx++)
                                                            {
                                                                object obj = ((DataGridViewComboBoxCell)dlg.dg[idx, 0]).Value;
                                                                int n = 0;
                                                                if (obj != null) n = (int)obj;
                                                                if (idx > 0) header += "\t";
                                                                if (n < 0)
                                                                {
                                                                    string _msg = ed.grid.Columns[-n - 1].Tag.ToString();
                                                                    _msg = Program.msg(_msg, "xls", _msg);
                                                                    header += Program.msg(_msg, Program.lang, _msg);
                                                                }
                                                            }
                                                            // When the user marked the data as having a header
                                                            // row, that row is dropped before the rebuilt header
                                                            // is put in its place.
                                                            if (dlg.has_header_row) list.RemoveAt(0);
                                                            list.Insert(0, header);
                                                            lines = (string[])list.ToArray(typeof(string));
                                                        }
                                                    }
                                                    // Hands the tab-separated lines to import_nav for
                                                    // the current grid. Clearing s_import afterwards
                                                    // stops LoadFromFile from loading the same file
                                                    // again.
                                                    import_nav(this.ed.grid, lines);
                                                    imp = openFileDialog1.FileName;
                                                    s_import = false;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        s_import = false;
                                        // Any OLE DB or import failure is rethrown as a plain
                                        // exception with the same message, so the outer catch
                                        // reports it.
                                        throw new Exception(ex.Message);
                                    }
                                    break;
                            }
                        }
                        if (s_import && this.ed.CanLoad)
                        {
                            LoadFromFile(openFileDialog1.FileName, this.ed);
                            imp = openFileDialog1.FileName;
                        }
                    }
                    // Runs after every kind of load, so the combo lists and the grid row counts
                    // reflect the newly loaded data.
                    this.update_combobox_list();
                    this.fix_grid_rows();
                }
                catch (Exception ex)
                {
                    // Adds the inner exception's message on a separate paragraph when there is
                    // one, and then reports failure through rc.
                    string txt = ex.Message;
                    if (ex.InnerException != null) txt += "\r\n\r\n" + ex.InnerException.Message;
                    Program.Error(txt);
                    rc = false;
                }
                finally
                {
                    // Undoes the layout suspension and the UI lock taken before the load, whether
                    // or not it succeeded.
                    if (ed != null) this.ed.grid.ResumeLayout(true);
                    this.tabMain.Enabled = true;
                    this.toolStrip1.Enabled = true;
                    dataItems.ScrollBars = oldScrollBar;
                    this.Cursor = oldCursor;
                    serialToolStripStatusLabel.Text = old_serial;
                }

                // The chosen filter index is written back even if the load failed, so the next
                // dialog opens with the same file type.
                Program.WriteRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "OpenFileFilter", openFileDialog1.FilterIndex, RegistryValueKind.DWord);
            }
            // Records only loads that produced imp and happened while a grid was current, which
            // excludes a spreadsheet import cancelled in the mapping dialog.
            if (imp.Length > 0 && ed !=null)
            {
                System.Collections.ArrayList list = new ArrayList();
                // Each recent entry is "gridName<TAB>path", so the same file opened into two grids
                // gives two separate entries.
                imp = ed.grid.Name +"\t"+ imp;
                object ret2 = Program.ReadRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "RecentFiles");
                if (ret2.ToString().Length > 0)
                {
                    // The registry value holds a string array (MULTI_SZ). An existing equal entry
                    // is removed so that re-opening a file moves it to the front rather than
                    // adding a duplicate.
                    list.AddRange((string[])ret2);
                    int idx = list.IndexOf(imp);
                    if (idx != -1) list.RemoveAt(idx);
                }
                // The newest entry goes first and the list is cut to 16, so the oldest entries
                // fall off the end.
                list.Insert(0, imp);
                while (list.Count > 16) list.RemoveAt(16);
                Program.WriteRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "RecentFiles", (string[])list.ToArray(typeof(string)), RegistryValueKind.MultiString);
            }
            return rc;
        }

        /// <summary>
        /// Saves the whole project as XML. On the first report tab it saves the invoices through
        /// save_docs instead, and only when that report has rows.
        /// </summary>
        private void saveallToolStripButton_Click(object sender, EventArgs e)
        {
            // Shares the OpenFileFilter registry value with the open dialog, so both dialogs start
            // on the same file type.
            object ret = Program.ReadRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "OpenFileFilter");
            if (ret.ToString().Length > 0)
                saveFileDialogAll.FilterIndex = (int)ret;

            saveFileDialogAll.Filter = Program.msg("file_filter", Program.lang, saveFileDialogAll.Filter);
            // Pre-fills the name only when the last opened file was .xml. The comparison is
            // case-sensitive, so ".XML" is not pre-filled.
            if (Path.GetExtension(open_file) == ".xml")
                saveFileDialogAll.FileName = open_file;

            if (saveFileDialogAll.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Commits a pending cell edit so the value being typed is included in the
                    // save.
                    if (ed != null) ed.grid.EndEdit();
                    if (tabMain.SelectedTab.Name == tabReport1.Name)
                    {
                        if (dataReportInvoices.Rows.Count > 0)
                            save_docs(saveFileDialogAll.FileName);
                    }
                    else
                    {
                        save_all(saveFileDialogAll.FileName);
                    }
                }
                catch (Exception ex)
                {
                    Program.Error(ex.Message);
                }
                Program.WriteRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "OpenFileFilter", saveFileDialogAll.FilterIndex, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Writes the items grid to a new Excel file named by saveFileDialog1.FileName, as one
        /// ARTICLES table. imp_table lists the exportable columns: [c,0] is the grid column, [c,1]
        /// a type code whose first letter is I, D or T, and [c,2] the default value for empty
        /// cells.
        /// </summary>
        private void save_xls()
        {
            // An existing file is deleted first because the OLE DB provider creates the workbook
            // and table through CREATE TABLE.
            if (File.Exists(saveFileDialog1.FileName))
                File.Delete(saveFileDialog1.FileName);

            // The extension picks the Excel format: .xlsx gets "Excel 12.0 Xml", and any other
            // name gets the older "Excel 8.0" format.
            string connStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0; Data Source=\"{0}\"; Extended Properties=\"{1};HDR=YES\";", saveFileDialog1.FileName,
                Path.GetExtension(saveFileDialog1.FileName).ToLower() == ".xlsx" ? "Excel 12.0 Xml" : "Excel 8.0");
            using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connStr))
            {
                string sql = string.Format("CREATE TABLE [ARTICLES] ([{0}] INT", Program.msg("XLS_PLUNO", Program.lang, "XLS_PLUNO"));
                for (int c = 0; c < imp_table.GetLength(0); c++)
                {
                    DataGridViewColumn col = imp_table[c, 0] as DataGridViewColumn;
                    if (col.Visible)
                    {
                        string name = Program.msg(col.Tag.ToString(), "xls", "");
                        if (name.Length > 0)
                        {
                            name = "[" + Program.msg(name, Program.lang, name) + "]";
                            switch (imp_table[c, 1].ToString()[0])
                            {
                                case 'I':
                                    sql += string.Format(", {0} INT", name);
                                    break;
                                case 'D':
                                    sql += string.Format(", {0} DECIMAL(17,2)", name);
                                    break;
                                case 'T':
                                    sql += string.Format(", {0} VARCHAR({1})", name, ((DataGridViewTextBoxColumn)col).MaxInputLength);
                                    break;
                            }
                        }
                    }
                }
                sql += ")";
                conn.Open();
                // Lets the window repaint after opening the connection, before the table is
                // created.
                Application.DoEvents();
                using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, conn))
                {
                    cmd.ExecuteNonQuery();
                }

                // Finds the last grid row that has any non-null cell, scanning upward and skipping
                // the new-row placeholder, so trailing empty rows are not exported. Example: 10
                // rows where rows 7 to 9 are empty gives row_count 6. With no data at all,
                // row_count ends at -1 and no rows are inserted.
                int row_count = ed.grid.Rows.Count - 1;
                bool has_value = false;
                while (row_count >= 0 && !has_value)
                {
                    if (!ed.grid.Rows[row_count].IsNewRow)
                    {
                        foreach (DataGridViewColumn cell in ed.grid.Columns)
                        {
                            if (ed.grid[cell.Index, row_count].Value != null)
                            {
                                has_value = true;
                                break;
                            }
                        }
                    }
                    if (!has_value) --row_count;
                }

                // Inserts one ARTICLES row per grid row up to row_count, including empty rows that
                // lie between filled ones.
                foreach (DataGridViewRow row in ed.grid.Rows)
                {
                    if (!row.IsNewRow && row.Index <= row_count)
                    {
                        using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand())
                        {
                            // OLE DB uses positional "?" placeholders, so the parameters must be
                            // added in the same order as the column names added to sql. The names
                            // given to the parameters are not used for matching.
                            string values = ") VALUES (?";
                            sql = string.Format("INSERT INTO [ARTICLES] ([{0}]", Program.msg("XLS_PLUNO", Program.lang, "XLS_PLUNO"));
                            // The PLU is the row position plus the grid's RowBase. For example,
                            // with a RowBase of 1 the first row is exported as PLU 1.
                            cmd.Parameters.Add("XLS_PLUNO", System.Data.OleDb.OleDbType.Integer).Value = row.Index + ed.RowBase;
                            for (int c = 0; c < imp_table.GetLength(0); c++)
                            {
                                DataGridViewColumn col = imp_table[c, 0] as DataGridViewColumn;
                                if (col.Visible)
                                {
                                    object def = imp_table[c, 2];
                                    // Uses the same visibility and caption filter as the CREATE
                                    // TABLE above, so each inserted column corresponds to one
                                    // created column.
                                    string name = Program.msg(col.Tag.ToString(), "xls", "");
                                    if (name.Length > 0)
                                    {
                                        name = "[" + Program.msg(name, Program.lang, name) + "]";
                                        sql += string.Format(", {0}", name);
                                        values += ", ?";
                                        DataGridViewCell cell = row.Cells[col.Name];
                                        // An empty cell (null value or blank formatted text) takes
                                        // the imp_table default instead of its own value.
                                        if (cell.Value == null || cell.FormattedValue.ToString().Length == 0)
                                        {
                                            cmd.Parameters.AddWithValue(name, def);
                                        }
                                        else
                                        {
                                            switch (imp_table[c, 1].ToString()[0])
                                            {
                                                case 'I':
                                                    cmd.Parameters.Add(name, System.Data.OleDb.OleDbType.Integer).Value = cell.Value;
                                                    break;
                                                case 'D':
                                                    decimal d = 0;
                                                    // Decimal cells are parsed from their displayed text
                                                    // and passed as a string. Text that does not parse
                                                    // leaves d at 0, so "0" is written.
                                                    decimal.TryParse(cell.FormattedValue.ToString(), out d);
                                                    cmd.Parameters.AddWithValue(name, d.ToString());
                                                    break;
                                                case 'T':
                                                    cmd.Parameters.AddWithValue(name, cell.FormattedValue.ToString());
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            sql = sql + values + ")";
                            cmd.Connection = conn;
                            cmd.CommandText = sql;
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves only the current tab. The text reports on tabs 3 to 5 are written as UTF-8 text,
        /// and a grid goes either to save_xls or to its manager's SaveToFile.
        /// </summary>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            object ret = Program.ReadRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "OpenFileFilter");
            if (ret.ToString().Length > 0)
                saveFileDialog1.FilterIndex = (int)ret;

            saveFileDialog1.Filter = Program.msg("file_filter", Program.lang, saveFileDialog1.Filter);
            // Pre-fills the name only when the last opened file was .txt, matched
            // case-sensitively.
            if (Path.GetExtension(open_file) == ".txt")
                saveFileDialog1.FileName = open_file;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor oldCursor = Cursor;
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Picks the report text box that belongs to the selected report tab. Tab 3 is
                    // the default choice and tabs 4 and 5 override it.
                    if (tabMain.SelectedTab.Name == tabReport3.Name || tabMain.SelectedTab.Name == tabReport4.Name || tabMain.SelectedTab.Name == tabReport5.Name)
                    {
                        TextBox report = textBoxReportDep;
                        if (tabMain.SelectedTab.Name == tabReport4.Name) report = textBoxReportItem;
                        if (tabMain.SelectedTab.Name == tabReport5.Name) report = textBoxReportInvoice;
                        if (report != null)
                            File.WriteAllText(saveFileDialog1.FileName, report.Text, Encoding.UTF8);
                    }
                    else
                    {
                        if (ed != null) ed.grid.EndEdit();
                        if (ed != null)
                        {
                            string ext = Path.GetExtension(saveFileDialog1.FileName);
                            // Excel output is used only for the listed countries, only for the
                            // items grid and only for the lowercase .xls or .xlsx extensions.
                            // Everything else goes through the grid manager.
                            if (Program.is_country(new ecr_country[] { ecr_country.RO, ecr_country.MD, ecr_country.BG, ecr_country.KO }) && ed.grid.Name == dataItems.Name && (ext == ".xls" || ext == ".xlsx"))
                                save_xls();
                            else
                                ed.SaveToFile(saveFileDialog1.FileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.Error(ex.Message);
                }
                finally
                {
                    this.Cursor = oldCursor;
                }
                Program.WriteRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "OpenFileFilter", saveFileDialog1.FilterIndex, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Clears whatever the current tab shows: a report tab's text box, or the current grid
        /// through its manager.
        /// </summary>
        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            if (tabMain.SelectedTab.Name == tabReport3.Name)
            {
                textBoxReportDep.Text = string.Empty;
                return;
            }
            if (tabMain.SelectedTab.Name == tabReport4.Name)
            {
                textBoxReportItem.Text = string.Empty;
                return;
            }
            if (tabMain.SelectedTab.Name == tabReport5.Name)
            {
                textBoxReportInvoice.Text = string.Empty;
                return;
            }
            if (ed != null)
            {
                ed.ClearTable();
                // Clearing the items grid also clears the price, barcode and quantity grids and,
                // when its tab is present, the category grid, whose managers are stored in each
                // grid's Tag. This is skipped when the price grid has no manager in its Tag.
                if (ed.GetType() == typeof(EDItems) && this.dataSetPrice.Tag != null)
                {
                    ((BaseECR)this.dataSetPrice.Tag).ClearTable();
                    ((BaseECR)this.dataSetBarcode.Tag).ClearTable();
                    ((BaseECR)this.dataSetQty.Tag).ClearTable();
                    if (this.tabMain.TabPages.Contains(this.tabItemCategories))
                        ((BaseECR)this.dataSetCategory.Tag).ClearTable();
                }
                this.fix_grid_rows();
            }
        }

        /// <summary>
        /// Reads the int in child element node of xml into value and returns true. When xml is
        /// null, the child is missing or the text is not an integer, it returns false and leaves
        /// value unchanged, so the caller's existing setting is kept.
        /// </summary>
        private bool _xml_read(XmlNode xml, ref int value, string node)
        {
            if (xml != null)
            {
                XmlNode t = xml.SelectSingleNode(node);
                int v;
                if (t != null && Int32.TryParse(t.InnerText, out v)) { value = v; return true; }
            }
            return false;
        }

        /// <summary>
        /// Loads a project XML written by save_all into every loadable grid, and rethrows any error
        /// with its message. The UI is locked and a progress percentage is shown in the serial
        /// status label, and both are restored in finally.
        /// </summary>
        private void load_all(string file)
        {
            XmlDocument doc = new XmlDocument();
            Cursor oldCursor = Cursor;
            ScrollBars oldScrollBar = dataItems.ScrollBars;
            string old_serial = serialToolStripStatusLabel.Text;
            try
            {
                this.tabMain.Enabled = false;
                this.toolStrip1.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                dataItems.ScrollBars = ScrollBars.None;
                doc.Load(file);
                // Row limits in global/row_limit overwrite the matching Program counts, and a
                // missing or non-numeric entry keeps the current count. A non-empty global/title
                // also replaces the window caption, but only when the row_limit node exists.
                XmlNode xres = doc.SelectSingleNode(string.Format("/{0}/{1}/{2}", Program.xml_file_root, "global", "row_limit"));
                if (xres != null)
                {
                    _xml_read(xres, ref Program.num_articles, "items");
                    _xml_read(xres, ref Program.num_clients, "clients");
                    _xml_read(xres, ref Program.num_departments, "subgroups");
                    _xml_read(xres, ref Program.num_oper, "operators");
                    _xml_read(xres, ref Program.num_headers, "headers");
                    _xml_read(xres, ref Program.num_discounts, "discounts");
                    _xml_read(xres, ref Program.num_sales, "sales");
                    _xml_read(xres, ref Program.num_taxgroup, "tax_groups");
                    _xml_read(xres, ref Program.num_item_charges, "other_charges");
                    xres = doc.SelectSingleNode(string.Format("/{0}/{1}/title", Program.xml_file_root, "global"));
                    if (xres!=null && xres.InnerText.Length>0) Text = xres.InnerText; 
                }

                // Runs after the limits are read and before any rows are filled, so the grids are
                // set up under the new counts.
                this.fix_grid_rows();

                foreach (TabPage tab in tabMain.TabPages)
                {
                    // Each grid's section name is its tab name with "tab" removed and lower-cased,
                    // matching what save_all writes. For example, tabItems reads /root/items/row.
                    foreach(Control cont in tab.Controls)
                        if(cont.GetType() == typeof(ECRDataGrid))
                        {
                            BaseECR mng = (BaseECR)cont.Tag;
                            if (mng.CanLoad)
                            {
                                XmlNodeList l = doc.SelectNodes(string.Format("/{0}/{1}/row",Program.xml_file_root, tab.Name.Replace("tab", "").ToLower()));
                                mng.ClearTable();
                                // Progress is reported about every 2%. For example, 1000 rows
                                // gives a step of 20. Fewer than 49 rows gives 0, and no progress
                                // is shown.
                                int row_report = (l.Count +1)/ 50;
                                mng.grid.SuspendLayout();
                                for (int r = 0; r < l.Count; r++)
                                {
                                    // Rows are matched by position, not by their id attribute. A
                                    // row is added when the grid is shorter or row r is the
                                    // new-row placeholder.
                                    if (mng.grid.Rows.Count <= r || mng.grid.Rows[r].IsNewRow)
                                    {
                                        mng.grid.Rows.Add();
                                    }
                                    DataGridViewRow g = mng.grid.Rows[r];
                                    // Only visible columns are filled, from the child element
                                    // named after the column. Columns missing from the row keep
                                    // what ClearTable left.
                                    foreach (DataGridViewColumn cell in mng.grid.Columns)
                                        if (cell.Visible)
                                        {
                                            XmlNode t = l[r].SelectSingleNode(cell.Name);
                                            if (t != null)
                                            {
                                                BaseECR.load_cell(g.Cells[cell.Name], t.InnerText);
                                            }
                                        }
                                    // When loading the items grid while the price tab exists, each
                                    // item row is passed to item_set_tabs. Before the first item,
                                    // the price, barcode, quantity and, if present, category grids
                                    // are cleared, but only if the price grid already holds rows.
                                    if (tab.Name == tabItems.Name && tabMain.TabPages.IndexOfKey(tabPrice.Name) != -1)
                                    {
                                        if (r == 0 && this.dataSetPrice.Rows.Count > 0)
                                        {
                                            ((BaseECR)this.dataSetPrice.Tag).ClearTable();
                                            ((BaseECR)this.dataSetBarcode.Tag).ClearTable();
                                            ((BaseECR)this.dataSetQty.Tag).ClearTable();
                                            if (this.tabMain.TabPages.Contains(this.tabItemCategories))
                                                ((BaseECR)this.dataSetCategory.Tag).ClearTable();
                                        }
                                        item_set_tabs(mng.grid.Rows[r]);
                                    }
                                    if (row_report > 0 && r % row_report == 0)
                                    {
                                        serialToolStripStatusLabel.Text = string.Format(Program.msg("import_progress", Program.lang, "{0} %"), ((r + 1) * 100) / l.Count);
                                        // Lets the window repaint the progress text while the UI
                                        // stays disabled.
                                        Application.DoEvents();
                                    }
                                }
                                mng.grid.ResumeLayout(true);
                            }
                    }
                }
                this.update_combobox_list();
                return;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                this.tabMain.Enabled = true;
                this.toolStrip1.Enabled = true;
                dataItems.ScrollBars = oldScrollBar;
                this.Cursor = oldCursor;
                serialToolStripStatusLabel.Text = old_serial;
            }
        }

        /// <summary>
        /// Writes every invoice in the invoice report into one XML file under the configured root
        /// element. prepare_invoice produces each invoice's text, and WriteRaw inserts it
        /// unescaped, so that text becomes markup exactly as returned.
        /// </summary>
        private void save_docs(string file)
        {
            using (XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8))
            {
                writer.WriteStartDocument(true);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement(Program.xml_file_root);
                foreach (DataGridViewRow row in this.dataReportInvoices.Rows)
                {
                    string t = this.prepare_invoice(row.Index, true);
                    writer.WriteRaw("\r\n" + t);
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Writes the whole project as XML in the layout load_all reads: the row limits under
        /// global/row_limit, then one section per saveable grid. Each section is named after its
        /// tab without "tab", in lower case.
        /// </summary>
        private void save_all(string file)
        {
            using (XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8))
            {
                writer.WriteStartDocument(true);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement(Program.xml_file_root);
                writer.WriteStartElement("global");
                writer.WriteStartElement("row_limit");
                writer.WriteElementString("items", Program.num_articles.ToString());
                writer.WriteElementString("clients", Program.num_clients.ToString());
                writer.WriteElementString("subgroups", Program.num_departments.ToString());
                writer.WriteElementString("operators", Program.num_oper.ToString());
                writer.WriteElementString("headers", Program.num_headers.ToString());
                writer.WriteElementString("discounts", Program.num_discounts.ToString());
                writer.WriteElementString("other_charges", Program.num_item_charges.ToString());
                writer.WriteElementString("tax_groups", Program.num_taxgroup.ToString());
                writer.WriteElementString("sales", Program.num_sales.ToString());
                writer.WriteEndElement();
                writer.WriteEndElement();
                foreach (TabPage tp in this.tabMain.TabPages)
                {
                    foreach (Control c in tp.Controls)
                        if (c.GetType() == typeof(ECRDataGrid))
                        {
                            BaseECR mng = (BaseECR)c.Tag;
                            if (mng.CanSave)
                            {
                                // Trims trailing empty rows the same way save_xls does. If all
                                // rows are empty, the section is still written but has no row
                                // elements.
                                int row_count = mng.grid.Rows.Count - 1;
                                bool has_value = false;
                                while (row_count >= 0 && !has_value)
                                {
                                    if (!mng.grid.Rows[row_count].IsNewRow)
                                    {
                                        foreach (DataGridViewColumn cell in mng.grid.Columns)
                                        {
                                            if (mng.grid[cell.Index, row_count].Value != null)
                                            {
                                                has_value = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (!has_value) --row_count;
                                }
                                writer.WriteStartElement(tp.Name.Replace("tab", "").ToLower());
                                foreach (DataGridViewRow row in mng.grid.Rows)
                                {
                                    if (!row.IsNewRow && row.Index <= row_count)
                                    {
                                        writer.WriteStartElement("row");
                                        writer.WriteStartAttribute("id");
                                        // The id is the row position plus the manager's RowBase.
                                        // load_all places rows by order and does not read the id
                                        // back.
                                        writer.WriteValue(row.Index + mng.RowBase);
                                        writer.WriteEndAttribute();
                                        foreach (DataGridViewColumn cell in mng.grid.Columns)
                                        {
                                            // Every column except image columns is written, hidden
                                            // ones included, but load_all only reads the visible
                                            // columns back.
                                            if (cell.GetType() != typeof(DataGridViewImageColumn))
                                            {
                                                writer.WriteStartElement(cell.Name);
                                                writer.WriteString(BaseECR.save_cell(row.Cells[cell.Name]));
                                                writer.WriteEndElement();
                                            }
                                        }
                                        writer.WriteEndElement();
                                    }
                                }
                                writer.WriteEndElement();
                            }
                        }
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Looks for a register on every serial port listed in the port combo. Each port is tried
        /// at each speed in Program.port_speed, from the last entry to the first, until GetInfoFast
        /// succeeds. The combos show each attempt as it is made.
        /// </summary>
        private void find_ecr()
        {
            // Adds ports found on the system to the combo without removing entries that are
            // already there.
            foreach (string d in SerialPort.GetPortNames())
            {
                if (!portToolStripComboBox.Items.Contains(d))
                    portToolStripComboBox.Items.Add(d);
            }

            versionToolStripStatusLabel.Text = Program.msg("button_search", Program.lang, searchToolStripButton.ToolTipText);
            serialToolStripStatusLabel.Text = "";
            // The searching flag lets a second call made during the DoEvents below act as a
            // cancel. That call skips the search and clears searching at the end, which stops the
            // running loop's speed iteration.
            if (!searching)
            {
                searching = true;
                bool found = false;
                foreach (string d in portToolStripComboBox.Items)
                {
                    if (found) break;
                    // Combo entries containing a dot are not probed.
                    if (!(d.Contains(".")))
                    {
                        for (int p = 0; p < Program.port_speed.Length && searching && !found; p++)
                        {
                            try
                            {
                                int speed = Program.port_speed[Program.port_speed.Length - p - 1];
                                portToolStripComboBox.Text = d;
                                speedToolStripComboBox.SelectedIndex = Program.port_speed.Length - p - 1;
                                Application.DoEvents();
                                // A port counts as found only when GetInfoFast returns without
                                // throwing, and the port is closed either way. Failures while
                                // opening or probing are swallowed, and the next speed or port is
                                // tried.
                                ECRSerialPort port = ecr.Open(d, speed, this);
                                try
                                {
                                    ecr.GetInfoFast(port);
                                    found = true;
                                }
                                catch { }
                                finally
                                {
                                    port.Close();
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            searching = false;
            // Clears the "searching" text when nothing filled in the serial label during the
            // search.
            if (serialToolStripStatusLabel.Text.Length == 0) versionToolStripStatusLabel.Text = "";
        }

        private void searchToolStripButton_Click(object sender, EventArgs e)
        {
            find_ecr();
        }

        /// <summary>
        /// Rebuilds the three choice lists used by combo columns. Discounts and other charges start
        /// with a blank entry worth 0 followed by entries 1..N. Subgroups start with a blank entry
        /// worth -1 followed by entries 0..N-1.
        /// </summary>
        private void update_combobox_list()
        {
            list_discounts.Clear();
            list_discounts.Add(new cb_list(" ", 0));
            for (int n = 0; n < Program.num_discounts; n++)
            {
                // A discount entry is shown as its two-digit number plus its value when one is
                // set. For example, value 10.00 with add off and percent on gives "01 [-10.00%]",
                // which the Replace calls turn into "01 [-10%]". A "[-0]" becomes "[0]".
                string disp = string.Format("{0}", (n + 1)).PadLeft(2, '0');
                if (n < dataDiscounts.Rows.Count && !dataDiscounts.Rows[n].IsNewRow && dataDiscounts["dsc_value", n].Value != null)
                {
                    decimal mm = 0;
                    decimal.TryParse(dataDiscounts["dsc_value", n].FormattedValue.ToString(), out mm);
                    disp += string.Format(" [{0}{1}{2}]", (dataDiscounts["dsc_add", n].Value != null && (bool)dataDiscounts["dsc_add", n].Value ? "+" : "-"), mm, (dataDiscounts["dsc_perc", n].Value != null && (bool)dataDiscounts["dsc_perc", n].Value ? "%" : ""));
                    disp = disp.Replace(".00", "").Replace("-0]", "0]");
                }
                list_discounts.Add(new cb_list(disp, n + 1));
            }

            list_subgroups.Clear();
            list_subgroups.Add(new cb_list(" ", -1));
            for (int n = 0; n < Program.num_departments; n++)
            {
                // A subgroup is shown by its index unless its department row has a non-blank name.
                string disp = n.ToString();
                if (n < dataDepartments.Rows.Count && !dataDepartments.Rows[n].IsNewRow)
                    if (dataDepartments[dept_name.Name, n].FormattedValue.ToString().Trim().Length > 0)
                        disp = dataDepartments[dept_name.Name, n].FormattedValue.ToString();
                list_subgroups.Add(new cb_list(disp, n));
            }

            list_item_charges.Clear();
            list_item_charges.Add(new cb_list(" ", 0));
            for (int n = 0; n < Program.num_item_charges; n++)
            {
                // An other charge is shown by its 1-based number unless its row has a non-blank
                // name.
                string disp = string.Format("{0}", (n + 1));
                if (n < dataOtherCharges.Rows.Count && !dataOtherCharges.Rows[n].IsNewRow)
                    if (dataOtherCharges[ot_name.Name, n].FormattedValue.ToString().Trim().Length > 0)
                        disp = dataOtherCharges[ot_name.Name, n].FormattedValue.ToString();
                list_item_charges.Add(new cb_list(disp, n + 1));
            }
        }

        /// <summary>
        /// Clicking a client's discount cell opens a per-department discount editor. The cell's Tag
        /// holds an int[] with one discount number per department, where 0 means none, and the
        /// cell's Value holds the count of departments that have a discount.
        /// </summary>
        private void dataClients_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataClients.Columns[e.ColumnIndex].Name== cl_discount.Name && e.RowIndex >= 0)
            {
                using (FormClientDiscounts cd = new FormClientDiscounts())
                {
                    int[] dsc;
                    if (dataClients[cl_discount.Name, e.RowIndex].Tag != null)
                        dsc = (int[])dataClients[cl_discount.Name, e.RowIndex].Tag;
                    else
                        dsc = new int[Program.num_departments];
                    // Refreshes list_discounts before binding, so the combo reflects the current
                    // discount grid.
                    update_combobox_list();
                    for (int n = 0; n < dsc.Length; n++)
                    {
                        cd.gridClientDiscounts.Rows.Add();
                        if (n < dataDepartments.Rows.Count)
                            cd.gridClientDiscounts["cd_dept_name", n].Value = dataDepartments["dept_name", n].Value;
                        // A stored discount number at or beyond the current list length is left
                        // unset rather than assigned to the combo cell.
                        if (dsc[n] < list_discounts.Count)
                            cd.gridClientDiscounts["cd_discount", n].Value = dsc[n];
                    }
                    DataGridViewComboBoxColumn cb = cd.gridClientDiscounts.Columns["cd_discount"] as DataGridViewComboBoxColumn;
                    cb.DataSource = list_discounts;
                    cb.DataPropertyName = "Value";
                    cb.ValueMember = "Value";
                    cb.DisplayMember = "Display";

                    cd.Text = dataClients[cl_name.Name, e.RowIndex].FormattedValue.ToString();
                    if (cd.ShowDialog() == DialogResult.OK)
                    {
                        int c = 0;
                        // The result array is rebuilt at the current department count. For
                        // example, with 5 departments and discounts chosen for two of them, the
                        // cell shows 2.
                        dsc = new int[Program.num_departments];
                        for (int n = 0; n < dsc.Length; n++)
                            if (n < cd.gridClientDiscounts.Rows.Count)
                            {
                                dsc[n] = (int)cd.gridClientDiscounts["cd_discount", n].Value;
                                if (dsc[n] > 0) c++;
                            }
                        dataClients[cl_discount.Name, e.RowIndex].Tag = dsc;
                        dataClients[cl_discount.Name, e.RowIndex].Value = c;
                    }
                }
            }
        }
    }
}
