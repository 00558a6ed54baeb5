/*
 * Sends editor data, a logo or a sale ticket to the cash register over a serial or network port,
 * and reads a stored invoice back from it to render as HTML or XML. upload picks the path from the
 * selected tab and the active editor. Logo bytes go through ESD or FP. An FPSale editor goes to
 * print_sale, which sends one packed command per row, discount, payment and barcode. Other editors
 * call UploadToECR after a confirmation. On the invoice side, load_invoice collects device
 * records, the inv_detail helpers cut fields out of them, and prepare_invoice fills a resource
 * template through placeholder substitution and inv_block. The static ESD.sock is closed and
 * cleared after each upload attempt, and company_info caches header lines between invoices.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO.Ports;
using System.Text;
using System.IO;
using System.Globalization;
using System.Resources;
using Normevio;
using System.Collections.Generic;
using System.Web;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace ECR3
{
    public partial class FormMain : Form
    {
        #region Methods
        
        /// <summary>
        /// Entry point of the upload button. On the logo tab it reads the file named in the logo
        /// combo box and writes it to the device. On any other tab it hands the active editor's
        /// grid to the register, first ending the cell edit so the last typed value is in the grid.
        /// Device errors are shown through Program.Error rather than thrown.
        /// </summary>
        void upload()
        {
            if (tabMain.SelectedTab.Name == tabLogo.Name)
            {
                try
                {
                    // The whole file is read into memory; a missing or unreadable file throws here
                    // and is reported by the catch below.
                    byte[] data = System.IO.File.ReadAllBytes(logoToolStripComboBox.Text);
                    if (Program.GR_Brivalin)
                    {
                        #region GR Brivalin
                        using (ESD esd = new ESD())
                        {
                            // Port name and baud rate come straight from the toolbar combo boxes;
                            // a non-numeric speed makes int.Parse throw before anything is sent.
                            esd.OpenPort(portToolStripComboBox.Text, int.Parse(speedToolStripComboBox.Text));
                            //0	S/N	String(8)	[s_n]	Serial number with checksum. ECR Serial number concatenated with checksum D
                            string[] r = esd.SendCommandGetArray("a");
                            // Only the last six characters are kept as the serial number. A reply
                            // of six characters or fewer leaves ecr.serial_num unchanged, so
                            // whatever value it already held is used in the header below.
                            if (r[0].Length > 6)
                                this.ecr.serial_num = r[0].Substring(r[0].Length - 6);//ignore checksum

                            // Builds the header from the text "x" + serial + "R" in the system
                            // default encoding, then overwrites the first byte with 0xAA, so the
                            // frame starts with that marker byte instead of the letter x. The
                            // header goes out before the raw logo bytes, and the response is
                            // awaited only once, after both writes.
                            byte[] bytes = System.Text.Encoding.Default.GetBytes("x" + this.ecr.serial_num + "R");
                            bytes[0] = 0xAA;
                            esd.sio_write(bytes);
                            esd.sio_write(data);
                            this.ecr.WaitForResponse(esd.port);
                            // Sent only after the device has answered the logo transfer.
                            esd.SendCommand("]/00/4");//00	Print type
                        }
                        #endregion
                    }
                    else
                    {
                        #region usual
                        using (FP fp = new FP())
                        {
                            fp.OpenPort(portToolStripComboBox.Text, int.Parse(speedToolStripComboBox.Text));
                            // Country settings are applied to this FP connection before any logo
                            // command is issued.
                            this.ecr.set_country(fp);

                            //set logo
                            data = System.IO.File.ReadAllBytes(logoToolStripComboBox.Text);
                            // Index -1 is passed as-is with the file bytes. WaitIfBusy(5000) runs
                            // before PrintLogo so the test print is not issued while the device is
                            // still busy with the upload.
                            fp.SetLogoFile(-1, data);
                            fp.WaitIfBusy(5000);

                            // Test print of the uploaded logo. The second WaitIfBusy passes false,
                            // unlike the first, and is followed by three paper feeds.
                            fp.PrintLogo();
                            fp.WaitIfBusy(5000, false);
                            fp.PaperFeed();
                            fp.PaperFeed(); 
                            fp.PaperFeed();
                        }
                        #endregion
                    }
                }
                catch (Exception ecr_err) { Program.Error(ecr_err.Message); }
                finally 
                {
                    // ESD.sock is static and shared, so it is closed and set to null in finally
                    // whether the upload succeeded or threw; a later call finds it null.
                    if (ESD.sock != null)
                    {
                        ESD.sock.Close();
                        ESD.sock = null;
                    }
                }
            }
            else
            {
                // CanUpload on the active editor gates every non-logo upload; with no editor,
                // nothing happens.
                if (ed != null && ed.CanUpload)
                {
                    //finish editing
                    ed.grid.EndEdit();
                    ed.grid.Focus();
                    // An empty grid, or one whose only row is the new-row placeholder, has nothing
                    // to send, so the method returns without a prompt.
                    if (ed.grid.Rows.Count < 1 || ed.grid.Rows[0].IsNewRow)//No rows
                        return;

                    // Sale editors are printed as a ticket instead of being uploaded as a table,
                    // and they get no confirmation dialog.
                    if (ed.GetType() == typeof(FPSale))//printing
                    {
                        print_sale();
                    }
                    else
                    {
                        string confirm;
                        // The prompt counts the selected rows, with a singular message for exactly
                        // one. With no selection it names the parent tab, once as shown and once
                        // lower-cased, and it casts the grid's parent to TabPage.
                        if (ed.grid.SelectedRows.Count > 0)
                            confirm = string.Format(Program.msg(ed.grid.SelectedRows.Count == 1 ?
                                "confirm_upload_selection_1" : "confirm_upload_selection"), ed.grid.SelectedRows.Count);
                        else
                            confirm = string.Format(
                                Program.msg("confirm_upload_all"), 
                                ((TabPage)ed.grid.Parent).Text, 
                                ((TabPage)ed.grid.Parent).Text.ToLower());
                        
                        if (MessageBox.Show(confirm, this.Text, 
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            // The blank-name check runs only for BG or KE devices on the items
                            // tab; elsewhere the first two conditions short-circuit and the upload
                            // proceeds. chk_blank_item_name returns false only when blank names
                            // were found and the user pressed Cancel.
                            if (
                                !Program.is_country(new ecr_country[] { ecr_country.BG, ecr_country.KE })
                                || tabMain.SelectedTab.Name != tabItems.Name
                                || chk_blank_item_name(dataItems)
                                )
                            {
                                try
                                {
                                    // GR_Brivalin_V5 is reset before every upload so a value
                                    // detected for an earlier device does not carry over; it is
                                    // set again only for department uploads below.
                                    if (Program.GR_Brivalin)
                                        Program.GR_Brivalin_V5 = false;

                                    using (ECRSerialPort port = get_port())
                                    {
                                        // Device info is refreshed on the same port object that
                                        // the upload then uses.
                                        ecr.GetInfoFast(port);
                                        if (Program.GR_Brivalin && ed.GetType() == typeof(EDDept))
                                        {
                                            // ESD.retries is static. It is lowered to 2 for this
                                            // short version probe and restored in finally, so the
                                            // old value comes back even if the probe throws.
                                            int r = ESD.retries;
                                            ESD.retries = 2;
                                            try
                                            {
                                                using (ESD esd = new ESD())
                                                {
                                                    // The ESD instance opens on the already open
                                                    // ECRSerialPort, not by port name.
                                                    esd.OpenPort(port);
                                                    esd.Ping(true);
                                                    string[] res = esd.SendCommandGetArray("v/t");
                                                    // Only a two-element reply is used. Its first
                                                    // element is parsed by Program.str2ver, and V5 is
                                                    // true only for exactly 5.00.
                                                    if (res.Length == 2)//1 Firmware Version E NVRAM [ver_N]
                                                        Program.GR_Brivalin_V5 = Program.str2ver(res[0]) == 5.00M;
                                                }
                                            }
                                            finally
                                            {
                                                ESD.retries = r;
                                            }
                                        }

                                        // Grid rows are adjusted and toolStrip1.Update forces the
                                        // toolbar to repaint before the upload call occupies the
                                        // thread.
                                        fix_grid_rows();
                                        toolStrip1.Update();
                                        ed.UploadToECR(port);
                                        ed.grid.Focus();
                                    }
                                }
                                catch (Exception ecr_err) { Program.Error(ecr_err.Message); }
                                finally
                                {
                                    if (ESD.sock != null)
                                    {
                                        ESD.sock.Close();
                                        ESD.sock = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the upload may go on. It counts rows whose item_name cell shows only
        /// whitespace, among the selected rows if any are selected, otherwise among all rows. When
        /// the count is above zero it asks for confirmation, and Cancel returns false. For example,
        /// three rows with two blank names and no selection give a prompt showing 2. The item_name
        /// column is looked up by name on the grid passed in.
        /// </summary>
        bool chk_blank_item_name(DataGridView grid)
        {
            if (grid.Rows.Count > 0 && !grid.Rows[0].IsNewRow)
            {
                // The count is skipped when the only selected row is the new-row placeholder,
                // which holds no item.
                if (
                    grid.SelectedRows.Count == 0
                    || !grid.SelectedRows[0].IsNewRow
                    || grid.SelectedRows.Count > 1
                    )
                {
                    int itms = 0;
                    if (grid.SelectedRows.Count > 0)
                    {
                        foreach (DataGridViewRow r in grid.SelectedRows)
                        {
                            if (!r.IsNewRow && r.Cells[item_name.Name].FormattedValue.ToString().Trim().Length == 0)
                                itms++;
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow r in grid.Rows)
                        {
                            if (!r.IsNewRow && r.Cells[item_name.Name].FormattedValue.ToString().Trim().Length == 0)
                                itms++;
                        }
                    }
                    // Program.msg gets an English fallback text, and {0} receives the blank count.
                    if (
                        itms > 0
                        && MessageBox.Show(string.Format(Program.msg("confirm_blank_names", Program.lang, "Program {0} empty names?"), itms),
                            this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel
                        )
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Print sale ticket
        /// </summary>
        bool print_sale()
        {
            #region init
            // amount_scale scales payment amounts below in the same way that the literal 100
            // scales prices and discounts.
            int amount_scale = 100;

            try
            {
                // doc_type starts at the program default and client at -1, meaning none. A single
                // selected entry in the document type list overrides the type through its Tag.
                FPSale sedt = (FPSale)ed;
                sedt.doc_type = Program.doc_type_default;
                sedt.client = -1;
                if (this.doc_typeListView.SelectedIndices.Count == 1)
                    sedt.doc_type = (int)this.doc_typeListView.SelectedItems[0].Tag;

                // The client number is the first token of the combo text split on spaces, '-' and
                // ':', so "12 - Name" gives 12. int.TryParse writes 0 into client when that token
                // is not a number; an empty text leaves -1.
                string[] spl = this.sale_clientComboBox.Text.Split(new char[] { ' ', '-', ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (spl.Length > 0)
                    int.TryParse(spl[0], out sedt.client);
            #endregion

                using (ECRSerialPort port = get_port())
                {
                    #region INFO
            // The device is probed with "?" using start marker 0xAA. If that throws, the marker is
            // switched to 2 and the probe repeated, and a second failure ends the method through
            // the outer catch. The chosen marker stays on ecr for the rest of the ticket.
            ecr.serial_num = "";
            try
            {
                            ecr._start_marker = 0xAA;
                            ecr.SendCommand(port, "?");
            }
            catch (Exception) 
            { 
                ecr._start_marker = 2;
                            ecr.SendCommand(port, "?");
                        }
                        // The working port is saved under the current user's registry key; a
                        // network port is saved as "com0" instead of a COM port name.
                        Program.WriteRegistry(Registry.CurrentUser, @"Software\Normevio\ECR", "Port", port.port_name_ip.Length > 0 ? "com0" : port.PortName, RegistryValueKind.String);
                        Program.WriteRegistry(Registry.CurrentUser, @"Software\Normevio\ECR", "Speed", port.BaudRate, RegistryValueKind.DWord);
                        ecr.SendCommand(port, "a");
                        #endregion

                        #region open doc
                        // Document types below num_doc_types - 3 are sales documents and the last
                        // three are reports. A sale sends the open command only when the type or
                        // client differs from the default, with the client zero-padded to four
                        // digits. So type 1 with client 7 sends "d10007", and a default receipt
                        // with no client sends nothing.
                        if (sedt.doc_type < Program.num_doc_types - 3)
                        {
                            //Receipt - 0,  Fiscal invoice - 1,  Debit invoice - 2,  Credit invoice
                            if (sedt.doc_type != Program.doc_type_default || sedt.client != -1)
                                ecr.SendCommand(port, string.Format("d{0}{1}", sedt.doc_type, sedt.client != -1 ? sedt.client.ToString().PadLeft(4, '0') : ""));
                        }
                        else//Reports
                        {
                            // rnum counts from the end of the type list: the last type gives 1,
                            // the one before gives 2, and the third from last gives 3, which sends
                            // no command.
                            int rnum = Program.num_doc_types - sedt.doc_type;
                            switch (rnum)
                            {
                                case 1:
                                    ecr.SendCommand(port, "n11");
                                    break;
                                case 2:
                                    ecr.SendCommand(port, "n10");
                                    break;
                                default: break;
                            }
                        }
                        #endregion

                        #region prepare plu print
                        // Every row is sent as its own packed command, and the response is awaited
                        // before the next one, so the register receives items in grid order.
                        ecr._oeminit();
                        ArrayList cmd = new ArrayList();
                        decimal sum = 0M;
                        Hashtable sum_tax_group = new Hashtable();
                        foreach (DataGridViewRow row in sedt.grid.Rows)
                        {
                            if (!row.IsNewRow)
                            {
                                object so_qty = row.Cells[sale_qty.Name].Value;
                                object so_price = row.Cells[sale_price.Name].Value;
                                object o_tax_group = row.Cells[sale_tax_group.Name].Value;
                                object o_subgroup = row.Cells[sale_subgroup.Name].Value;
                                object so_disc = row.Cells[sale_disc.Name].Value;
                                object so_barcode = row.Cells[sale_barcode.Name].Value;
                                // A null percent cell counts as false, so the row discount is then
                                // an amount.
                                bool bpercent = row.Cells[sale_percent.Name].Value != null && (bool)row.Cells[sale_percent.Name].Value;
                                decimal dsca = 0M;

                                cmd.Clear();
                                // Rows without a tax group default to group "1"; the same key is
                                // used for the per-group totals.
                                if (o_tax_group == null)
                                    o_tax_group = "1";
                                
                                // A row becomes a PLU sale only when it has both price and
                                // quantity and the document is a sale. Every other row, including
                                // every row of a report, is printed as a text line.
                                if (so_price != null && so_qty != null
                                    && sedt.doc_type < Program.num_doc_types - 3
                                    )//Plu print
                                {
                                    // Price is rounded to Program.decimal_point places and
                                    // quantity to three, both with banker's rounding, before they
                                    // are encoded.
                                    decimal dprice = decimal.Round((decimal)so_price, Program.decimal_point, MidpointRounding.ToEven);
                                    decimal dqty = decimal.Round((decimal)so_qty, 3, MidpointRounding.ToEven);
                                    
                                    cmd.Add(BaseECR.b_str("p"));
                                    cmd.Add(BaseECR.b_encode(row.Cells[sale_text.Name].FormattedValue.ToString(), 24, ' '));
                                    // The price field is the price times 100 as an integer,
                                    // followed by the decimal_point digit, left-padded with zeros
                                    // to nine characters: price 12.50 with decimal_point 2 gives
                                    // 1250 then 2, that is 000012502. Quantity is sent in
                                    // thousandths, so 1.5 becomes 000001500.
                                    cmd.Add(BaseECR.b_str(string.Format("{0}{1}", (int)(dprice * 100), Program.decimal_point).PadLeft(9, '0')));
                                    cmd.Add(BaseECR.b_str(((int)(dqty * 1000)).ToString().PadLeft(9, '0')));
                                    // Tax group, subgroup and a trailing 0 are joined and passed
                                    // to b_encode with width 3 and '0' as filler; a null subgroup
                                    // formats as an empty string.
                                    cmd.Add(BaseECR.b_encode(string.Format("{0}{1}0", o_tax_group, o_subgroup), 3, '0'));

                                    if (so_disc != null)
                                        dsca = (decimal)so_disc;

                                    // sum and the per-group total start from quantity times price
                                    // for each PLU row; the row discount is added after it is
                                    // sent.
                                    if (!sum_tax_group.ContainsKey(o_tax_group))
                                        sum_tax_group.Add(o_tax_group, 0M);

                                    sum += dqty * dprice;
                                    sum_tax_group[o_tax_group] = (decimal)sum_tax_group[o_tax_group] + (dqty * dprice);
                                }
                                else//comment
                                {
                                    // Text rows whose text cell is null are skipped and send
                                    // nothing; the text is encoded to 34 characters instead of 24.
                                    if (row.Cells[sale_text.Name].Value == null)
                                        continue;

                                    cmd.Add(BaseECR.b_str("T"));
                                    cmd.Add(BaseECR.b_encode(row.Cells[sale_text.Name].FormattedValue.ToString(), 34, ' '));
                                }

                                // pack_cmd turns the collected fields into one frame, and
                                // WaitForResponse after each Write2 keeps a single command in
                                // flight.
                                byte[] b = BaseECR.pack_cmd(cmd);
                                port.Write2(b, 0, b.Length);
                                ecr.WaitForResponse(port);
                                //add sca
                                if (dsca != 0)
                                {
                                    // The row discount is negated before sending, so a positive
                                    // discount cell yields "M-" and a negative one "M+". "%t"
                                    // marks a percent and "$t" an amount, and only the number is
                                    // zero-padded: an amount discount of 2.00 with decimal_point 2
                                    // sends M-$t000002002. dsca stays 0 for text rows, so they
                                    // never send this.
                                    dsca = decimal.Round(-dsca, Program.decimal_point, MidpointRounding.ToEven);
                                    cmd.Clear();
                                    cmd.Add(BaseECR.b_str(((dsca < 0 ? "M-" : "M+") + (bpercent ? "%t" : "$t") + string.Format("{0}{1}", (int)(Math.Abs(dsca) * 100), Program.decimal_point).PadLeft(9, '0'))));

                                    b = BaseECR.pack_cmd(cmd);
                                    port.Write2(b, 0, b.Length);
                                    ecr.WaitForResponse(port);

                                    // The negated value is also added to sum and to the row's tax
                                    // group total; that key exists because only PLU rows reach
                                    // here.
                                    sum += dsca;
                                    //tax group sums
                                    sum_tax_group[o_tax_group] = (decimal)sum_tax_group[o_tax_group] + dsca;
                                }

                                #region                         
                                //print Barcode
                                if (Program.barcode_support && mi_type_barcode != null
                                    && so_barcode != null && so_barcode.ToString().Trim().Length > 0)
                                {
                                    cmd.Clear();

                                    //EAN-13 is 12
                                    int bcode_num_digits = so_barcode.ToString().Length;
                                    // A 13-digit code is cut to its first 12 digits, which drops
                                    // the EAN-13 check digit; codes of other lengths are sent
                                    // whole.
                                    if (bcode_num_digits == 13)
                                        bcode_num_digits = 12;

                                    // The barcode command is "ht" followed by the text flag and
                                    // the vertical flag from the menu (1 or 0), the part of the
                                    // selected barcode type item's Name before its first ':', the
                                    // digit count as three digits, and then the digits. A 13-digit
                                    // code therefore sends 012 followed by twelve digits.
                                    string bcode_str = so_barcode.ToString().Substring(0, bcode_num_digits);
                                    //print barcode with predefined options
                                    cmd.Add(BaseECR.b_str(string.Format("ht{0}{1}{2}{3:d03}{4}",
                                        barcodetextToolStripMenuItem.Checked ? 1 : 0,
                                        barcodeverticalToolStripMenuItem.Checked ? 1 : 0,
                                        mi_type_barcode.Name.Substring(0, mi_type_barcode.Name.IndexOf(':')),
                                        bcode_num_digits,
                                        bcode_str)));

                                    b = BaseECR.pack_cmd(cmd);
                                    port.Write2(b, 0, b.Length);
                                    ecr.WaitForResponse(port);
                                }
                                #endregion
                            }
                        }
                        #endregion

                        #region sale summary
                        // Header values fold into one signed adjustment. A discount overrides an
                        // addition of the same kind and is negated, and a non-zero percent is used
                        // instead of the amount.
                        decimal sca_value = 0M;
                        decimal sca_percent = 0M;
                        if (sedt.sale_hdr.addition_value != null)
                            sca_value = (decimal)sedt.sale_hdr.addition_value;

                        if (sedt.sale_hdr.discount_value != null)
                            sca_value = -(decimal)sedt.sale_hdr.discount_value;

                        if (sedt.sale_hdr.addition_percent != null)
                            sca_percent = (decimal)sedt.sale_hdr.addition_percent;

                        if (sedt.sale_hdr.discount_percent != null)
                            sca_percent = -(decimal)sedt.sale_hdr.discount_percent;

                        if (sca_value != 0 || sca_percent != 0)
                        {
                            decimal dsca = sca_value;
                            if (sca_percent != 0)
                                dsca = sca_percent;

                            cmd.Clear();
                            // "%s" marks a percent and "$s" an amount, formatted like row
                            // discounts: a 10 percent discount with decimal_point 2 sends
                            // M-%s000010002.
                            cmd.Add(BaseECR.b_str(((dsca < 0 ? "M-" : "M+") + (sca_percent != 0 ? "%s" : "$s") + string.Format("{0}{1}", (int)(Math.Abs(dsca) * 100), Program.decimal_point).PadLeft(9, '0'))));

                            byte[] b = BaseECR.pack_cmd(cmd);
                            port.Write2(b, 0, b.Length);
                            ecr.WaitForResponse(port);
                        }

                        //prepare payments
                        for (int i = 0; i < sedt.sale_hdr.paid.Length; i++)
                            if (sedt.sale_hdr.paid[i] != null)
                            {
                                // Each non-null entry of paid[] is sent as its own payment. The
                                // index is the payment type, the name comes from
                                // Program.paytype_names at that index padded to 10, and the amount
                                // uses the price format: 20.00 with decimal_point 2 gives
                                // 000020002.
                                cmd.Clear();
                                cmd.Add(BaseECR.b_str("Q" + i.ToString()));//Payment type
                                cmd.Add(BaseECR.b_encode(string.Format("{0}", Program.paytype_names[i]), 10, ' '));//Payment name
                                // amount_scale applies here with the same digit format as the
                                // price.
                                cmd.Add(BaseECR.b_str(string.Format("{0}{1}", (int)(((decimal?)sedt.sale_hdr.paid[i] ?? 0M) * amount_scale), Program.decimal_point).PadLeft(9, '0')));//Amount
                                cmd.Add(BaseECR.b_str("1"));//Print Payment type name

                                byte[] b = BaseECR.pack_cmd(cmd);
                                port.Write2(b, 0, b.Length);
                                ecr.WaitForResponse(port);
                            }

                        // Sales documents end with the fixed tender command after the payments;
                        // reports skip it.
                        if (sedt.doc_type < Program.num_doc_types - 3)
                        {
                            cmd.Clear();
                            cmd.Add(BaseECR.b_str("q0000010000 TOTAL"));//Tender
                            byte[] b = BaseECR.pack_cmd(cmd);
                            port.Write2(b, 0, b.Length);
                            ecr.WaitForResponse(port);
                        }                    

                        //print receipt Barcode
                        if (Program.barcode_support && mi_type_barcode != null
                            && sedt.sale_hdr.barcode != null && sedt.sale_hdr.barcode.Trim().Length > 0)
                        {
                            // Same barcode command as for the rows but with the "hq" prefix,
                            // printed once from the sale header after the tender.
                            cmd.Clear();

                            //EAN-13 is 12
                            int bcode_num_digits = sedt.sale_hdr.barcode.Length;
                            if (bcode_num_digits == 13)
                                bcode_num_digits = 12;

                            string bcode_str = sedt.sale_hdr.barcode.Substring(0, bcode_num_digits);
                            //print barcode with predefined options
                            cmd.Add(BaseECR.b_str(string.Format("hq{0}{1}{2}{3:d03}{4}",
                                barcodetextToolStripMenuItem.Checked ? 1 : 0,
                                barcodeverticalToolStripMenuItem.Checked ? 1 : 0,
                                mi_type_barcode.Name.Substring(0, mi_type_barcode.Name.IndexOf(':')),
                                bcode_num_digits,
                                bcode_str)));

                            byte[] b = BaseECR.pack_cmd(cmd);
                            port.Write2(b, 0, b.Length);
                            ecr.WaitForResponse(port);
                        }

                        //close
                        ecr.SendCommand(port, "z");
                        //gets result
                        try
                        {
                            // After "z", one reply line is read and an empty command is sent, and
                            // only reaching this point returns true. Exceptions here are
                            // swallowed, so a lost connection at close makes the method return
                            // false without an error box.
                            ecr.ReadLineBytes(port);
                            ecr.SendCommand(port, "", false);
                            return true;
                        }
                        catch (Exception) {//device disconnected etc. 
                        }
                        #endregion
                    }
            }
            catch (Exception ecr_err) { Program.Error(ecr_err.Message); }

            // Reached after a caught error or a failed close; upload does not use the result.
            return false;
        }
        #endregion

        #region Buttons
        /// <summary>
        /// The toolbar button only delegates to upload.
        /// </summary>
        private void uploadToolStripButton_Click(object sender, EventArgs e)
        {
            upload();
        }

        /// <summary>
        /// Reads one stored invoice from the register as a list of byte records. The invoice number
        /// comes from the given row of the invoices report. Values of up to six characters get a
        /// leading '-' before going into the "Z{0};0" command, and a null cell leaves the number
        /// empty.
        /// </summary>
        ArrayList load_invoice(int row)
        {
            ArrayList res = new ArrayList();
            using (ECRSerialPort port = get_port())
            {
                object r_inv = this.dataReportInvoices[this.rpt1_invoice.Name, row].Value;
                if (r_inv != null && r_inv.ToString().Length <= 6)
                    r_inv = "-" + r_inv.ToString();
                
                ecr.SendCommand(port, string.Format("Z{0};0", r_inv));
                byte[] b;
                // Lines are read until a short line has '@' at index 7. A line longer than 11
                // bytes keeps b.Length - 10 bytes from index 7, dropping seven leading and three
                // trailing bytes: a 20-byte line yields bytes 7 to 16. The first kept byte is the
                // record type used by the inv_detail helpers. Short lines without '@' are ignored.
                while (true)
                {
                    b = ecr.ReadLineBytes(port);
                    if (b.Length > 11)
                    {
                        byte[] d = new byte[b.Length - 10];
                        for (int i = 0; i < d.Length; i++)
                            d[i] = b[i + 7];

                        res.Add(d);
                    }
                    else if (b[7] == '@')//X 0H 00 @ (40) 20 19 03 20 15 22 07 79<
                    {
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns len bytes from offset start of the first record whose type byte equals type, or
        /// null if none matches. With skip above 0 no record qualifies and the result is null;
        /// prepare_invoice passes 0. start + len must lie inside the matched record.
        /// </summary>
        byte[] inv_detail(ArrayList inv, byte type, int skip, int start, int len)
        {
            byte[] result = new byte[len];
            for (int i = 0; i < inv.Count; i++)
            {
                byte[] b = (byte[])inv[i];
                if (b.Length > 0 && b[0] == type)
                    if (skip <= 0)
                    {
                        for (int j = 0; j < len; j++)
                            result[j] = b[j + start];

                        return result;
                    }
            }

            return null;
        }

        byte[] inv_detail(ArrayList inv, byte type, int skip, int field)
        {
            return null;
        }

        /// <summary>
        /// Returns field number field of a record; fields are separated by ';' (byte 59) and
        /// counted from index 1, after the type byte. For a record type,'1','2',';','3', field 0
        /// gives "12" and field 1 gives "3". With last_field set, ';' no longer ends the field and
        /// everything to the end is returned. Null means the record has fewer fields.
        /// </summary>
        byte[] inv_detail(byte[] b, int field, bool last_field = false)
        {
            int bptr = 1;
            //skip to field
            for (; bptr < b.Length && field > 0; bptr++)
                if (b[bptr] == 59)
                    field--;

            // bptr now sits on the first byte of the wanted field, or at the end of the record
            // when there are too few separators.
            if (bptr < b.Length)
            {
                int bend = 0;
                for (; bptr + bend < b.Length && !(b[bptr + bend] == 59 && !last_field); bend++)
                    ;

                byte[] res = new byte[bend];
                for (int i = 0; i < bend; i++)
                    res[i] = b[bptr + i];

                return res;
            }

            return null;
        }

        object[] inv_detail_params(byte[] b, char[] fields, object[] extra)
        {
            object[] res = new object[fields.Length];
            int bstart = 1;
            int l;
            for (int i = 0; i < fields.Length; bstart += l + 1, i++)
            {
                l = 0;
                for (; bstart + l < b.Length && !(b[bstart + l] == 59 && fields[i] != 'S'); l++)
                    ;

                byte[] bp = new byte[l];
                for (int j = 0; j < l; j++)
                    bp[j] = b[bstart + j];

                switch (fields[i].ToString().ToUpper())
                {
                    case "S":
                        res[i] = HttpUtility.HtmlEncode(BaseECR.str_data(bp));
                        break;
                    case "D":
                        res[i] = BaseECR.dec_data(bp);
                        break;
                    case "I":
                        res[i] = (int)BaseECR.dec_data(bp);
                        break;
                    default:
                        res[i] = null;
                        if (char.IsDigit(fields[i]))
                        {
                            // Setting l to -1 makes the step bstart += l + 1 add zero, so the next
                            // code reads the same field. For the sale codes '0','d',..., p[0] is
                            // the item number from extra while p[1] reads the first field.
                            res[i] = extra[int.Parse(fields[i].ToString())];
                            //copy char for next param
                            l = -1;
                        }
                        break;
                }
            }
            return res;
        }

        int inv_block(int block, ref string html, out string row)
        {
            string b_begin = string.Format("<!--@@{0}.{1}-->\r\n", block, 1);
            string b_end = string.Format("<!--@@{0}.{1}-->\r\n", block, 2);
            int bloc_start = html.IndexOf(b_begin);
            int bloc_end = html.IndexOf(b_end);
            row = "";
            if (bloc_start != -1 && bloc_end != -1)
            {
                row = html.Substring(bloc_start + b_begin.Length, bloc_end - bloc_start - b_begin.Length);
                //cut
                html = html.Remove(bloc_start, bloc_end + b_end.Length - bloc_start);
            }
            return bloc_start;
        }

        void fill_invoice()
        {
            // The invoice row is taken from the grid's current cell.
            prepare_invoice(dataReportInvoices.CurrentCellAddress.Y);
        }

        /// <summary>
        /// Builds an invoice from the device records of a report row. With xml_res it fills the XML
        /// template in invariant culture, returns the text and rethrows errors. Otherwise it fills
        /// a language template in the current culture, shows it in webBrowserInvoice, reports
        /// errors in a box and returns an empty string.
        /// </summary>
        string prepare_invoice(int inv_row, bool xml_res = false)
        {
            try
            {
                CultureInfo cul = xml_res ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
                // load_invoice opens its own port connection, separate from the header download
                // below.
                ArrayList inv = load_invoice(inv_row);
                //get info
                if (company_info.Count == 0)
                {
                    using (ECRDataGrid grid = new ECRDataGrid())
                    {
                        grid.Columns.Add("col_tmp", "tmp");
                        grid.Parent = tabCompanyInfo;
                        EDHeaderRaw hdr = new EDHeaderRaw(grid);
                        using (ECRSerialPort port = get_port())
                        {
                            hdr.DownloadFromECR(port);
                        }
                        for (int row = 0; row < grid.Rows.Count; row++)
                        {
                            byte[] t = (byte[])grid[0, row].Value;
                            if (t != null)
                            {
                                byte[] tt = new byte[t.Length + 1];
                                tt[0] = (byte)(0xf0 + row);
                                t.CopyTo(tt, 1);
                                company_info.Add(tt);
                            }
                        }
                    }
                }
                // Header records are appended to the invoice records so the same type lookups
                // serve both.
                foreach (object c in company_info)
                    inv.Add(c);

                // In HTML mode the invoice view is shown before the template is filled.
                if (!xml_res)
                    show_invoice(true);

                string res = "";
                #region preapre template
                // RO and MD countries use the invoice_ro template, others pick one by
                // Program.lang; an exception from the resource lookup returns an empty string.
                try//resources
                {
                    ResourceManager res_mgr = new ResourceManager(typeof(Properties.Resources));
                    if (xml_res)
                        res = res_mgr.GetString("invoice_xml");
                    else
                        if (Program.is_country(new ecr_country[] { ecr_country.RO, ecr_country.MD }))
                            res = res_mgr.GetString("invoice_ro");
                        else
                            res = res_mgr.GetString("invoice_" + Program.lang);
                }
                catch { return ""; }

                #region ITEMS
                int skp = res.IndexOf("$$");
                while (skp != -1)
                {
                    string[] sp = res.Substring(skp + 2, 10).Split(new char[] { ',', ';', ':' });
                    byte b_type = byte.Parse(sp[0], System.Globalization.NumberStyles.HexNumber);
                    int b_start = int.Parse(sp[1]);
                    int b_len = int.Parse(sp[2]);
                    byte[] b = inv_detail(inv, b_type, 0, b_start, b_len);
                    if (b == null)
                        b = new byte[0];

                    string s = HttpUtility.HtmlEncode(BaseECR.str_data(b));
                    if (s.Trim().Length == 0 && !xml_res)
                        s = "&nbsp;";
                    res = res.Remove(skp, 12).Insert(skp, s);
                    skp = res.IndexOf("$$");
                }
                #endregion

                #region sales
                string inv_item;
                // Block 1 holds one format line per record kind, split on '\n': index 0 is for
                // sales and refunds, 1 for discounts and additions, 2 for payment type names, 3
                // for payments and 4 for the totals line.
                int block_pos_start = inv_block(1, ref res, out inv_item);
                string[] fields = inv_item.Split('\n');

                StringBuilder result = new StringBuilder();
                //add sales
                int i_no = 1;
                // i_no numbers the printed items; sales_amount and sales_amount_base sum the
                // payment records for the totals line.
                decimal sales_amount = 0, sales_amount_base = 0;
                for (int i = 0; i < inv.Count; i++)
                {
                    byte[] b = (byte[])inv[i];
                    // Records of any other type add nothing to this block.
                    switch (b[0])
                    {
                        case 0x11://FSITEM_BIT_SALE
                        case 0x12://FSITEM_BIT_REFUND
                            {
                                // extra supplies the running item number as p[0] and values for
                                // p[9] to p[11], which are overwritten below; i_no advances when
                                // extra is built.
                                object[] extra = new object[] { i_no++, 0, 0, "" };
                                object[] p = inv_detail_params(b, new char[] { '0', 'd', 'd', 'd', 's', 'd', 'i', 's', 'S', '1', '2', '3' }, extra);
                                // Refunds (type 0x12) negate p[1] and p[3], so they subtract in
                                // the invoice.
                                if (b[0] == 0x12)
                                {
                                    p[1] = -(decimal)p[1];
                                    p[3] = -(decimal)p[3];
                                }
                                //VAT
                                p[10] = decimal.Round((decimal)p[3] / (1 + (decimal)p[5] / 100), 4, MidpointRounding.ToEven);
                                // p[10] is the net amount p[3] / (1 + p[5]/100) rounded to four
                                // places, and p[9] is the VAT left over: 119 at rate 19 gives
                                // 100.0000 net and 19.0000 VAT.
                                p[9] = (decimal)p[3] - (decimal)p[10];

                                // A blank VAT class is shown as "0". p[11] is the text of message
                                // inv_code_<p[6]>, falling back to the number itself.
                                if (p[7].ToString().Trim().Length == 0)
                                    p[7] = "0";//VAT Class *
                                p[11] = Program.msg("inv_code_" + p[6].ToString(), Program.lang, p[6].ToString());
                                result.AppendFormat(cul, fields[0], p);
                            }
                            break;
                        case 0x13://FSITEM_BIT_DISCOUNT
                        case 0x14://FSITEM_BIT_ADDITION
                            {
                                object[] extra = new object[] { i_no++, 0, 0, "", 1.000M, "" };
                                // Codes '1' to '5' place extra[1] to extra[5] into p[8] to p[12].
                                // p[8] to p[10] are recomputed below, p[11] stays 1.000, and p[12]
                                // stays empty unless the value is a percent.
                                object[] p = inv_detail_params(b, new char[] { '0', 's', 's', 's', 'd', 'd', 's', 'd', '1', '2', '3', '4', '5' }, extra);
                                
                                string sdet = "inv_discount";
                                sdet += p[1].ToString();
                                // The sign starts at +1, flips when p[1] is "1" and flips again
                                // for type 0x14: p[1] "1" gives -1 on 0x13 and +1 on 0x14. The
                                // message key is inv_discount<p[1]>, with _void appended for 0x14.
                                decimal amount_mul = 1M;
                                if (p[1].ToString() == "1")
                                    amount_mul *= -1;

                                // When p[3] is "1", the line gets no item number and the counter
                                // is given back, so the next item keeps the sequence.
                                if (p[3].ToString() == "1")
                                {
                                    i_no--;
                                    p[0] = xml_res ? "" : "&nbsp;";
                                }

                                if (b[0] == 0x14)
                                {
                                    sdet += "_void";
                                    amount_mul *= -1;
                                }
                                p[4] = (decimal)p[4] * amount_mul;
                                p[5] = (decimal)p[5] * amount_mul;

                                p[10] = Program.msg(sdet);
                                //VAT
                                p[9] = decimal.Round((decimal)p[5] / (1 + (decimal)p[7] / 100), 4, MidpointRounding.ToEven);
                                // Same net and VAT split as for sales, with p[5] as the gross
                                // amount and p[7] as the rate.
                                p[8] = (decimal)p[5] - (decimal)p[9];

                                if (p[2].ToString() == "1")//percent
                                    p[12] = "%";
                                result.AppendFormat(cul, fields[1], p);
                            }
                            break;
                        // Payment type names use a single uppercase S code, so the whole record
                        // after the type byte, semicolons included, becomes one HTML-encoded
                        // string.
                        case 0x19://FSITEM_BIT_PAYMENT_TYPE_NAME
                            {
                                object[] p = inv_detail_params(b, new char[] { 'S' }, null);
                                result.AppendFormat(cul, fields[2], p);
                            }
                            break;
                        case 0x1A://FSITEM_BIT_PAYMENT
                            {
                                //4 Amount g fs_m 999999.99 Received amount in this payment type.
                                //5 Payment Type Number o fs_d1 1 - [payment_num] Contains the number of payment type. 
                                object[] extra = new object[] { 0 };
                                object[] p = inv_detail_params(b, new char[] { 's', 'd', 'd', 'd', '0' }, extra);
                                // Only payments with non-negative p[1] and positive p[3] are
                                // listed. p[4] = p[3] - p[2] is added to sales_amount and p[2] to
                                // sales_amount_base: p[2] 50 and p[3] 60 give p[4] 10.
                                if ((decimal)p[1] >= 0 && (decimal)p[3] > 0)
                                {
                                    p[4] = (decimal)p[3] - (decimal)p[2];
                                    sales_amount += (decimal)p[4];
                                    sales_amount_base += (decimal)p[2];
                                    result.AppendFormat(cul, fields[3], p);
                                }
                            }
                            break;
                    }
                }

                //sales amount
                //fs_m 99999999999.999 Subtotal for all sold items. 
                for (int i = 0; i < inv.Count; i++)
                {
                    byte[] b = (byte[])inv[i];
                    // The totals line uses field 0 of each 0x16 record as subtotal, along with
                    // both payment sums, and is appended after all other rows.
                    if (b[0] == 0x16)//FSITEM_BIT_SALES_AMOUNTS
                    {
                        decimal subtotal = BaseECR.dec_data(inv_detail(b, 0));
                        result.AppendFormat(cul, fields[4], sales_amount, sales_amount_base, subtotal);
                    }
                }

                // Generated rows go where block 1 was cut out; block 2 is then located in the
                // updated text.
                res = res.Insert(block_pos_start, result.ToString());
                #endregion

                #region vat
                // Block 2 is a single format line applied to each tax record (0x17), with its
                // amount and the rest of the record as a string key.
                block_pos_start = inv_block(2, ref res, out inv_item);
                result = new StringBuilder();
                for (int i = 0; i < inv.Count; i++)
                {
                    byte[] b = (byte[])inv[i];
                    if (b[0] == 0x17)//FSITEM_BIT_TAX_ANALYZES
                    {
                        object[] p17 = inv_detail_params(b, new char[] { 'd', 'S' }, null);
                        //search for empty
                        for (int j = 0; j < inv.Count; j++)
                        {
                            byte[] b2 = (byte[])inv[j];
                            if (b2[0] == 0x18)//FSITEM_BIT_VAT_ALL_DATA
                            {
                                object[] p18 = inv_detail_params(b2, new char[] { 'd', 'S' }, null);
                                // For each 0x18 record with the same key, its amount is subtracted
                                // only if no later 0x17 record has that key, so among duplicates
                                // only the last is reduced. For example, 0x17 (30, "A") and 0x18
                                // (5, "A") with no later "A" prints 25.
                                if (p18[1].ToString() == p17[1].ToString())
                                {
                                    bool empt = true;
                                    //search for dup
                                    for (int i2 = i + 1; i2 < inv.Count; i2++)
                                    {
                                        byte[] b3 = (byte[])inv[i2];
                                        if (b3[0] == 0x17)//FSITEM_BIT_TAX_ANALYZES
                                        {
                                            object[] p17_2 = inv_detail_params(b3, new char[] { 'd', 'S' }, null);
                                            if (p18[1].ToString() == p17_2[1].ToString())
                                            {
                                                empt = false;
                                                break;
                                            }
                                        }
                                    }

                                    if (empt)
                                        p17[0] = (decimal)p17[0] - (decimal)p18[0];
                                
                                }
                            }
                        }
                        result.AppendFormat(cul, inv_item, p17);
                    }
                }
                res = res.Insert(block_pos_start, result.ToString());
                #endregion

                // XML mode returns the filled template without touching the browser.
                if (xml_res)
                    return res;
                
                // DocumentText loads asynchronously; DoEvents lets pending messages run before the
                // method returns.
                webBrowserInvoice.DocumentText = res;
                Application.DoEvents();
                #endregion

            }
            catch (Exception e) 
            {
                // In XML mode, errors reach the caller as a new Exception carrying only the
                // message. In HTML mode they are shown, and an empty string is returned.
                if (xml_res)
                    throw new Exception(e.Message);
                
                Program.Error(e.Message);
            }
            return "";
        }
        #endregion

        /// <summary>
        /// Double-clicking any data cell opens the invoice; header cells have index -1 and are
        /// ignored.
        /// </summary>
        private void dataReportInvoices_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)//except header
                fill_invoice();
        }

        private void dataReportInvoices_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A single click opens the invoice only in the rpt1_show column.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && dataReportInvoices.Columns[e.ColumnIndex].Name == rpt1_show.Name)//except header
                fill_invoice();
        }

        private void dataReportInvoices_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && dataReportInvoices.SelectedCells.Count > 0)
            {
                // SuppressKeyPress marks Enter as handled so the grid does not also act on the
                // key.
                e.SuppressKeyPress = true;
                fill_invoice();
            }
        }
    }
}
