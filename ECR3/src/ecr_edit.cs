/*
 * Grid editors for cash-register tables (clients, operators, discounts, and header/footer lines),
 * each a BaseECR subclass that converts between one grid row and one device record. fill_row
 * copies a downloaded record, an ArrayList of fields, into named cells. prepare_upload either
 * appends encoded byte chunks for row r to res, or takes the connection object from res[0] and
 * sends a command itself. DownloadFromECR calls download_data with a command and a field-width
 * array. FixFields picks that array from Program flags (GR_Brivalin, country, model_s03, protocol
 * version), and a row's number on the device is r + RowBase.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using Normevio;

namespace ECR3
{
    #region EDITORS:

    /// <summary>
    /// Client table editor with three record formats: GR_Brivalin slash-separated commands, FP
    /// "RP"/"RR" commands, and the older chunked "l"/"L" records whose layout differs for RO and
    /// MD.
    /// </summary>
    public class EDClients : BaseECR
    {
        /// <summary>
        /// Only the initial choice; FixFields picks the real layout, which also depends on GR_Brivalin
        /// and the protocol, before each download.
        /// </summary>
        private int[] fields = Program.is_country(ecr_country.RO, ecr_country.MD, ecr_country.MD)  ? fields_ro : fields_bg;
        public EDClients(ECRDataGrid data)
            : base(data) { }

        /// <summary>
        /// The grid never holds more rows than Program.num_clients.
        /// </summary>
        public override int MaxRows
        {
            get { return Program.num_clients; }
        }

        public override int RowBase
        {
            // настройки за начален ред от 1 на избрани номенклатури печата клиентите от 1 до 2500, останалите от 0 до 2499
            get
            {
                // Devices in these countries, and GR_Brivalin, number clients from 1; row r is sent
                // as r + RowBase.
                if (Program.is_country(ecr_country.KE, ecr_country.RS, ecr_country.BG, ecr_country.RO, ecr_country.MD, ecr_country.TZ))
                    return 1;
                else if (Program.GR_Brivalin)
                    return 1;
                else
                    return 0;
            }
        }

        public override int InitRows
        {
            get { return -1; }
        }

        /// <summary>
        /// For GR_Brivalin, index 0 is the width of the client number, and indices 1 to 7 are the
        /// widths of name, profession, tax office, person, VAT number, address and citizen card, in
        /// the order prepare_upload sends them. The early return keeps FP_Prot from replacing this
        /// layout.
        /// </summary>
        public override void FixFields()
        {
            if (Program.GR_Brivalin)
            {
                fields = new int[] { 3, 30, 30, 20, 30, 12, 30, 19 };
                return;
            }
            else if (Program.is_country(ecr_country.RO, ecr_country.MD))
                fields = fields_ro;
            else
                fields = fields_bg;
            // Under the FP protocol the shorter fields_bg_fp layout replaces the country choice,
            // including the RO/MD layout picked just above.
            if (FP_Prot)
                fields = fields_bg_fp;
        }

        public override bool FP_Prot
        {
            // True for every model other than s03, and for s03 only when the protocol version is
            // 57.
            get { return !Program.model_s03 || (Program.protocol_version == 57); }
        }

        /// <summary>
        /// Field values start at data[1], in the same order as the width array chosen by FixFields.
        /// </summary>
        public override void fill_row(DataGridViewRow row, ArrayList data)
        {
            if (Program.GR_Brivalin)
            {
                row.Cells["cl_name"].Value = str_data(data[1]);
                row.Cells["cl_profession"].Value = str_data(data[2]);
                row.Cells["cl_tax_office"].Value = str_data(data[3]);
                row.Cells["cl_person"].Value = str_data(data[4]);
                row.Cells["cl_vatnumber"].Value = str_data(data[5]);                
                row.Cells["cl_address"].Value = str_data(data[6]);
                row.Cells["cl_citizen_card"].Value = str_data(data[7]);
            }
            else if (FP_Prot)
            {
                row.Cells["cl_name"].Value = str_data(data[1]);
                row.Cells["cl_person"].Value = str_data(data[2]);
                row.Cells["cl_vatnumber"].Value = str_data(data[3]);
                row.Cells["cl_bulstat"].Value = str_data(data[4]);
                row.Cells["cl_address"].Value = str_data(data[5]);
            }
            else
            {                
                int add = 0;    // в офлайн системите има 2 полета за адрес(улица и град-РО) -> ще отключим индексите с 1
                if (Program.is_country(ecr_country.RO, ecr_country.MD))
                {
                    row.Cells["cl_vatnumber"].Value = str_data(data[1]);
                    row.Cells["cl_name"].Value = str_data(data[2]);
                    row.Cells["cl_address"].Value = str_data(data[3]);
                    row.Cells["cl_bulstat"].Value = str_data(data[4]);
                    row.Cells["cl_person"].Value = str_data(data[5]);
                    row.Cells["cl_text"].Value = str_data(data[6]);
                    row.Cells["cl_text2"].Value = str_data(data[7]);
                    // RO/MD records carry two extra text fields, so discount mode, discount bytes
                    // and turnover move up by two. In fields_ro they sit at indices 8, 9 and 10
                    // (widths 1, num_departments and 11), and in fields_bg at 6, 7 and 8.
                    add = 2;
                }
                else
                {
                    row.Cells["cl_name"].Value = str_data(data[1]);
                    row.Cells["cl_address"].Value = str_data(data[2]);
                    row.Cells["cl_person"].Value = str_data(data[3]);
                    row.Cells["cl_bulstat"].Value = str_data(data[4]);                
                    row.Cells["cl_vatnumber"].Value = str_data(data[5]);

                    if (Program.is_country(ecr_country.RO, ecr_country.MD))
                    {
                        add = 1;
                        row.Cells["cl_text"].Value = str_data(data[6]);
                    }
                }
                row.Cells["cl_discount_mode"].Value = c_data(data[6+add]);
                // One entry per department, because fields[7 + add] is Program.num_departments in
                // both layouts. Departments beyond the received byte array stay 0.
                int[] dsc = new int[fields[7 + add]];
                int count = 0;
                for (int i = 0; i < dsc.Length; i++)
                {
                    byte[] from = (byte[])data[7+add];
                    dsc[i] = 0;
                    if (i < from.Length)
                    {
						// This reverses the encoding in prepare_upload. 0x8C gives 12 and the
						// digit '5' (0x35) gives 5.
						if (from[i] >= 0x80)
                            dsc[i] = from[i] & ~0x80;  
						else
							dsc[i] = from[i] & 0x0F;
                    }
                    if (dsc[i] > 0)
                        count++;
                }
                // The cell shows how many departments have a non-zero discount. The full
                // per-department array is kept in Tag so prepare_upload can send it back.
                row.Cells["cl_discount"].Value = count;
                row.Cells["cl_discount"].Tag = dsc;
                row.Cells["cl_turnover"].Value = dec_data(data[8+add]);
            }
        }

        /// <summary>
        /// In the chunked branch each field is padded with spaces to its width and ended with ";".
        /// Turnover is read by fill_row but is not appended here.
        /// </summary>
        public override void prepare_upload(int r, ArrayList res)
        {
            if (Program.GR_Brivalin)
            {
                // In the GR_Brivalin and FP_Prot branches res[0] holds the connection object, not
                // data to send; the command goes out at once and res is emptied so the caller has
                // nothing left to write.
                ESD esd = (ESD)res[0];
                res.Clear();
                esd.SendCommand(
                String.Format(">/{0}/{1}/{2}/{3}/{4}/{5}/{6}/{7}", (r + RowBase), 
                fix(grid["cl_name", r].Value, fields[1]),
                fix(grid["cl_profession", r].Value, fields[2]),
                fix(grid["cl_tax_office", r].Value, fields[3]), 
                fix(grid["cl_person", r].Value, fields[4]),
                fix(grid["cl_vatnumber", r].Value, fields[5]),
                fix(grid["cl_address", r].Value, fields[6]),
                fix(grid["cl_citizen_card", r].Value, fields[7]))
             );
            }
            else if (FP_Prot)
            {
                FP fp = (FP)res[0];
                res.Clear();
                // A row with both bulstat and name empty sends nothing. Fields go out in the order
                // number, bulstat, name, VAT, address, person, each cut to its fields_bg_fp width
                // (13, 26, 13, 30, 16).
                if ((grid["cl_bulstat", r].FormattedValue.ToString().Length > 0) ||
                    (grid["cl_name", r].FormattedValue.ToString().Length > 0))
                    fp.SendCommand(true, "RP;{0};{1};{2};{3};{4};{5}",
                    (r + RowBase),
                    fix(grid["cl_bulstat", r].Value, fields[4]),
                    fix(grid["cl_name", r].Value, fields[1]),
                    fix(grid["cl_vatnumber", r].Value, fields[3]),
                    fix(grid["cl_address", r].Value, fields[5]),
                    fix(grid["cl_person", r].Value, fields[2]));
            }
            else
            {                
                // The record number is zero-padded to fields[0] digits. With r = 4 and RowBase 1
                // this gives "l0005;".
                res.Add(b_str(String.Format("l{0};", (r + RowBase).ToString().PadLeft(fields[0], '0'))));
                if (Program.is_country(ecr_country.RO, ecr_country.MD))
                {
                    res.Add(b_encode(grid["cl_vatnumber", r].Value, fields[1], ' ', ";"));
                    res.Add(b_encode(grid["cl_name", r].Value, fields[2], ' ', ";"));
                    res.Add(b_encode(grid["cl_address", r].Value, fields[3], ' ', ";"));
                    res.Add(b_encode(grid["cl_bulstat", r].Value, fields[4], ' ', ";"));
                    res.Add(b_encode(grid["cl_person", r].Value, fields[5], ' ', ";"));
                    res.Add(b_encode(grid["cl_text", r].Value, fields[6], ' ', ";"));
                    res.Add(b_encode(grid["cl_text2", r].Value, fields[7], ' ', ";"));
                }
                else
                {
                    res.Add(b_encode(grid["cl_name", r].Value, fields[1], ' ', ";"));
                    res.Add(b_encode(grid["cl_address", r].Value, fields[2], ' ', ";"));
                    res.Add(b_encode(grid["cl_person", r].Value, fields[3], ' ', ";"));
                    res.Add(b_encode(grid["cl_bulstat", r].Value, fields[4], ' ', ";"));                    
                    res.Add(b_encode(grid["cl_vatnumber", r].Value, fields[5], ' ', ";"));

                    if (Program.is_country(ecr_country.RO, ecr_country.MD))
                    {
                        res.Add(b_encode(grid["cl_text", r].Value, fields[6], ' ', ";"));
                    }
                }
                res.Add(b_str(grid["cl_discount_mode", r].Value.ToString() + ";"));
                int[] dsc;
                // A row with no Tag, because it was never downloaded or given discounts, sends
                // num_departments zeros, each encoded as '0'.
                if (grid["cl_discount", r].Tag != null)
                    dsc = (int[])grid["cl_discount", r].Tag;
                else
                    dsc = new int[Program.num_departments];
                byte[] tmp = new byte[dsc.Length];
                for (int i = 0; i < tmp.Length; i++)
                    tmp[i] = (byte)((dsc[i] > 9 ? (dsc[i] + 0x80) : (dsc[i] + 0x30)));
                res.Add(tmp);
            }
        }

        public override void DownloadFromECR(ECRSerialPort p)
        {
            // The widths must match the current settings before download_data splits the reply, so
            // the layout is refreshed first.
            FixFields();
            if (Program.GR_Brivalin)
                download_data(p, "</{1}", this.fields, -3);
            else if (FP_Prot)
                download_data(p, "RR;", this.fields, Program.is_country(ecr_country.RO, ecr_country.KE) ? -3 : -4);
            else
                download_data(p, "L", this.fields, 4);
        }

        /// <summary>
        /// Widths, in order: client number 4, name 26, address 30, person 16, bulstat 13, VAT 13,
        /// discount mode 1, one byte per department, turnover 11. The department count is read
        /// once, when the class is initialized.
        /// </summary>
        static int[] fields_bg = new int[] { 4, 26, 30, 16, 13, 13, 1, Program.num_departments, 11 };
        /// <summary>
        /// Widths, in order: number 4, VAT 15, name 30, address 30, bulstat 20, person 20, text 20,
        /// text2 20, discount mode 1, department bytes, turnover 11.
        /// </summary>
        static int[] fields_ro = new int[] { 4, 15, 30, 30, 20, 20, 20, 20, 1, Program.num_departments, 11 };
        static int[] fields_bg_fp = new int[] { 4, 26, 16, 13, 13, 30 };
        static int[] fields_et_fp = new int[] { 4, 10, 18, 18, 18, 18};
        static int[] fields_am = new int[] { 4, 26, 16, 12, 12, 30 };
        static int[] fields_pa = new int[] { 4, 32, 32, 32, 20 };
        static int[] fields_ke = new int[] { 1, 3, 14, 30, 30, 30, 30, 30, 11, 11 };
        static int[] fields_tz = new int[] { 4, 10, 30, 30, 30, 30 };
        static int[] fields_lt = new int[] { 4, 26, 16, 30, 20, 20 };
        static int[] fields_rs = new int[] { 4, 13, 18, 18, 18, 18 };
    }

    /// <summary>
    /// Operator table editor: name only on s03 models, name and password over FP, and name,
    /// password and a fixed extra field for GR_Brivalin.
    /// </summary>
    public class EDOper : BaseECR
    {
        private int[] fields = fields_ecr;
        public EDOper(ECRDataGrid data)
            : base(data) { }

        public override void FixFields()
        {
            // Here name is at index 0 (20) and password at index 1 (6). fill_row reads data[0] and
            // data[1], so the record has no number field.
            if (Program.GR_Brivalin)
                fields = new int[] { 20, 6, 8 };
            else
            {
                fields = fields_ecr;
                if (!Program.model_s03)
                    fields = fields_fp;
                // This last assignment always wins, so in the non-GR_Brivalin case the layout is { 2,
                // 20, 4 } whatever the model; index 1 is the name width and 2 the password width.
                fields = new int[] { 2, 20, 4 };
            }
        }
        public override int MaxRows
        {
            get { return Program.num_oper; }
        }

        public override bool FP_Prot
        {
            get { return !Program.model_s03; }
        }

        /// <summary>
        /// The s03 record has only a name. In the FP branch a five-character password ending in ';'
        /// loses that character, so "1234;" shows as "1234".
        /// </summary>
        public override void fill_row(DataGridViewRow row, ArrayList data)
        {
            if (Program.GR_Brivalin)
            {
                row.Cells["op_name"].Value = str_data(data[0]);
                row.Cells["op_password"].Value = str_data(data[1]);
            }
            else if (Program.model_s03)
                row.Cells["op_name"].Value = str_data(data[1]);
            else
            {
                row.Cells["op_name"].Value = str_data(data[1]);
                string s = str_data(data[2]);
                if (s.Length == 5 && s[4] == ';')
                    s = s.Substring(0, 4);
                row.Cells["op_password"].Value = s;
            }
        }

        public override void prepare_upload(int r, ArrayList res)
        {
            if (Program.GR_Brivalin)
            {
                ESD esd = (ESD)res[0];
                res.Clear();
                string pass = "11111111";
                esd.SendCommand(
                    String.Format("C/{0}/{1}/{2}/{3}", (r + RowBase),
                    fix(grid["op_name", r].Value, fields[0]),
                    fix(grid["op_password", r].Value, fields[1]), 
                    pass)
                 );
            }
            else if (Program.model_s03)
            {
                // The s03 chunk is the operator number written after 'o', then the name
                // space-padded to 20 characters with no terminator.
                res.Add(b_byte1('o', r + RowBase));
                res.Add(b_encode(grid["op_name", r].Value, fields[1], ' ', ""));
            }
            else
            {
                FP fp = (FP)res[0];
                res.Clear();
                // Number, name cut to 20 characters, and password cut to 4.
                fp.SendCommand(true, "J{0};{1};{2}", (r + RowBase), fix(grid["op_name", r].Value,  fields[1]), fix(grid["op_password", r].Value,  fields[2]));
            }
        }

        public override void DownloadFromECR(ECRSerialPort p)
        {
            // FixFields runs first so the widths match the current model before the reply is
            // parsed.
            FixFields();
            if (Program.GR_Brivalin)
                download_data(p, "c/{1}", this.fields, -1);
            else
                download_data(p, "O", this.fields, 1);
        }

        /// <summary>
        /// Initial layout used until FixFields runs.
        /// </summary>
        static int[] fields_ecr = new int[] { 2, 20 };
        static int[] fields_fp = new int[] { 2, 20, 4 };
        static int[] fields_pl = new int[] { 2, 20, 6, 1, 1, 1, 1, 1, 1, 1 };
        
    }

    public class EDDiscount : BaseECR
    {
        /// <summary>
        /// Widths: discount number 2, add flag 1, percent flag 1, value 9.
        /// </summary>
        int[] fields = new int[] { 2, 1, 1, 9 };

        public EDDiscount(ECRDataGrid data)
            : base(data)
        { }

        public override int MaxRows
        {
            get { return Program.num_discounts; }
        }
        public override void fill_row(DataGridViewRow row, ArrayList data)
        {
            row.Cells["dsc_value"].Value = dec_data(data[3]);
            // A flag byte counts as set when c_data returns a value above zero.
            row.Cells["dsc_perc"].Value = (c_data(data[2]) > 0);
            row.Cells["dsc_add"].Value = (c_data(data[1]) > 0);
        }

        public override void prepare_upload(int r, ArrayList res)
        {
            // e00, add, perc, value        
            res.Add(b_str(String.Format("e{0};", (r + RowBase).ToString().PadLeft(fields[0], '0'))));
            res.Add(b_flag(grid["dsc_add", r].Value));
            res.Add(b_flag(grid["dsc_perc", r].Value));
            // The value is formatted with the grid column's display format under
            // Program.fmt_pc_num, then left-padded with '0' to 9 characters. A five-character
            // result gets four leading zeros.
            res.Add(b_str(String.Format(Program.fmt_pc_num, "{0:" + grid.Columns["dsc_value"].DefaultCellStyle.Format + "}", grid["dsc_value", r].Value).PadLeft(fields[3], '0')));            
        }

        public override void DownloadFromECR(ECRSerialPort p)
        {
            download_data(p, "E", this.fields, 2);
        }        
    }

    /// <summary>
    /// Editor for header and footer lines plus three extra text rows (greeting, storno, customer
    /// receipt). Each row is sent on its own through FP commands, and loading and saving are
    /// disabled.
    /// </summary>
    public class EDHeader2 : BaseECR
    {
        /// <summary>
        /// Static, so FixFields changes the widths for every EDHeader2 instance. Index 1 is the
        /// line length plus 2, and fill_row takes those 2 back off.
        /// </summary>
        static int[] fields = new int[] { 1, 32 };
        public EDHeader2(ECRDataGrid data)
            : base(data) { }

        public override void FixFields()
        {
            fields[1] = Program.hdr_length + 2;
        }

        static string[] other = { "hdr_greeting", "hdr_storno" , "hdr_cust_rcpt"};

        /// <summary>
        /// Builds the row titles. Fiscal headers are numbered from 1, extended headers continue the
        /// count, footers restart at 1, and then come the three fixed titles. With 2 fiscal
        /// headers, 10 in all and 3 footers, that is fisc 1–2, ext 3–7, ftr 1–3, and the three
        /// extras: num_all_headers + 3 titles, matching MaxRows.
        /// </summary>
        public static void translate(ArrayList a)
        {
            a.Clear();
            for (int i = 0; i < Program.num_fisc_headers; i++)
                a.Add(String.Format(Program.msg("hdr_fisc", Program.lang, "hdr_fisc {0}"), i + 1));
            for (int i = Program.num_fisc_headers; i < Program.num_all_headers - Program.num_footers; i++)
                a.Add(String.Format(Program.msg("hdr_ext", Program.lang, "hdr_ext {0}"), i + 1));
            for (int i = 0; i < Program.num_footers; i++)
                a.Add(String.Format(Program.msg("hdr_ftr", Program.lang, "hdr_ftr {0}"), i + 1));
            foreach (string s in other)                
                a.Add(Program.msg(s, Program.lang, s));
        }

        public override void ClearTable(int skip)
        {
            base.ClearTable(skip);
            // The titles are rebuilt after clearing so they follow the current Program.lang.
            translate(grid.rowTitle);
        }

        public override void fill_row(DataGridViewRow row, ArrayList data)
        {
            string s = str_data(data[1]);
            if (row.Index < Program.num_all_headers)
                s = s.Substring(2);                                 // Без nHeadLine, след '@' е longHeadLine[2]
            else
            {
                // Extra rows past the headers lose their last character and trailing blanks.
                s = s.Substring(0, s.Length - 1).TrimEnd();         // Без '\0', премахваме крайните интервали!
            }
            int align = (int)AlignTypes.Left;
            // The greeting row's cell is limited to 20 characters, and that limit stays on the
            // cell.
            if (row.Index == Program.num_all_headers)
                ((DataGridViewTextBoxCell)row.Cells["hdr2_text"]).MaxInputLength = 20;
            int len = ((DataGridViewTextBoxCell)row.Cells["hdr2_text"]).MaxInputLength;
            if (len > fields[1] - 2)
                len = fields[1] - 2;
            // cnt is half the free space around the trimmed text. With len 32 and "HELLO" (5
            // characters), cnt = (33 - 5) >> 1 = 14.
            int cnt = (len + 1 - s.Trim().Length) >> 1;
            // The row counts as centered when its surrounding blanks are within one of cnt.
            // Fourteen leading spaces before "HELLO" give a difference of 0, which is Center.
            // "HELLO" with no spaces gives a difference of 14, which is Left.
            if ((cnt > 0) && (Math.Abs(s.Length - s.Trim().Length - cnt) < 2) && (s.Length > 0))
                align = (int)AlignTypes.Center;
            row.Cells["hdr2_align"].Value = align;
            row.Cells["hdr2_text"].Value = s;
        }

        /// <summary>
        /// Maps a row to its read command. With 10 lines in all and 3 footers, row 6 gives "iH;7"
        /// and row 7 gives "iF;1" (7 + 1 + 3 - 10). The three extra rows map to iD, iS and iI, and
        /// any later row gives "".
        /// </summary>
        public override string ZfpCmd(int line)
        {
            if (line < Program.num_all_headers - Program.num_footers)
                return String.Format("iH;{0}", line + 1);
            else if (line < Program.num_all_headers)
                return String.Format("iF;{0}", line + 1 + Program.num_footers - Program.num_all_headers);
            else
            {
                string[] zf = { "iD", "iS", "iI" };
                if (line < Program.num_all_headers + zf.Length)
                    return zf[line - Program.num_all_headers];
                else
                    return "";
            }
        }

        public override void prepare_upload(int r, ArrayList res)
        {
            // The extra-row commands use only {1}, the text. The row number is still passed but
            // does not appear in the command.
            string[] cmd = { "ID;{1}", "IS;{1}", "II;{1}"};
            FP fp = (FP)res[0];
            res.Clear();
            string s = "IH;{0};{1}";
            int add = 1;
            if ((r >= Program.num_all_headers - Program.num_footers) && (r < Program.num_all_headers))
            {
                s = "IF;{0};{1}";
                // IF is numbered within the footers from 1, as ZfpCmd reads them.
                add = 1 + Program.num_footers - Program.num_all_headers;
            }
            if (r >= Program.num_all_headers)
            {
                // Rows past the three extras return without sending anything, but res has already
                // been emptied.
                if (r - Program.num_all_headers >= cmd.Length)
                    return;
                s = cmd[r - Program.num_all_headers];
            }
            // The text is cut to the cell's MaxInputLength and encoded with the connection's
            // TextEncoding before it is sent.
            fp.SendCommand(true, fp.TextEncoding.GetBytes(
                String.Format(s, (r + add),
                fix(grid["hdr2_text", r].Value,
                ((DataGridViewTextBoxCell)grid["hdr2_text", r]).MaxInputLength))
                ));
        }

        public override bool CanLoad
        {
            get { return false; }
        }

        public override bool CanSave
        {
            get { return false; }
        }

        public override int MaxRows
        {
            // Header and footer lines plus the three extra rows named in translate.
            get { return Program.num_all_headers + 3; }
        }

        public override bool FP_Prot
        {
            get { return true; }
        }

        public override void DownloadFromECR(ECRSerialPort p)
        {
            // The command string is empty, and the widths come from the shared static fields.
            download_data(p, "", fields, -1);
        }
    }
    #endregion
}
