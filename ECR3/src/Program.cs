// Program: ECR3's start point, its configuration (GR Brivalin build), device limits, message table, registry and translation helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ECR3
{
    public static class Program
    {
        public static FormMain form_main;
        /// <summary>
        /// "en" (default) or "el"; "_restore" only while FormMain puts the design texts back.
        /// </summary>
        public static string lang = "en";
        public static ecr_country country = ecr_country.GR;
        public static bool GR_Brivalin = true;
        public static bool GR_Brivalin_V5 = false;

        // device, filled by ecr.GetInfo*; -1 = protocol not known yet
        public static int protocol_version = -1;
        public static bool model_s03 = false;
        public static bool fw_v3 = false;
        public static bool barcode_support = true;
        public static bool f_item_set_support = false;
        public static int hdr_length = 35;
        public static int decimal_point = 2;
        public static int code_page = 1253;

        // row limits; fields, as they are passed by ref and read by static initialisers
        public static int num_articles = 200;
        public static int num_articles_limit = 0;
        public static int num_departments = 20;
        public static int num_clients = 50;
        public static int num_oper = 10;
        public static int num_headers = 12;
        public static int num_discounts = 10;
        public static int num_sales = 100;
        public static int num_taxgroup = 5;
        public static int num_item_charges = 10;
        public static int num_hs_codes = 0;
        // EDHeader2: fiscal headers, extra headers, footers; the first footer is row 8
        public static int num_fisc_headers = 6;
        public static int num_all_headers = 10;
        public static int num_footers = 2;

        // sale documents: receipt, fiscal invoice, debit, credit, then 3 reports
        public static int doc_type_default = 0;
        public static int num_doc_types = 7;
        public static string[] paytype_names = { "sale_paid_0", "sale_paid_1", "sale_paid_2", "sale_paid_3", "sale_paid_4" };
        public static string[] tax_groups = { "A:6", "B:13", "C:24", "D:36", "E:0" };
        public static ICollection<string> hs_missing = new HashSet<string>();
        public static int[] port_speed = { 115200, 57600, 38400, 19200, 9600 };
        public static NumberFormatInfo fmt_pc_num = NumberFormatInfo.InvariantInfo;

        public static string xml_file_root = "ECR3";
        public static string auto_load = "";
        public static string report_params = "Y0;0";

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string l = ReadRegistry(Registry.CurrentUser, @"Software\Normevio\ECR", "Language").ToString();
            if (l.Length > 0)
                lang = l;
            foreach (string a in args)
            {
                if (a.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    auto_load = a;
                    break;
                }
            }
            form_main = new FormMain();
            Application.Run(form_main);
        }

        public static bool is_country(params ecr_country[] c)
        {
            return Array.IndexOf(c, country) != -1;
        }

        public static bool not_country(params ecr_country[] c)
        {
            return !is_country(c);
        }

        #region messages
        static Dictionary<string, Dictionary<string, string>> messages;

        /// <summary>
        /// Sections "[en]", "[el]", "[xls]"; lines "key=text" where \n and \t in text are a newline
        /// and a tab; lines starting with '#' and blank lines are skipped.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> parse_messages(TextReader r)
        {
            var res = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> sec = null;
            string line;
            while ((line = r.ReadLine()) != null)
            {
                line = line.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.TrimEnd().EndsWith("]"))
                {
                    string name = line.Trim().Trim('[', ']');
                    if (!res.TryGetValue(name, out sec))
                        res[name] = sec = new Dictionary<string, string>();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (sec == null || eq < 1)
                    continue;
                StringBuilder t = new StringBuilder();
                for (int i = eq + 1; i < line.Length; i++)
                {
                    char c = line[i];
                    if (c == '\\' && i + 1 < line.Length)
                    {
                        char n = line[i + 1];
                        if (n == 'n' || n == 't' || n == '\\')
                        {
                            t.Append(n == 'n' ? '\n' : n == 't' ? '\t' : '\\');
                            i++;
                            continue;
                        }
                    }
                    t.Append(c);
                }
                sec[line.Substring(0, eq).Trim()] = t.ToString();
            }
            return res;
        }

        static Dictionary<string, Dictionary<string, string>> table
        {
            get
            {
                if (messages == null)
                {
                    using (Stream s = typeof(Program).Assembly.GetManifestResourceStream("ECR3.Messages.txt"))
                    {
                        if (s == null)
                            messages = new Dictionary<string, Dictionary<string, string>>();
                        else
                            using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                                messages = parse_messages(r);
                    }
                }
                return messages;
            }
        }

        /// <summary>
        /// Text of key in the given section ("xls" maps a column key to its Excel header key), or
        /// def when the section or key is missing; "_restore" has no section, so it gives def.
        /// </summary>
        public static string msg(string key, string language, string def)
        {
            Dictionary<string, string> sec;
            string s;
            if (key != null && language != null && table.TryGetValue(language, out sec) && sec.TryGetValue(key, out s))
                return s;
            return def;
        }

        /// <summary>
        /// Current language, then English, then the key itself; never null.
        /// </summary>
        public static string msg(string key)
        {
            return msg_def(key);
        }

        public static string msg_def(string key)
        {
            return msg(key, lang, msg(key, "en", key)) ?? "";
        }
        #endregion

        #region translation of forms
        /// <summary>
        /// Design-time texts, remembered the first time an object is seen: [0] Text or HeaderText,
        /// [1] ToolTipText.
        /// </summary>
        static ConditionalWeakTable<object, string[]> design_texts = new ConditionalWeakTable<object, string[]>();

        static string tr(object o, int n, string text, string tip)
        {
            string[] d;
            if (!design_texts.TryGetValue(o, out d))
            {
                d = new string[] { text ?? "", tip ?? "" };
                design_texts.Add(o, d);
            }
            string design = d[n];
            string current = n == 0 ? text : tip;
            if (design.Length == 0)
                return current;
            if (lang == "_restore")
                return design;
            return msg(design, lang, current ?? design);
        }

        /// <summary>
        /// Translates the form and every control in it: labels, buttons, group boxes, tab pages,
        /// tool strip items with their drop-downs and tooltips, and grid column headers. Texts that
        /// hold data (text boxes, combo boxes) are left alone.
        /// </summary>
        public static void TranslateForm(Control f)
        {
            if (f is Form || f is Label || f is ButtonBase || f is GroupBox || f is TabPage)
                f.Text = tr(f, 0, f.Text, null);
            if (f is ToolStrip)
                TranslateToolStrip((ToolStrip)f);
            if (f is DataGridView)
            {
                foreach (DataGridViewColumn c in ((DataGridView)f).Columns)
                    c.HeaderText = tr(c, 0, c.HeaderText, null);
            }
            foreach (Control c in f.Controls)
                TranslateForm(c);
        }

        public static void TranslateToolStrip(ToolStrip ts)
        {
            translate_items(ts.Items);
        }

        static void translate_items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem it in items)
            {
                if (it is ToolStripControlHost || it is ToolStripSeparator)
                    continue;
                string tip = it.ToolTipText;
                it.Text = tr(it, 0, it.Text, tip);
                it.ToolTipText = tr(it, 1, it.Text, tip);
                if (it is ToolStripDropDownItem)
                    translate_items(((ToolStripDropDownItem)it).DropDownItems);
            }
        }
        #endregion

        public static void Error(string text)
        {
            MessageBox.Show(form_main, text, msg("error_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The stored value (int, string or string[]), or "" when the key or value is missing or
        /// the registry cannot be read.
        /// </summary>
        public static object ReadRegistry(RegistryKey root, string subKey, string name)
        {
            try
            {
                using (RegistryKey k = root.OpenSubKey(subKey))
                {
                    object v = (k != null) ? k.GetValue(name) : null;
                    if (v != null)
                        return v;
                }
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Settings only: a failed write must not stop the job that saves them.
        /// </summary>
        public static void WriteRegistry(RegistryKey root, string subKey, string name, object value, RegistryValueKind kind)
        {
            try
            {
                using (RegistryKey k = root.CreateSubKey(subKey))
                    k.SetValue(name, value, kind);
            }
            catch { }
        }

        /// <summary>
        /// Firmware version text to a number: "5.00" gives 5.00, "V 3.1b" gives 3.1; 0 when there is
        /// no number.
        /// </summary>
        public static decimal str2ver(string s)
        {
            int i = 0;
            while (i < s.Length && !char.IsDigit(s[i]))
                i++;
            int j = i;
            bool dot = false;
            while (j < s.Length && (char.IsDigit(s[j]) || (s[j] == '.' && !dot)))
                dot |= s[j++] == '.';
            decimal v;
            if (decimal.TryParse(s.Substring(i, j - i).TrimEnd('.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out v))
                return v;
            return 0M;
        }

        static string exe_dir()
        {
            return Path.GetDirectoryName(typeof(Program).Assembly.Location);
        }

        public static string net_cfg_path()
        {
            return Path.Combine(exe_dir(), "NetworkSettings_Brivalin.exe");
        }

        public static string logo_path()
        {
            return Path.Combine(exe_dir(), "LogoEditor.exe");
        }

        public static string help_path()
        {
            return Path.Combine(exe_dir(), "ECR3_" + lang + ".chm");
        }
    }
}
