/*
 * Reads data from the cash register into the main form and keeps the form's toolbar, language and
 * grids in step with it. download() chooses its path by the selected tab. Report tabs 3 to 5 go
 * through pdi_report, which issues ESD commands and fetches the report file in chunks. The
 * text-report tab reads printed lines through ecr. Every other tab calls ed.DownloadFromECR. For
 * the listed countries, or with item-set support, download() then rebuilds the set-price, barcode,
 * quantity and category grids from dataItems; LoadFromFile keeps those grids filled the same way
 * when it adds item rows. The current editor page ed, Program.lang and the static ESD.sock are
 * shared, and each device job closes and nulls ESD.sock in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;
using System.IO.Compression;

namespace ECR3
{
	public partial class FormMain : Form
	{
        /// <summary>
        /// Items whose Name contains ':' behave as a radio group of barcode types, and
        /// "-1:no_barcode" stands for no type (mi_type_barcode null). Items without ':' are plain
        /// toggles. Every click writes all three barcode settings to the registry.
        /// </summary>
        private void BarcodeMenu_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;

            // Unchecks the previously chosen type. If no type was chosen yet, the "no barcode"
            // item is the one that was checked, so that item is cleared instead.
            if (mi.Name.IndexOf(':') != -1)
            {
                if (mi_type_barcode != null)
                    mi_type_barcode.Checked = false;
                else
                    ((ToolStripMenuItem)barcodeToolStripDropDownButton.DropDownItems["-1:no_barcode"]).Checked = false;

                mi_type_barcode = mi;

                if (mi.Name == "-1:no_barcode")
                    mi_type_barcode = null;

            }
            // Flips the clicked item. Clicking the already chosen type clears it at the top of the
            // method and sets it again here, so it stays checked.
            mi.Checked = !mi.Checked;
            Program.WriteRegistry(Microsoft.Win32.Registry.CurrentUser, @"Software\Normevio\ECR", "BarcodeText", barcodetextToolStripMenuItem.Checked ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
            Program.WriteRegistry(Microsoft.Win32.Registry.CurrentUser, @"Software\Normevio\ECR", "BarcodeVertical", barcodeverticalToolStripMenuItem.Checked ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
            // Saves the text after the first ':'. A Name of "5:abc" gives IndexOf 1, and Remove(0,
            // 2) leaves "abc". With no type chosen, an empty string is saved.
            Program.WriteRegistry(Microsoft.Win32.Registry.CurrentUser, @"Software\Normevio\ECR", "BarcodeType", (mi_type_barcode != null) ? mi_type_barcode.Name.Remove(0, mi_type_barcode.Name.IndexOf(':') + 1) : "", Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// Re-applies all texts for the current Program.lang. It covers form and menu captions,
        /// status labels, the Display text of every combo list and the doc-type list. It then
        /// rebinds the grid combo columns to those lists, so cells show the new texts.
        /// </summary>
        private void _trans()
		{
            Program.TranslateForm(this);
            Program.TranslateToolStrip(copyContextMenuStrip);
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // The version is shown as Major.Minor.Build.country, and ".BG" is removed. A build
            // 3.2.15 with country text BG shows "3.2.15", while other countries keep their suffix.
            this.progverToolStripStatusLabel.Text = string.Format(Program.msg("prog_version"), string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, Program.country).Replace(".BG", ""));
            this.checksumToolStripDropDownButton.Text = Program.msg("prog_cs", Program.lang, "(checksum)");
            this.getinfoToolStripMenuItem.Text = Program.msg("ecr_info", Program.lang, "Get Info");
            this.helpToolStripMenuItem.Text = Program.msg("menu_help");
            this.helpToolStripMenuItem.Visible = this.helpToolStripSeparator.Visible = System.IO.File.Exists(Program.help_path());

            // Commits any cell edit in progress before the combo lists behind the grids get new
            // texts and are rebound.
            if (ed != null)
				ed.grid.EndEdit();

            FPSale fpSale;

            foreach (var item in list_disc_mode)
			{
                // msg(key, lang, fallback) returns the fallback when no text exists, so an
                // untranslated entry shows its numeric value.
                item.Display = Program.msg("cl_mode_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }

            foreach (var item in list_user_price)
            {
                item.Display = Program.msg("user_price_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }

            foreach (var item in list_uic)
            {
                item.Display = Program.msg("cl_uic_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }
            // This list takes its texts from the same "user_price_" keys as the user price list.
            foreach (var item in list_single_tran)
            {
                item.Display = Program.msg("user_price_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }
            foreach (var item in list_count_mode)
            {
                int val = item.Value;
                // Values 0 and 2 swap for the text lookup only. Value 0 reads "count_mode_2",
                // value 2 reads "count_mode_0", and 1 is unchanged. The fallback still shows the
                // original value.
                if (val == 0 || val == 2)
                    val = 2-val;

                item.Display = Program.msg("count_mode_" + val.ToString(), Program.lang, item.Value.ToString());
            }
            foreach (var item in list_tare)
            {
                item.Display = Program.msg("tare_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }
            foreach (var item in header_align)
            {
                item.Display = Program.msg("hdr_align_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }
            foreach (var item in list_pay_type)
            {
                // Entries with a value of 0 or below keep the Display text they already have.
                if (item.Value > 0)
                item.Display = Program.msg("pay_type_" + item.Value.ToString(), Program.lang, item.Value.ToString());
            }

            for (int n = 0; n < doc_typeListView.Items.Count; ++n)
			{
                // Each list item's Tag holds its type code, and a missing text falls back to "Type
                // <code>".
                doc_typeListView.Items[n].Text = Program.msg("doc_type_" + doc_typeListView.Items[n].Tag.ToString(), Program.lang, "Type " + doc_typeListView.Items[n].Tag.ToString());
            }

            ((DataGridViewComboBoxColumn)this.dataItems.Columns[item_user_price.Name]).DataSource = list_user_price;
            ((DataGridViewComboBoxColumn)this.dataItems.Columns[item_count_mode.Name]).DataSource = list_count_mode;
            // The single-transaction column is rebound only when it is shown.
            if (item_single_tran.Visible)
                ((DataGridViewComboBoxColumn)this.dataItems.Columns[item_single_tran.Name]).DataSource = list_single_tran;
            ((DataGridViewComboBoxColumn)this.dataDepartments.Columns[dept_user_price.Name]).DataSource = list_user_price;
            ((DataGridViewComboBoxColumn)this.dataDepartments.Columns[dept_tare.Name]).DataSource = list_tare;


            ((DataGridViewComboBoxColumn)this.dataClients.Columns[cl_discount_mode.Name]).DataSource = list_disc_mode;
            ((DataGridViewComboBoxColumn)this.dataCompanyInfo.Columns[hdr_align.Name]).DataSource = header_align;

            // Refills the shared payment-name array in place. Slot n gets key "sale_paid_n" and
            // falls back to the key itself.
            for (int n = 0; n < Program.paytype_names.Length; ++n)
			{
                string fid = "sale_paid_" + n.ToString();
                Program.paytype_names[n] = Program.msg(fid, Program.lang, fid);
            }

            // The sales grid's Tag holds its FPSale. Its header object is replaced by a fresh
            // sale_prop on every translation, so values held in the old object are dropped. The
            // new object is shown in the property grid and is given that grid as owner.
            fpSale = (FPSale)dataSales.Tag;
            fpSale.sale_hdr = new sale_prop();
            salesPropertyGrid.SelectedObject = fpSale.sale_hdr;
            fpSale.sale_hdr.owner = salesPropertyGrid;


            EDHeader2.translate(dataHeaders.rowTitle);
            // The headers tab is repainted only when it is part of the tab control.
            if (tabMain.TabPages.Contains(tabHeaders)) tabHeaders.Invalidate(true);


            for (int n = 0; n < dataHeader2.Rows.Count; ++n)
            {
                // Row labels are one-based: row 0 shows "hdr_line_1:".
                dataHeader2[hdr_type.Name, n].Value = Program.msg(string.Format("hdr_line_{0}", n + 1)) + ":";
            }


            for (int n = 0; n < dataOwner.Rows.Count; ++n)
            {
                dataOwner[owd_descr.Name, n].Value = Program.msg(string.Format("owd_line_{0}", n + 1)) + ":";
            }
        }
        /// <summary>
        /// Menu item names are language codes. A full pass runs with Program.lang set to
        /// "_restore", then a second pass runs for the chosen language. The check mark moves from
        /// the old item to the new one, the choice is saved, and the device version and serial
        /// labels are cleared rather than retranslated.
        /// </summary>
        private void LangToolStrip_Click(object sender, EventArgs e)
        {
            var mi = toolStripDropDownButton1.DropDownItems[Program.lang];
            if (mi != null)
                ((ToolStripMenuItem)mi).Checked = false;

            Program.lang = "_restore";
            _trans();

            Program.lang = ((ToolStripMenuItem)sender).Name;
            _trans();

            mi = toolStripDropDownButton1.DropDownItems[Program.lang];
            if (mi != null)
                ((ToolStripMenuItem)mi).Checked = true;
            versionToolStripStatusLabel.Text = "";
            serialToolStripStatusLabel.Text = "";
            Program.WriteRegistry(Microsoft.Win32.Registry.CurrentUser, @"Software\Normevio\ECR", "Language", Program.lang, Microsoft.Win32.RegistryValueKind.String);
        }
        private ECRSerialPort get_port()
        {
            // Opens the device with the port text and the speed of the selected list entry.
            // Callers own the returned port and dispose of it with using.
            return ecr.Open(portToolStripComboBox.Text, int.Parse(speedToolStripComboBox.Items[speedToolStripComboBox.SelectedIndex].ToString()), this);
        }

        /// <summary>
        /// fast chooses between the short and the full device query. The grid row count is
        /// re-fitted after the query, and the serial label is filled from the values it read.
        /// </summary>
        private void show_info(bool fast)
		{
            System.Windows.Forms.Application.DoEvents();
            serialToolStripStatusLabel.Text = "";
            versionToolStripStatusLabel.Text = "";

            using (ECRSerialPort serial = get_port())
			{
                if (fast)
                    ecr.GetInfoFast(serial);
                else
                    ecr.GetInfo(serial);
                fix_grid_rows();
                
                string s = string.Format(Program.msg("ecr_serial"), ecr.serial_num, "");
                // The message is formatted with an empty second value. If the result then ends in
                // " # ", everything from the first comma on is cut, so no empty field is shown.
                if (s.EndsWith(" # "))
                {
                    int pos = s.IndexOf(',');
                    if (pos != -1)
                        s = s.Substring(0, pos);
                }
                serialToolStripStatusLabel.Text = s;


                if (Program.GR_Brivalin)
                {
                    // Only the last 6 characters are kept; a shorter serial number stays whole.
                    ecr.serial_num = ecr.serial_num.Substring(Math.Max(0, ecr.serial_num.Length - 6));
                }
            }
		}

        /// <summary>
        /// Any failure while reading device info is shown through Program.Error instead of escaping
        /// the click handler.
        /// </summary>
        private void getinfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                show_info(false);
            }
            catch (Exception ex)
            {
                Program.Error(ex.Message);
            }
            finally
            {
                // As after every other device job: a socket left open would serve the next job
                // whatever the port box says.
                if (Normevio.ESD.sock != null) { Normevio.ESD.sock.Close(); Normevio.ESD.sock = null; }
            }
        }

        /// <summary>
        /// Runs a report on the device and loads the resulting file into tb_out. The device answers
        /// cmd with a file name, the code then polls until the device is ready, and reads the file
        /// chunk by chunk. When inv is set and cmd holds "{0}", a Z number is put in that place
        /// first.
        /// </summary>
        private void pdi_report(string cmd, TextBox tb_out, bool inv)
		{
            try
            {
                using (Normevio.ESD esd = new Normevio.ESD())
                {
                    esd.OpenPort(portToolStripComboBox.Text, int.Parse(speedToolStripComboBox.Text));
                    if (inv && cmd.Contains("{0}"))
                    {
                        // An empty Z-number box is filled from field 2 of the "i" answer with
                        // leading zeros trimmed ("0042" becomes "42"). The value is written back
                        // to the box so later runs reuse it.
                        string znum = rpt5_znumToolStripTextBox.Text;
                        if (znum.Trim().Length == 0)
                        {
                            znum = esd.SendCommandGetArray(new string[] { "i" })[2].TrimStart('0');
                            rpt5_znumToolStripTextBox.Text = znum;
                        }
                        cmd = string.Format(cmd, znum);
                    }

                    string ret = esd.SendCommand(new string[] { cmd });
                    // An answer starting with '*' is an error; the text after the star is shown,
                    // and nothing is downloaded.
                    if (ret.StartsWith("*"))
                    {
                        tb_out.Text = string.Format("\r\n{0}: {1}", Program.msg("error_title"), ret.Substring(1));
                        return;
                    }

                    tb_out.Text = "\r\nWait...";
                    // Pauses half a second before polling, and again after the device is ready,
                    // before the file transfer starts.
                    System.Threading.Thread.Sleep(500);
                    // Sends "v" until it stops throwing, while the device answers that it is busy
                    // (0x1A) building the report; no answer or any other error ends the download
                    // with its message. DoEvents keeps the window responsive meanwhile.
                    while (true)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        try
                        {
                            esd.SendCommand(new string[] { "v" });
                            break;
                        }
                        catch (Exception ex)
                        {
                            if (!ex.Message.Contains(Normevio.ESD.err_text(0x1A))) throw;
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    System.Threading.Thread.Sleep(500);

                    tb_out.Text = "\r\nDownloading...";
                    Application.DoEvents();

                    StringBuilder text = new StringBuilder();
                    bool dlhead = true;

                    // The first chunk request carries the file name that the report command
                    // returned. Its '/' characters become '\' because '/' separates the command's
                    // fields.
                    ret = esd.SendCommand(new string[] { string.Format("A/J0/f/b/{0}", ret.Replace("/", "\\")) });

                    // Further chunks are requested with "A/J0/f/n" until an answer is empty or
                    // starts with '@', which ends the transfer.
                    while (ret.Length > 0 && ret[0] != '@')
                    {
                        ret = ret.Replace("\0", " ");

                        // "\r\r@`\r" marks the end of the report text, and anything after it in
                        // the chunk is cut. After that marker, dlhead turns false: later chunks
                        // are still read until the transfer ends, but they are no longer appended.
                        int pos = ret.IndexOf("\r\r@`\r");
                        if (pos != -1)
                            ret = ret.Substring(0, pos);

                        if (dlhead)
                        {
                            text.Append(ret);
                            if (pos != -1)
                                dlhead = false;
                        }

                        ret = esd.SendCommand(new string[] { "A/J0/f/n" });
                    }

                    // The device separates lines with "\r\r", which becomes "\r\n" for the
                    // TextBox, and '^' becomes a space.
                    tb_out.Text = text.Replace("\r\r", "\r\n").Replace("^", " ").ToString();
                    tb_out.Focus();
                    tb_out.SelectAll();
                }

            }
            catch (Exception ex)
            {
                // Errors are shown both in the output box and in a warning dialog.
                tb_out.Text = "ERROR: " + ex.Message;
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (Normevio.ESD.sock != null)
                {
                    Normevio.ESD.sock.Close();
                    Normevio.ESD.sock = null;
                }
            }
        }

        /// <summary>
        /// Downloads the data of the selected tab. The early returns skip the work when the current
        /// page cannot download or when a download is already running.
        /// </summary>
        private void download()
		{
            Cursor crs = this.Cursor;
            if (this.ed != null && !ed.CanDownload)
                return;
            if (!downloadToolStripButton.Enabled) // не отговаря
                return;
            try
            {
                // Disabling the button keeps a second click from starting a download while the
                // DoEvents loops below run. The finally block enables it again, also after the
                // report-tab returns.
                downloadToolStripButton.Enabled = false;

                if (tabMain.SelectedTab.Name == tabReport3.Name) // Department
                {
                    // Report tabs pass their date range as yyyyMMdd. A range from 1 to 31 March
                    // 2024 gives "=/D/20240301/20240331".
                    pdi_report(string.Format("=/D/{0:yyyyMMdd}/{1:yyyyMMdd}", ((DateTimePicker)date_depStart.Control).Value, ((DateTimePicker)date_depEnd.Control).Value), textBoxReportDep, false);
                    return;
                }
                else if (tabMain.SelectedTab.Name == tabReport4.Name) // Item
                {
                    pdi_report(string.Format("=/P/{0:yyyyMMdd}/{1:yyyyMMdd}", ((DateTimePicker)date_itemStart.Control).Value, ((DateTimePicker)date_itemEnd.Control).Value), textBoxReportItem, false);
                    return;
                }
                else if (tabMain.SelectedTab.Name == tabReport5.Name) // Invoice
                {
                    DateTimePicker dt2 = (DateTimePicker)date_invoiceDate.Control;
                    // With the invoice date checked, the literal "{0}" stays in the command so
                    // pdi_report can insert the Z number. When it is unchecked, "0" is sent and no
                    // Z number is looked up.
                    pdi_report(string.Format("=/I/{0}/{1:yyyyMMdd}", dt2.Checked ? "{0}" : "0", dt2.Value), textBoxReportInvoice, true);
                    return;
                }
                // Resets the version flag before each download, so a value found for an earlier
                // device does not carry over to this one.
                if (Program.GR_Brivalin)
                    Program.GR_Brivalin_V5 = false;

                using (ECRSerialPort serial = get_port())
                {

                    toolStrip1.Update();

                    // Greek department downloads ask the device version first, with only 2
                    // retries, so the probe fails fast. The saved retry count is restored even if
                    // the probe throws. GR_Brivalin_V5 is true only for a reported version equal to
                    // 5.00.
                    if (Program.GR_Brivalin && this.ed != null && (this.ed.GetType() == typeof(EDDept)))
                    {
                        int savedRetries = Normevio.ESD.retries;
                        Normevio.ESD.retries = 2;
                        try
                        {
                            using (Normevio.ESD esd = new Normevio.ESD())
                            {
                                esd.OpenPort(serial);
                                esd.Ping(true);
                                var resp = esd.SendCommandGetArray(new string[] { "v/t" });
                                // The flag is set only for a two-field answer. Any other answer
                                // leaves it false.
                                if (resp.Length == 2)
                                    Program.GR_Brivalin_V5 = Program.str2ver(resp[0]) == 5.00M;
                            }
                        }
                        finally
                        {
                            Normevio.ESD.retries = savedRetries;
                        }
                    }
                    

                    // Reads printed lines after the "G" command until ReadLineBytes throws. A
                    // timeout therefore ends the report, and any other read error ends it the same
                    // way.
                    if (tabMain.SelectedTab.Name == tabReport2.Name) // текстов печат
                    {
                        byte[] resp = null;

                        ecr.GetInfoFast(serial);
                        ecr.SendCommand(serial, "G", true);


                        textBoxReport.Text = "";

                        while (true)
                        {
                            try
                            {
                                resp = ecr.ReadLineBytes(serial);
                            }
                            catch { break; }

                            // The first line waits under the port's starting timeout. After each
                            // line, the timeout is set to 500 ms, so the end of data is noticed
                            // quickly.
                            serial.ReadTimeout = 500;

                            // Decodes the bytes between an 8-byte prefix and a 3-byte suffix. A
                            // 30-byte line decodes bytes 8 to 26 (19 bytes), and trailing spaces
                            // are trimmed.
                            textBoxReport.Text += ecr._oemdecode(resp, 8, resp.Length - 11).TrimEnd(' ') + "\r\n";

                            System.Windows.Forms.Application.DoEvents();
                        }

                        textBoxReport.Focus();
                        if (textBoxReport.Lines.Length != 0)
                        {
                            // Puts the caret at the end of the first line, with nothing selected.
                            textBoxReport.SelectionStart = textBoxReport.Lines[0].Length;
                            textBoxReport.SelectionLength = 0;
                        }
                    }
                    else
                    {
                        if (tabMain.SelectedTab.Name == tabReport1.Name) // отчет по клиент
                        {
                            String client = report_doc_noToolStripTextBox.Text;
                            int client_id = 0;    //по подразбиране клиент 0 се затваря $ върху него

                            if (client.Length == 0)
                                client = "0";

                            string[] l = report_clientToolStripComboBox.Text.Split(new char[] { ' ', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (l.Length > 0)
                                int.TryParse(l[0], out client_id);

                            Program.report_params = string.Format("Y{0};{1}", client, client_id);
                        }

                        // покажи накладна -> затвори я
                        if (webBrowserInvoice.Visible)
                        {
                            show_invoice(false);
                        }

                        // Company info is cleared before the download fills it again.
                        company_info.Clear();

                        Cursor = Cursors.WaitCursor;
                        ed.DownloadFromECR(serial);

                        // The download can change Program.hdr_length, so the header text column's
                        // input limit is kept equal to it.
                        if (hdr_text.MaxInputLength != Program.hdr_length)
                            hdr_text.MaxInputLength = Program.hdr_length;

                        fix_grid_rows();
                        ed.grid.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Error(ex.Message);
            }
            finally
            {
                downloadToolStripButton.Enabled = true;
                this.Cursor = crs;
                if (Normevio.ESD.sock != null)
                {
                    Normevio.ESD.sock.Close();
                    Normevio.ESD.sock = null;
                }
            }

            // Rebuilds the set grids from the item grid after a download, including one that
            // failed and was caught. The report tabs and the guard checks return before reaching
            // this point.
            if (Program.is_country(ecr_country.RO, ecr_country.MD, ecr_country.MK, ecr_country.GR, ecr_country.BD, ecr_country.LT, ecr_country.GE, ecr_country.PL, ecr_country.KE, ecr_country.RS)
                || Program.f_item_set_support)
            {
                dataSetBarcode.Rows.Clear();
                dataSetPrice.Rows.Clear();
                dataSetQty.Rows.Clear();
                if (tabMain.TabPages.Contains(tabItemCategories))
                    dataSetCategory.Rows.Clear();

                // The set grids start empty and gain one row per item row. Skipping only the
                // trailing new-row placeholder keeps index i the same in every grid.
                for (int i = 0; i < dataItems.Rows.Count; ++i)
                {
                    DataGridViewRow r = dataItems.Rows[i];
                    if (r.IsNewRow) continue;

                    dataSetBarcode.Rows.Add();
                    dataSetPrice.Rows.Add();
                    dataSetQty.Rows.Add();

                    DataGridViewRow r1 = dataSetBarcode.Rows[i];
                    DataGridViewRow r2 = dataSetPrice.Rows[i];
                    DataGridViewRow r3 = dataSetQty.Rows[i];

                    r1.Cells[bar_item.Name].Value = r.Cells[item_name.Name].Value;
                    r1.Cells[bar_code.Name].Value = r.Cells[item_barcode.Name].Value;

                    r2.Cells[sp_item.Name].Value = r.Cells[item_name.Name].Value;
                    r2.Cells[sp_price.Name].Value = r.Cells[item_price.Name].Value;
                    r2.Cells[sp_user_price.Name].Value = r.Cells[item_user_price.Name].Value;
                    // The connected-department and unit values are copied only when their
                    // set-price columns are shown.
                    if (sp_dept_connected.Visible)
                        r2.Cells[sp_dept_connected.Name].Value = r.Cells[item_connected.Name].Value;
                    if (sp_unit.Visible)
                        r2.Cells[sp_unit.Name].Value = r.Cells[item_unit.Name].Value;

                    r3.Cells[qty_item.Name].Value = r.Cells[item_name.Name].Value;
                    r3.Cells[qty_in_stock.Name].Value = r.Cells[item_in_stock.Name].Value;
                    r3.Cells[qty_mode.Name].Value = r.Cells[item_count_mode.Name].Value;

                    if (tabMain.TabPages.Contains(tabItemCategories))
                    {
                        dataSetCategory.Rows.Add();
                        DataGridViewRow r4 = dataSetCategory.Rows[i];

                        r4.Cells[sc_item.Name].Value = r.Cells[item_name.Name].Value;
                        r4.Cells[sc_category.Name].Value = r.Cells[item_category.Name].Value;
                    }
                }
            }
        }

        private void downloadToolStripButton_Click(object sender, EventArgs e)
        {
            download();
        }

        /// <summary>
        /// Enables each toolbar button from the current page's abilities and the selected tab.
        /// Report tabs 3 to 5 allow download, save and new without an editor page, the text report
        /// tab allows only download, and the logo tab allows upload.
        /// </summary>
        private void InitToolbar()
        {
            BaseECR curr_page = ed;
            this.downloadToolStripButton.Enabled = (curr_page != null && curr_page.CanDownload)
                                                || tabMain.SelectedTab.Name == tabReport2.Name
                                                || tabMain.SelectedTab.Name == tabReport3.Name
                                                || tabMain.SelectedTab.Name == tabReport4.Name
                                                || tabMain.SelectedTab.Name == tabReport5.Name;

            this.uploadToolStripButton.Enabled = (curr_page != null && curr_page.CanUpload)
                                                || tabMain.SelectedTab.Name == tabLogo.Name;

            this.openToolStripButton.Enabled = (curr_page != null && curr_page.CanLoad);
            this.importToolStripButton.Enabled = curr_page != null && curr_page.CanLoad && curr_page.GetType() == typeof(EDItems);
            this.saveToolStripButton.Enabled = (curr_page != null && curr_page.CanSave)
                                                || tabMain.SelectedTab.Name == tabReport3.Name
                                                || tabMain.SelectedTab.Name == tabReport4.Name
                                                || tabMain.SelectedTab.Name == tabReport5.Name;
            this.saveallToolStripButton.Enabled = (curr_page != null);

            this.newToolStripButton.Enabled = (curr_page != null && curr_page.CanLoad)
                                                || tabMain.SelectedTab.Name == tabReport3.Name
                                                || tabMain.SelectedTab.Name == tabReport4.Name
                                                || tabMain.SelectedTab.Name == tabReport5.Name;
            this.printToolStripButton.Enabled = (curr_page != null);
            this.cutToolStripButton.Enabled = (curr_page != null && curr_page.CanCopyPaste);
            this.copyToolStripButton.Enabled = (curr_page != null && curr_page.CanCopyPaste);
            this.pasteToolStripButton.Enabled = (curr_page != null && curr_page.CanCopyPaste);
            // Search and device info are disabled on the sales tab.
            this.searchToolStripButton.Enabled = tabMain.SelectedTab != null && (tabMain.SelectedTab.Name != tabSales.Name);

            this.getinfoToolStripMenuItem.Enabled = tabMain.SelectedTab != null && (tabMain.SelectedTab.Name != tabSales.Name);
            findToolStripButton.Enabled = tabMain.SelectedTab.Name == tabItems.Name;
            optionsToolStripButton.Enabled = (tabMain.SelectedTab.Name == tabItems.Name || tabMain.SelectedTab.Name == tabPrice.Name) && this.optionsToolStripButton.Visible;

            boldToolStripButton.Enabled = tabMain.SelectedTab != null && tabMain.SelectedTab.Name == tabCompanyInfo.Name;
        }

        /// <summary>
        /// Keeps the current grid at ed.MaxRows rows. Extra rows are removed from the end, with
        /// add_final_row called before and after the removal. A grid that does not let users add
        /// rows is cleared and padded when it is short.
        /// </summary>
        private void fix_grid_rows()
        {
            if (ed != null)
            {
                if (ed.grid.Rows.Count > ed.MaxRows)
                {
                    ed.grid.add_final_row();
                    // With MaxRows 10 and 13 rows, indices 12, 11 and 10 are removed, leaving rows
                    // 0 to 9.
                    for (int n = ed.grid.Rows.Count - 1; n >= ed.MaxRows; --n)
                        ed.grid.Rows.RemoveAt(n);
                    ed.grid.add_final_row();
                }
                else if (!ed.grid.AllowUserToAddRows && (ed.grid.Rows.Count < ed.MaxRows))
                {
                    ed.ClearTable(ed.grid.Rows.Count);
                }

                // On the header grid, rows 10 and 11 are tinted light blue and are read-only
                // unless GR_Brivalin is set. The header grid needs at least 12 rows here.
                if (ed.GetType() == typeof(EDHeader))
                {
                    for (int n = 10; n < 12; ++n)
                    {
                        ed.grid.Rows[n].DefaultCellStyle.BackColor = Color.LightBlue;
                        if (!Program.GR_Brivalin)
                            ed.grid.Rows[n].ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// On a tab change, refreshes the toolbar and rebuilds both client combo lists, each
        /// starting with a blank entry. It also closes the invoice view, re-fits the grid rows and
        /// handles the HS codes tab.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitToolbar();

            string cur_client = report_clientToolStripComboBox.Text;
            report_clientToolStripComboBox.Items.Clear();
            report_clientToolStripComboBox.Items.Add("");
            sale_clientComboBox.Items.Clear();
            sale_clientComboBox.Items.Add("");

            for (int i = 0; i < dataClients.Rows.Count; ++i)
            {
                if (dataClients.Rows[i].IsNewRow) continue;
                if (dataClients[cl_name.Name, i].FormattedValue.ToString().Trim().Length > 0)
                {
                    // Clients are numbered RowBase plus the row index, padded to three digits.
                    // RowBase 1 and row 4 give "005 - name". Rows with a blank name are left out.
                    string s = string.Format("{0} - {1}", (((BaseECR)dataClients.Tag).RowBase + i).ToString().PadLeft(3, '0'), dataClients[cl_name.Name, i].Value.ToString());
                    report_clientToolStripComboBox.Items.Add(s);
                    sale_clientComboBox.Items.Add(s);
                }
            }

            if (webBrowserInvoice.Visible)
                show_invoice(false);

            fix_grid_rows();
            this.update_combobox_list(); // za report1

            //load HS codes data
            if (tabMain.TabPages.IndexOfKey(tabHS.Name) != -1 && tabMain.SelectedTab.Name == tabHS.Name)
            {
                // The HS table is filled on the first visit when the dictionary has entries. A
                // pending missing-codes list is cleared and triggers a new download.
                if (dataHSCode.Rows.Count == 0 && hs_dict.Count > 0)
                    load_hs_table();
                if (Program.hs_missing.Count > 0)
                {
                    Program.hs_missing.Clear();
                    download();
                }
            }
        }

        /// <summary>
        /// Fills the HS grid from hs_dict. The key is the code, and the value is a comma list of
        /// text, tax status, unit and tax. Entries that do not end up with exactly four fields get
        /// only their code.
        /// </summary>
        private void load_hs_table()
        {
            dataHSCode.Rows.Clear();
            foreach (var item in hs_dict)
            {
                int idx = dataHSCode.Rows.Add();
                var row = dataHSCode.Rows[idx];
                row.Cells[hs_code.Name].Value = item.Key;

                string[] arr = item.Value.Split(',');
                // A quoted first field may hold commas. For "\"A, B\",x,y,z" the split gives 5
                // parts, and the search finds the quote-comma pair at position 5. Re-splitting
                // from there gives ["\"", x, y, z], and arr[0] then becomes "A, B".
                if (arr.Length > 4 && arr[0].StartsWith("\""))
                {
                    int p = item.Value.IndexOf("\",");
                    if (p != -1)
                    {
                        arr = item.Value.Substring(p).Split(',');
                        arr[0] = item.Value.Substring(1, p - 1);
                    }
                }

                if (arr.Length == 4)
                {
                    row.Cells[hs_text.Name].Value = arr[0];
                    row.Cells[hs_uom.Name].Value = arr[2];
                    row.Cells[hs_tax_status.Name].Value = arr[1];
                    row.Cells[hs_tax.Name].Value = arr[3];
                }
            }
        }

        /// <summary>
        /// Appends one matching row to the set-price, barcode and quantity grids, and to the
        /// category grid when that tab exists, copied from an item row. Only the fields below are
        /// copied.
        /// </summary>
        private void item_set_tabs(DataGridViewRow row)
        {
            DataGridViewRow r2 = dataSetPrice.Rows[dataSetPrice.Rows.Add()];
            DataGridViewRow r1 = dataSetBarcode.Rows[dataSetBarcode.Rows.Add()];
            DataGridViewRow r3 = dataSetQty.Rows[dataSetQty.Rows.Add()];

            r2.Cells[sp_item.Name].Value = row.Cells[item_name.Name].Value;
            r2.Cells[sp_price.Name].Value = row.Cells[item_price.Name].Value;
            r2.Cells[sp_user_price.Name].Value = row.Cells[item_user_price.Name].Value;

            r1.Cells[bar_item.Name].Value = row.Cells[item_name.Name].Value;
            r1.Cells[bar_code.Name].Value = row.Cells[item_barcode.Name].Value;

            r3.Cells[qty_item.Name].Value = row.Cells[item_name.Name].Value;
            r3.Cells[qty_in_stock.Name].Value = row.Cells[item_in_stock.Name].Value;
            r3.Cells[qty_mode.Name].Value = row.Cells[item_count_mode.Name].Value;


            if (tabMain.TabPages.Contains(tabItemCategories))
            {
                var r4 = dataSetCategory.Rows[dataSetCategory.Rows.Add()];
                r4.Cells[sc_item.Name].Value = row.Cells[item_name.Name].Value;
                r4.Cells[sc_category.Name].Value = row.Cells[item_category.Name].Value;
            }
        }

        /// <summary>
        /// Loads a tab-separated file into the page's grid. Field 0 is a row number, which moves
        /// the target row for items only, and fields 1 onward fill columns in order, with hidden
        /// columns skipped. The encoding comes from Program.code_page, or the system default when
        /// that is 0, and a byte-order mark overrides it.
        /// </summary>
        private void LoadFromFile(string file, BaseECR bs)
        {
            ECRDataGrid grid = bs.grid;

            using (StreamReader reader = new StreamReader(file, (Program.code_page != 0) ? Encoding.GetEncoding(Program.code_page) : Encoding.Default, true))
            {
                bool doFirst = true;

                // This is the byte size of one 2% step, so the status label
                // refreshes at most about 50 times. A file shorter than 50 bytes gives 0, and the
                // progress display is then skipped.
                long two_percent = reader.BaseStream.Length / 50;
                long last_percent = -1;

                bs.ClearTable();
                
                // When items are loaded and the price tab exists, the set grids are cleared too,
                // because new item rows are mirrored into them below.
                if (bs.GetType() == typeof(EDItems) && tabMain.TabPages.IndexOfKey(tabPrice.Name) != -1)
                {
                    ((BaseECR)dataSetPrice.Tag).ClearTable();
                    ((BaseECR)dataSetBarcode.Tag).ClearTable();
                    ((BaseECR)dataSetQty.Tag).ClearTable();
                    if (tabMain.TabPages.Contains(tabItemCategories))
                        ((BaseECR)dataSetCategory.Tag).ClearTable();
                }

                fix_grid_rows();
                System.Windows.Forms.Application.DoEvents();

                int row_idx = 0;

                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    string[] p = line.Split('\t');

                    int id = 0;
                    // An 18-field line without a trailing tab gets one, which makes it 19 fields
                    // with an empty last field.
                    if (p.Length == 18 && !line.EndsWith("\t"))
                    {
                        line += "\t";
                        p = line.Split('\t');
                    }

                    if (two_percent > 0 && reader.BaseStream.Position / two_percent != last_percent)
                    {
                        last_percent = reader.BaseStream.Position / two_percent;

                        // The shown percent is (position + 1) × 100 / length. For a 5000-byte
                        // file, two_percent is 100, and a position of 2500 shows 50 %. Position
                        // follows the reader's buffered reads, so on small files it jumps in large
                        // steps.
                        Program.form_main.serialToolStripStatusLabel.Text = string.Format(Program.msg("import_progress", Program.lang, "{0} %"), (reader.BaseStream.Position + 1) * 100 / reader.BaseStream.Length);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // An item id beyond the next row makes the load jump: after rows 1 and 2, id 5
                    // moves row_idx from 2 to 4, leaving rows 2 and 3 empty. Lower ids never move
                    // back.
                    if (bs.GetType() == typeof(EDItems) && int.TryParse(p[0], out id) && row_idx + 1 < id)
                        row_idx = id - 1;

                    bool added = false;
                    for (int i = 1; i < p.Length && i <= grid.Columns.Count; ++i)
                    {
                        // Adds rows until row_idx exists and is not the new-row placeholder.
                        // Program.num_articles keeps the highest item id seen. New item rows get
                        // count mode 0, and user price 1 for RO, MD and BG, and are flagged so the
                        // set grids get them too.
                        while (grid.Rows.Count <= row_idx || grid.Rows[row_idx].IsNewRow)
                        {
                            if (Program.num_articles < id)
                                Program.num_articles = id;

                            int rid = grid.Rows.Add();
                            if (bs.GetType() == typeof(EDItems))
                            {
                                grid[item_count_mode.Name, rid].Value = 0;
                                if (Program.is_country(ecr_country.RO, ecr_country.MD, ecr_country.BG))
                                    grid[item_user_price.Name, rid].Value = 1;
                                added = true;
                            }
                        }

                        int ex = -2;
                        if (bs.GetType() == typeof(EDItems))
                        {
                            // Item files with 12 or 10 fields use a fixed map from field to
                            // 1-based column. Field 3 maps to 2, so it lands in column index 1. A
                            // map entry of -1 and fields 12 or above are skipped. These mapped
                            // columns are not shifted for hidden columns.
                            if (p.Length == 12 || p.Length == 10)
                            {
                                int[] exceptions = new int[] { -1, 1, 2, 3, 5, 6, -1, 7, 11, 12, 10, 9 };
                                ex = i < exceptions.Length ? exceptions[i] : -1;

                                if (ex == -1)
                                {
                                    continue;
                                }
                            }
                        }

                        //Brivalin
                        if (bs.GetType() == typeof(EDDept) && Program.GR_Brivalin)
                        {
                            // Department files of 5 or 7 fields use their own field map when
                            // GR_Brivalin is set. On the first field, the category cell is set to
                            // "1", and a 5-field line is widened to 7.
                            if (p.Length == 5 || p.Length == 7)
                            {
                                if (i == 1)
                                {
                                    // Ако е стара норма, кара 5 полета от dept файла и трябва да се допълят 2 празни, за да стане 7. При новата норма случаят не може да се надситина.
                                    if (p.Length == 5)
                                    {
                                        string[] _p = new string[7];
                                        p.CopyTo(_p, 0);
                                        p = _p;
                                        // Only the old layout lacks fields 5 and 6; the 7-field
                                        // layout keeps the file's own values.
                                        p[5] = "0";
                                        p[6] = "999999.99";
                                        // A description longer than 8 characters that starts with
                                        // either of these two letter pairs changes one default:
                                        // the first pair sets field 5 to "1", and the second
                                        // copies field 2 into field 6.
                                        if (p[3].Length > 8)
                                        {
                                            if (p[3].StartsWith("Πρ"))
                                                p[5] = "1";
                                            if (p[3].StartsWith("Μέ"))
                                                p[6] = p[2];
                                        }
                                    }

                                    EDDept.load_cell(grid[dept_category.Name, row_idx], "1");
                                }

                                int[] exceptions = new int[] { -1, 1, 2, -1, 5, 3, 4 };
                                ex = i < exceptions.Length ? exceptions[i] : -1;

                                if (ex == -1)
                                {
                                    continue;
                                }
                                // The mapped index is then pushed right once for each hidden
                                // column among columns 0 to ex-1.
                                for (int ii = 0; ii < ex; ii++)
                                {
                                    if (!grid.Columns[ii].Visible)
                                        ex++;
                                }
                            }
                        }

                        if (doFirst)
                        {
                            // The grid scrolls to the row of the first cell loaded.
                            grid.FirstDisplayedScrollingRowIndex = row_idx;
                            doFirst = false;
                        }

                        if (ex == -2)
                        {
                            // Default mapping: field i goes to column i-1, shifted past hidden
                            // columns. If column 2 is hidden, field 3 starts at ex 3, and meeting
                            // column 2 raises it to 4. Because the loop bound grows with ex,
                            // column 3 is checked too, so runs of hidden columns are all skipped.
                            ex = i;

                            for (int ii = 1; ii < ex; ii++)
                            {
                                if (!grid.Columns[ii].Visible)
                                    ex++;
                            }
                        }

                        // A value is written only when the column is editable or has a header
                        // text. Read-only columns without a header keep their content.
                        if (!grid.Columns[ex - 1].ReadOnly || (grid.Columns[ex - 1].HeaderText.Length > 0))
                            BaseECR.load_cell(grid[ex - 1, row_idx], p[i]);
                    }

                    // Newly added item rows are copied into the set grids when the price tab
                    // exists.
                    if (added && tabMain.TabPages.IndexOfKey(tabPrice.Name) != -1)
                    {
                        item_set_tabs(grid.Rows[row_idx]);
                    }
                    row_idx++;
                }
            }
        }

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            // Opens a file through the common open routine, passing an empty string.
            menu_open_file("");
        }
    }
}
