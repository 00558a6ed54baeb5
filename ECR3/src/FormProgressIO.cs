/*
 * Runs a modal progress dialog that moves table rows between a register on a serial port and a
 * grid: it either reads rows into data or writes grid rows out, depending on the constructor flag.
 * The caller must set the public fields (port, command template, field lengths, index width, table
 * object, protocol flag) before showing it, because the work starts from the Shown handler. Rows
 * travel over one of three paths: plain ecr commands on the port, an FP session, or an ESD session
 * when Program.GR_Brivalin is set. Both loops call Application.DoEvents so a Cancel click can set
 * _close, which the loops check to stop early. Each path ends by closing the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
#pragma warning disable 0184
namespace ECR3
{
	public class FormProgressIO : Form
	{
		/// <summary>
		/// Rows read by download, one ArrayList per row, holding byte-array fields cut as
		/// res_fields describes; the plain path stores one raw block instead when byte 7 of the
		/// reply is below a space.
		/// </summary>
		public ArrayList data;
		public ECRSerialPort p;
        public string ecr_cmd;
        /// <summary>
        /// Byte length of each reply field in order; in the FP and ESD paths -1 means take
        /// everything up to the next separator (';' for FP, '/' for ESD).
        /// </summary>
        public int[] res_fields;
        /// <summary>
        /// Width the row index is zero-padded to in each command. In the plain path 0 means ecr_cmd
        /// is sent once and rows stream back; in the FP path 0 just leaves the index unpadded.
        /// </summary>
        public int fmt_no;
        public BaseECR ed;
        public bool fp_protocol = false;
        public Normevio.FP fp;
        public Normevio.ESD esd;
        private bool download_from_ecr;
		/// <summary>
		/// Set by the Cancel button; the loops finish the current row and then stop.
		/// </summary>
		private bool _close = false;
        /// <summary>
        /// Message key for the row counter label, picked in the constructor.
        /// </summary>
        string fmt_rows;
        private System.ComponentModel.IContainer components = null;
        private Button buttonCancel;
        private Label labelRead;
        public ProgressBar progressBar1;


		/// <summary>
		/// true reads from the register, false uploads the grid; the flag also picks the counter
		/// label's message key, shown at 0 before translation runs.
		/// </summary>
		public FormProgressIO(bool download)
		{
			InitializeComponent();
            
            download_from_ecr = download;
            fmt_rows = download ? "rows_read" : "rows_programmed";
            update_rows(0);
            Program.TranslateForm(this);
        }

        private void update_rows(int v)
        {
            // Formats the count v into the translated message chosen in the constructor.
            labelRead.Text = string.Format(Program.msg(fmt_rows), v);
        }

        /// <summary>
        /// Joins byte arrays with ';' between them, skipping the separator when the bytes already
        /// written end in ';'; for example "ab" and "cd" become "ab;cd", five bytes.
        /// </summary>
        private byte[] collect_res(params object[] ar)
        {
            int l = 0;
            foreach (byte[] b in ar)
            {
                l += b.Length;
            }
            byte[] res = new byte[l + ar.Length - 1];
            int c = 0;
            foreach (byte[] b in ar)
            {
                if (c > 0 && res[c - 1] != ';')
                {
                    res[c++] = (byte)';';
                }
                Array.Copy(b, 0, res, c, b.Length);
                c += b.Length;
            }
            return res;
        }

		private void download()
		{
			bool wait_for_ENQ = true;
            
            data = new ArrayList();
			
			// With fmt_no 0 the command is sent once here, before any FP or ESD session is opened,
			// and the plain branch below sends no per-row command.
			if (fmt_no == 0)
				ecr.SendCommand(p, ecr_cmd, true);
			
			// An unknown row count (InitRows -1 with a single command) shows a marquee; otherwise
			// Maximum is MaxRows-1 because Value is later set to the zero-based row index.
			if (ed.InitRows == -1 && fmt_no == 0)
				progressBar1.Style = ProgressBarStyle.Marquee;
			else
				progressBar1.Maximum = ed.MaxRows > 0 ? ed.MaxRows - 1 : 0;

			Application.DoEvents();

            if (Program.GR_Brivalin)
            {
                esd = new Normevio.ESD();
                esd.OpenPort(p);
            }
            else if (fp_protocol)
            {
                fp = new Normevio.FP();
                ecr.set_country(fp);
                fp.OpenPort(p);
            }
            int skip = 0;
            // For the items table a positive article limit caps the bar; the FP loop also stops at
            // that limit.
            if (ed.GetType() == typeof(EDItems) && Program.num_articles_limit > 0 && progressBar1.Maximum >= Program.num_articles_limit)
            {
                progressBar1.Maximum = Program.num_articles_limit - 1;
            }
            int ii = 0;
            int last_update = 0; 
            // && binds tighter than ||, so with InitRows -1 the loop runs to MaxRows, and
            // otherwise to InitRows, because ii < -1 is never true.
            for (; ed.InitRows == -1 && ii < ed.MaxRows || ii < ed.InitRows; ii++)
			{
                if (fp_protocol)
                {
                    // RowBase shifts the index put in the command; with RowBase 1 the first row is
                    // requested as 1.
                    int i = ii + ed.RowBase;
                    byte[] res = null;
                    if (ed.GetType() == typeof(EDItems) && Program.num_articles_limit > 0 && ii >= Program.num_articles_limit)
                        break;
                    if (Program.GR_Brivalin)
                    {
                        // {0} receives the zero-based position and {1} the RowBase-adjusted index.
                        res = esd.SendCommand(Normevio.ESD.TextEncoding.GetBytes(string.Format(ecr_cmd, ii, i)));
                    }
                    else
                        if (ecr_cmd.Length == 0) // zfp_pr_setting
                        {// read rows from dynamic command
                            // An empty command from ZfpCmd ends the download.
                            string s = ed.ZfpCmd(ii);
                            if (s.Length == 0)
                                break;
                            res = fp.SendCommand(true, "{0}", s);
                        }
                        else if (fmt_no == 1 && i > 9 && ecr_cmd == "i" && Program.not_country(
                            ecr_country.MK, ecr_country.KO, ecr_country.GR, ecr_country.RO,                         
                            ecr_country.MD, ecr_country.BD, ecr_country.LT, ecr_country.GE, 
                            ecr_country.PL, ecr_country.KE))
                            res = fp.SendCommand(true, new byte[] { (byte)ecr_cmd[0], (byte)(0x30 + i) }); // from 10 to 31
                        else
                        {
                            string s;
                            // A one-character command, or one with no placeholder that ends in
                            // ';', gets the padded index appended: "k" with fmt_no 3 and i 5 gives
                            // "k005". Otherwise ecr_cmd is itself the format string. The case just
                            // above sends indices over 9 as the single byte 0x30+i, so i 12 gives
                            // 0x3C.
                            s = string.Format((ecr_cmd.Length == 1 || (ecr_cmd.IndexOf('{') == -1 && ecr_cmd.EndsWith(";"))) ? "{0}{1}" : ecr_cmd, ecr_cmd, i.ToString().PadLeft(fmt_no, '0'));
                            res = fp.SendCommand(true, s);
                            // A reply starting "iF" loses its first two bytes before parsing.
                            if (res.Length > 3 && res[0] == 'i' && res[1] == 'F' && Program.not_country(ecr_country.PL, ecr_country.KE))
                            {
                                byte[] res2 = res;
                                res = new byte[res2.Length - 2];
                                Array.Copy(res2, res2.Length - res.Length, res, 0, res.Length);
                            }
                            // magicka za NK RO Bugaria.....
                            if (Program.is_country(ecr_country.RO, ecr_country.MD, ecr_country.BG, ecr_country.CU) && s.StartsWith("k") && s.EndsWith(";1"))
                            {
                                // For these countries a "k...;1" row gets extra data merged in.
                                // RO, BG and CU rebuild it from a second query; MD joins three
                                // queries.
                                if (Program.is_country(ecr_country.RO, ecr_country.BG, ecr_country.CU))
                                {
                                    // This ';"' reply replaces the ';1' reply as the row's data.
                                    byte[] res2 = fp.SendCommand(true, s.Replace(";1", ";\""));
                                    // Byte 56 is a flag byte. Its low two bits are written back as
                                    // a digit, and bits 2, 3 and 4 feed the appended text.
                                    byte p3 = res2[56];
                                    res2[56] = (byte)((p3 & 3) + (byte)'0');
                                    string[] ar2 = fp.TextEncoding.GetString(res2).Substring(44).Split(';');
                                    // q ends up just past the separator of the tenth ';' field
                                    // counted from offset 44, where the rebuilt tail begins.
                                    int q = 44;
                                    for (int j = 0; j < 10; j++)
                                        q += ar2[j].Length + 1;
                                    // Fields 12 and 11 are placed after ";3;" and ";2;"
                                    // respectively. For p3 0x16, byte 56 becomes '2', the first
                                    // value is 1 and the last is (5 & 3) = 1.
                                    string new_resp = string.Format("{0};k99999;3;{1};k99999;2;{2};{3}"
                                        , (p3 & 0x10) == 0 ? 0 : 1                                        
                                        , ar2[11]
                                        , ar2[10]
                                        , (p3>>2)&3
                                        );
                                    // The row becomes the first q reply bytes followed by
                                    // new_resp.
                                    byte[] tn = new byte[q+new_resp.Length];
                                    int m = 0;
                                    Array.Copy(res2, 0, tn, m, q);
                                    m += q;
                                    Array.Copy(fp.TextEncoding.GetBytes(new_resp), 0, tn, m, new_resp.Length);
                                    res = tn;
                                }
                                else 
                                {
                                    // A ten-field reply gets ";0;       0.00" appended so it has
                                    // the same field count as the newer layout.
                                    if (fp.TextEncoding.GetString(res).Substring(44).Split(';').Length == 10)
                                    {// add additional to old format
                                        string add_info = ";0;       0.00";
                                        byte[] ab2 = fp.TextEncoding.GetBytes(add_info);
                                        byte[] ab3 = new byte[res.Length + add_info.Length];
                                        Array.Copy(res, 0, ab3, 0, res.Length);
                                        Array.Copy(ab2, 0, ab3, res.Length, ab2.Length);
                                        res = ab3;
                                    }
                                    // The ';2' and ';3' variants of the same row are fetched as
                                    // well.
                                    byte[] res2 = fp.SendCommand(true, s.Replace(";1", ";2"));
                                    byte[] res3 = fp.SendCommand(true, s.Replace(";1", ";3"));
                                    int pp = 2;
                                    // Layout is res;res3;res2, with pp counting the two
                                    // separators. The ';3' reply deliberately comes before ';2'.
                                    byte[] bb = new byte[res.Length + res2.Length + res3.Length + pp];
                                    int n = 0;
                                    Array.Copy(res, 0, bb, n, res.Length);
                                    n += res.Length;
                                    bb[n++] = (byte)';';
                                    Array.Copy(res3, 0, bb, n, res3.Length);
                                    n += res3.Length;
                                    bb[n++] = (byte)';';
                                    Array.Copy(res2, 0, bb, n, res2.Length);
                                    res = bb;
                                }
                            }
                        }
                    // Cuts the reply into fields per res_fields; the resulting list is one row in
                    // data.
                    ArrayList l = new ArrayList();
                    if (Program.GR_Brivalin)
                    {
                        // ESD fields start at offset 0 separated by '/'. "AB/CDE" with {2,-1}
                        // gives "AB" then "CDE".
                        int off = 0;
                        int f = 0;
                        while (f < res_fields.Length)
                        {
                            int fl = res_fields[f];
                            int old_off = off;
                            if (fl == -1)
                            {// read rest
                                fl = 0;
                                while (off < res.Length && res[off] != '/')
                                {
                                    fl++;
                                    off += 1;
                                }
                            }
                            else
                                off = old_off + fl;
                            // A field must be followed by '/' or the end of the reply, otherwise
                            // the whole download fails.
                            if (old_off + fl > res.Length || old_off + fl < res.Length && res[old_off + fl] != '/')
                            {
                                throw new Normevio.ESDException(Normevio.ESDError.BAD_RESPONSE);
                            }
                            byte[] b = new byte[fl];
                            Array.Copy(res, old_off, b, 0, fl);
                            l.Add(b);
                            f++;
                            off += 1;
                        }
                    }
                    else
                    {
                        int off = 0;
                        int f = 0; 
                        // FP fields start at offset 1, skipping the first reply byte. "x12;abc"
                        // with {3,-1} gives "12" (shortened below), then "abc".
                        for (off = 1; f < res_fields.Length; f++)
                        {
                            int fl = res_fields[f];
                            if (fl == -1)
                            {// read rest
                                int k = off;
                                fl = 0;
                                while (k < res.Length && res[k] != ';')
                                {
                                    fl++;
                                    k += 1;
                                }
                            }
                            // When the first fixed field's last byte is ';', the field is one byte
                            // shorter than declared, except for the "i" command.
                            if (f == 0 && off + fl - 1 < res.Length && res[off + fl - 1] == ';' && ecr_cmd != "i")
                            {
                                fl--;
                            }
                            byte[] b = new byte[fl];
                            // Bytes past the reply's end stay zero, so short replies give
                            // zero-padded fields.
                            for (int k = 0; k < b.Length && off + k < res.Length; k++)
                            {
                                b[k] = res[off + k];
                            }
                            off += b.Length + 1;
                            l.Add(b);
                        }
                    }
                    data.Add(l);
                    // Large tables update the label only when the shown count changes.
                    if (ed.MaxRows < 200)
						update_rows( ii + 1 - skip);
					else if (last_update != (ii + 1 - skip))
					{
						update_rows(ii + 1 - skip);
						last_update = (ii + 1 - skip);
					}

					if (progressBar1.Style != ProgressBarStyle.Marquee)
						progressBar1.Value = ii;
					
					// Cancel stops after this row is stored.
					if (_close)
					{
						wait_for_ENQ = false;
						break;
					}
					
					Application.DoEvents();
				}
				else 
				{
                    if (fmt_no > 0)
                    {
                        int i = ii + ed.RowBase;
                        if (fmt_no == 1 && i > 9)
                            ecr.SendCommand(p, new byte[] { (byte)ecr_cmd[0], (byte)(0x80 + i) }, true); // from 10 to 31
                        else
                            ecr.SendCommand(p, string.Format("{0}{1}", ecr_cmd, i.ToString().PadLeft(fmt_no, '0')), true);
                    }

					byte[] res = ecr.ReadLineBytes(p);
					
					if (ed.MaxRows < 200)
						update_rows(ii + 1 - skip);
					else if (last_update != (ii + 1 - skip))
					{
						update_rows(ii + 1 - skip);
						last_update = (ii + 1 - skip);
					}
					
					if (progressBar1.Style != ProgressBarStyle.Marquee)
						progressBar1.Value = ii;
					
					Application.DoEvents();

					// 1 - read header, footer, item, group, oper (bacause read only one with read_new, read_next)
					if (res.Length > res_fields.Length + 10)
					{
						// A reply longer than res_fields.Length+10 is a data row. A shorter one is
						// either the '@' marker handled below or is ignored.
						ArrayList l = new ArrayList();
						// A data row re-arms the '@' check.
						wait_for_ENQ = false;
						// Bytes from 7 upward that are printable mean fixed fields starting at
						// offset 8.
						if (res[7] >= ' ')
						{
							{
								int off = 0;
								int f = 0;
								for (off = 8; f < res_fields.Length; f++)
								{
									int fl = res_fields[f];
									// For "W" replies, a field that runs past the end is read as 4
									// bytes unless exactly two fields are expected.
									if (ecr_cmd == "W" && off + fl >= res.Length && res_fields.Length != 2)// za da obhvane i chtenet na tryskaneto s 5 polq i empty podpis i parola
										fl = 4;
									byte[] b = new byte[fl]; 
									// The last three reply bytes are never copied into a field.
									for (int k = 0; k < b.Length && off + k < res.Length - 3; k++)
									{
										b[k] = res[off + k];
									}
									off += b.Length + 1;
									l.Add(b);
								}
							}	
						}
						else
						{
							// Otherwise bytes 7 to Length-5 form one field; a 20-byte reply gives
							// 9 bytes.
							byte[] b = new byte[res.Length - 7 - 4];
							for (int k = 0; k < b.Length; k++)
							{
								b[k] = res[k + 7];
							}
							l.Add(b);
						}
						data.Add(l);


						if (!_close)
						{
							// With a single command the register waits for send_check(6) before
							// the next row. With indexed commands the loop just sends the next
							// index.
							if (fmt_no == 0)
								ecr.send_check(p, 6);
							else
								continue;	// predvid 99 reda
						}
						else
						{
							// On cancel a streamed read is answered with send_check(21) instead.
							if (fmt_no == 0)
								ecr.send_check(p, 21);
							
							break;
						}
					}
					else if (res[7] == '@')
					{	// skip
						// '@' rows count in skip, which is subtracted from the shown count. An '@'
						// as the first reply, or straight after another '@', ends the download.
						skip++;
						if (wait_for_ENQ)
							break;
						else
							wait_for_ENQ = true;
					}
				}
			}
            
			Close();
		}




		/// <summary>
		/// Sends the selected grid rows, or all of them, up to MaxRows, then runs a per-table
		/// finishing step for the ESD header or the FP header and owner tables, and closes.
		/// </summary>
		private void upload()
        {
			ECRDataGrid g = ed.grid;
            bool header = false;
            bool owner = false;
            progressBar1.Value = 0;
			
			// The add-row placeholder is left out of the count.
			if (g.SelectedRows.Count == 0)
				progressBar1.Maximum = g.Rows.Count - (g.AllowUserToAddRows ? 1 : 0);
			else
				progressBar1.Maximum = g.SelectedRows.Count;

			Application.DoEvents();

            // Commits any cell still being edited so prepare_upload sees its value.
            g.CommitEdit(DataGridViewDataErrorContexts.Commit);


            // The plain path opens with "a" here and is closed with "z" after the loop, or when a
            // row fails.
            if (Program.GR_Brivalin)
            {
                esd = new Normevio.ESD();
                esd.OpenPort(p);
            }
            else if (fp_protocol)
            {
                fp = new Normevio.FP();
                ecr.set_country(fp);
                fp.OpenPort(p);
            }
            else
                ecr.SendCommand(p, 'a'.ToString(), true);
			
            for (int ii = 0; ii < g.Rows.Count && ii < ed.MaxRows; ii++)
            {
				if (g.Rows[ii].IsNewRow)
					continue;

				if (g.SelectedRows.Count > 0 && !g.Rows[ii].Selected)
					continue;


                ArrayList l = new ArrayList();
                // FixFields runs before each row is prepared.
                ed.FixFields();
                if (Program.GR_Brivalin)
                {
                    // The session object goes in as the first list item, and prepare_upload adds
                    // to that list.
                    l.Add(esd);
                    ed.prepare_upload(ii, l);
                }
                else if (fp_protocol)
                {
                    l.Add(fp);
                    ed.prepare_upload(ii, l);

                    // Set for any fp row below index 10: owner for the owner table, header for any
                    // other. They only have an effect for the header and owner tables below.
                    if (ii < 10)
                    {
                         if (ed.GetType() == typeof(EDOwner))
                             owner = true;
                         else
                             header = true;
                    }
                }
                else
                {
                    ed.prepare_upload(ii, l);
                    // The plain path packs the prepared parts into one command and waits for the
                    // reply per row.
                    byte[] cmd = BaseECR.pack_cmd(l);
                    p.Write(cmd, 0, cmd.Length);
                    try
                    {
                        ecr.WaitForResponse(p);
                    }
                    catch (Exception e)
                    {// sometimes on connect not by password cr500 get wrong response but is actually ok
                        // Sends "z" before rethrowing; the new Exception carries only the message.
                        ecr.SendCommand(p, "z", true);
                        throw new Exception(e.Message);
                    }
                }

                // Capped so Value never exceeds Maximum.
                if (progressBar1.Value < progressBar1.Maximum)
                    progressBar1.Value++;
                update_rows(progressBar1.Value);
                if (_close)
                    break;

                Application.DoEvents();
            }

            if (Program.GR_Brivalin)
            {
                if (ed.GetType() == typeof(EDHeader))
                {
					bool hdr_line_1 = false;
					bool hdr_line_2 = false;

					// A row counts as changed when its hdr_text cell Tag is not null. Rows 0-9
					// make up the first group and rows 10 and up the second.
					for (int ii = 0; ii < ed.grid.Rows.Count; ii++)
					{
						if (g["hdr_text", ii].Tag != null)
						{
							if (ii < 10)
								hdr_line_1 = true;
							else
								hdr_line_2 = true;
						}
					}
					
					// Sent before the confirmation, so it also goes out when the user cancels.
					if (hdr_line_1 | hdr_line_2)
						esd.SendCommand("]/00/3");

					if ((hdr_line_1 | hdr_line_2) && MessageBox.Show(Program.msg("confirm_header_change", Program.lang, "confirm_header_change"), this.Text, 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
						if (hdr_line_1)
						{
							// "H" carries rows 0-9, each as "/1/" followed by its text.
							string cmd = "H";
							for (int ii = 0; ii < 10; ii++)
							{
								cmd += string.Format("/1/{0}",
									BaseECR.fix(hdr_double_width(g, ii), ((DataGridViewTextBoxColumn)g.Columns["hdr_text"]).MaxInputLength)
								);
							}
							esd.SendCommand(cmd);
						}

						if (hdr_line_2)
						{
							// "F" carries rows 10 and 11 in the same form.
							string cmd = "F";
							for (int ii = 10; ii < 12; ii++)
							{
								cmd += string.Format("/1/{0}",
									BaseECR.fix(hdr_double_width(g, ii), ((DataGridViewTextBoxColumn)g.Columns["hdr_text"]).MaxInputLength)
								);
							}
							esd.SendCommand(cmd);
						}

                        // Clears the change marks only after an accepted send.
                        for (int ii = 0; ii < ed.grid.Rows.Count; ii++)
                        {
                            g["hdr_text", ii].Tag = null;
                        }
                    }
                }
            }
            else if (!fp_protocol)
					ecr.SendCommand(p, "z", true);
            else if (ed.GetType() == typeof(EDHeader) || ed.GetType() == typeof(EDHeader2) || ed.GetType() == typeof(EDOwner))
            {
                // header and owner come from rows below 10 in the loop above.
                if ((header | owner) && Program.not_country( ecr_country.ME, ecr_country.AM, ecr_country.HU, ecr_country.PA))
                {
                    // GR, LT, RO and KO first get "W1" while the progress form is hidden and the
                    // main form brought forward.
                    if (Program.is_country(ecr_country.GR, ecr_country.LT, ecr_country.RO, ecr_country.KO))
                    {// submit changes
                        Hide();
                        Program.form_main.Activate();
                        Program.form_main.BringToFront();
                        Application.DoEvents();

                        fp.WaitIfBusy(5000, false);
                        fp.SendCommand(true, "W1");
                    }
                    // Countries outside GR, LT, MD and KO skip the dialog: RO gets "W1", then "W2"
                    // with no question, while MD is asked but gets no "W1".
                    if (Program.not_country(ecr_country.GR, ecr_country.LT, ecr_country.MD, ecr_country.KO) || MessageBox.Show(Program.form_main, Program.msg("confirm_header_change", Program.lang, "confirm_header_change"),
                        Program.form_main.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        fp.WaitIfBusy(5000, false);
                        if (header)
                        {
                            fp.SendCommand(true, "W2;23KTR9");
                            // Waits for the register before the owner command.
                            fp.WaitIfBusy(5000, true);
                        }
                        if (owner)
                        {
                            // The owner command's last parameter depends on Program.fw_v3.
                            if(Program.fw_v3)
                                fp.SendCommand(true, "A23KTR9;3");
                            else
                                fp.SendCommand(true, "A23KTR9;2");
                        }
                    }
                }
            }
            Close();
        }
     
        /// <summary>
        /// When the row's hdr_width cell is true, '^' is put before every character, so "AB"
        /// becomes "^A^B". A null width value or empty text is returned unchanged.
        /// </summary>
        private string hdr_double_width(DataGridView grid, int r)
        {
            string s = grid["hdr_text", r].FormattedValue.ToString();
            if (grid["hdr_width", r].Value != null)
            {
                if ((bool)grid["hdr_width", r].Value)
                {
                    for (int i = 0; i < s.Length; s = s.Insert(i, "^"), i+=2) ;
                }
            }

            return s;
        }


        /// <summary>
        /// The work runs on the UI thread after the form appears, so the loops' DoEvents calls keep
        /// it repainting and clickable.
        /// </summary>
        private void FormProgressIO_Shown(object sender, EventArgs e)
		{
			try
			{
				Application.DoEvents();
				
				if (download_from_ecr)
					download();
				else
					upload();

			}
			catch (Exception ex)
			{
				// Stops a running marquee before the error is shown.
				progressBar1.Style = ProgressBarStyle.Blocks;
				Program.Error(ex.Message);
				DialogResult = DialogResult.Cancel;
                Close();
            }        
		}

		/// <summary>
		/// The button's DialogResult is Cancel, which would close the form at once. Resetting it to
		/// None keeps the form open until the loop sees _close and closes it.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			_close = true;
			DialogResult = DialogResult.None;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// buttonCancel is also the form's CancelButton, so Esc takes the same path as a click.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelRead = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(307, 59);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "stop_";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(370, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // labelRead
            // 
            this.labelRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelRead.AutoSize = true;
            this.labelRead.Location = new System.Drawing.Point(12, 64);
            this.labelRead.Name = "labelRead";
            this.labelRead.Size = new System.Drawing.Size(58, 13);
            this.labelRead.TabIndex = 2;
            this.labelRead.Text = "rows_read";
            // 
            // FormProgressIO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(394, 94);
            this.Controls.Add(this.labelRead);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormProgressIO";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.Shown += new System.EventHandler(this.FormProgressIO_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
	#pragma warning restore 0184

	}
