// Device: the stand-in fiscal device's state and command table (ESD frame bodies in, reply frames out).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DeviceStandIn
{
    /// <summary>
    /// A device error: the reply carries this code as "ee" (e.g. 6 = bad request code).
    /// </summary>
    public class DeviceError : Exception
    {
        public int code;
        public DeviceError(int code) : base("device error " + code) { this.code = code; }
    }

    /// <summary>
    /// Keeps everything it is sent in one key/value store (saved to the state file after each
    /// change) and answers reads from it. Only the identity below and the defaults are fixed.
    /// </summary>
    public class Device
    {
        public const string SERIAL = "BR000127";
        public const string FM_NUMBER = "FM000127";
        public const string MODEL = "Brivalin ESD ";
        public const string VERSION = "5.00";
        public const string FW_DATE = "010320";
        public const int RESTART_MS = 2000;
        public const int BAD_FIELDS = 1, BAD_REQUEST = 6;

        public static readonly Encoding enc = Encoding.GetEncoding(1253);

        /// <summary>
        /// A handler gets the whole frame body and returns the reply data ("" for none), or throws
        /// DeviceError. Handlers are picked by the longest matching prefix of the body.
        /// </summary>
        public delegate string Handler(Device d, string body);
        public readonly Dictionary<string, Handler> commands = new Dictionary<string, Handler>();
        public readonly Dictionary<string, string> store = new Dictionary<string, string>();
        public bool log;
        string state_file;
        DateTime silent_until = DateTime.MinValue;

        /// <summary>
        /// Network settings at start ("group;item" = value as NP sends it after "NP;group;item;").
        /// </summary>
        static readonly string[] defaults = {
            "T;1=1;", "T;2=192.168.1.100", "T;3=255.255.255.0", "T;4=192.168.1.1", "T;5=192.168.1.1",
            "W;N=0;", "W;P=0;", "S;S=0;", "S;Q=0;", "G;A=0;", "G;U=0;", "G;P=0;", "G;S=0",
            "Z;1=0;", "Z;A=1", "Z;U=1", "Z;2=1", "Z;I=180", "Z;S=1",
            "D;D=1;1;0;0",                 // modules: LAN, WiFi, GPRS, Bluetooth
            "vat=         ", "aes_key=",   // registration (not reachable by NR/NP)
        };

        public Device(string state_file)
        {
            foreach (string s in defaults)
                store[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
            this.state_file = state_file;
            if (state_file != null && File.Exists(state_file))
                foreach (string line in File.ReadAllLines(state_file, Encoding.UTF8))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) store[line.Substring(0, i)] = unescape(line.Substring(i + 1));
                }
            add_network_commands();
            add_ecr3_commands();
            Reports.add_commands(this);
        }

        /// <summary>
        /// While the device "restarts" (after NP;A and the network tests) it answers nothing.
        /// </summary>
        public bool silent { get { return DateTime.Now < silent_until; } }
        public void restart() { silent_until = DateTime.Now.AddMilliseconds(RESTART_MS); }

        public string get(string key)
        {
            string v;
            if (!store.TryGetValue(key, out v)) throw new DeviceError(BAD_REQUEST);
            return v;
        }

        public void set(string key, string value)
        {
            store[key] = value;
            if (state_file == null) return;
            List<string> lines = new List<string>();
            foreach (var kv in store) lines.Add(kv.Key + "=" + escape(kv.Value));
            File.WriteAllLines(state_file, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Runs one frame body and returns the whole reply frame:
        /// STX ee '/' dd '/' ff ['/' data] '/' c1 c2 ETX.
        /// </summary>
        public byte[] reply_frame(string body)
        {
            int err = 0;
            string data = "";
            lock (this)
            {
                try
                {
                    Handler h = find(body);
                    if (h == null) throw new DeviceError(BAD_REQUEST);
                    data = h(this, body);
                }
                catch (DeviceError e) { err = e.code; }
                catch (Exception) { err = BAD_FIELDS; }
            }
            if (log) Console.Error.WriteLine("> " + body + "\n< " + err.ToString("X2") + " " + data);
            string s = err.ToString("X2") + "/00/00/" + (err == 0 && data.Length > 0 ? data + "/" : "");
            byte[] b = enc.GetBytes(s);
            byte[] f = new byte[b.Length + 4];
            f[0] = 0x02;
            b.CopyTo(f, 1);
            int crc = crc_of(b, 0, b.Length);
            f[f.Length - 3] = (byte)('0' + crc / 10);
            f[f.Length - 2] = (byte)('0' + crc % 10);
            f[f.Length - 1] = 0x03;
            return f;
        }

        Handler find(string body)
        {
            Handler h;
            for (int n = Math.Min(body.Length, 8); n > 0; n--)
                if (commands.TryGetValue(body.Substring(0, n), out h)) return h;
            return null;
        }

        /// <summary>
        /// ESD's checksum: 8-bit wrapping sum of the bytes, mod 100.
        /// </summary>
        public static int crc_of(byte[] b, int off, int len)
        {
            byte sum = 0;
            for (int i = 0; i < len; i++) sum += b[off + i];
            return sum % 100;
        }

        void add_network_commands()
        {
            commands["a"] = (d, b) => SERIAL + "/" + FM_NUMBER + "/" + MODEL;
            commands["v"] = (d, b) => VERSION + "/" + FW_DATE;
            commands["t"] = (d, b) => DateTime.Now.ToString("ddMMyy/HHmmss");
            // NR;g;i reads a setting back in the layout NP wrote it: "NR;g;i;<value>";
            // NR;T;T / W;T / B;T / G;T are the network tests (the device prints and restarts),
            // NR;W;S the WiFi scan (printed).
            commands["NR;"] = (d, b) =>
            {
                string[] p = b.Split(';');
                if (p.Length != 3) throw new DeviceError(BAD_FIELDS);
                if (p[2] == "T" && "TWBG".Contains(p[1])) { d.restart(); return b; }
                if (b == "NR;W;S") return b;
                return b + ";" + d.get(p[1] + ";" + p[2]);
            };
            // NP;g;i;<value> stores a known setting; NP;A applies them and restarts the device.
            commands["NP;"] = (d, b) =>
            {
                if (b == "NP;A") { d.restart(); return ""; }
                string[] p = b.Split(new[] { ';' }, 4);
                if (p.Length != 4) throw new DeviceError(BAD_FIELDS);
                string key = p[1] + ";" + p[2];
                d.get(key);
                d.set(key, p[3]);
                return "";
            };
            // Registration: NS;VAT;<pw>;1;<vat>;<key>; holds the data, NS;VAT;<pw>;2; confirms it,
            // NG;VAT answers "NG;VAT;<vat>[;<key>]".
            commands["NS;VAT;"] = (d, b) =>
            {
                string[] p = b.Split(';');
                if (p.Length >= 6 && p[3] == "1") { d.set("vat_new", p[4] + ";" + p[5]); return ""; }
                if (p.Length < 4 || p[3] != "2") throw new DeviceError(BAD_FIELDS);
                string n;
                if (!d.store.TryGetValue("vat_new", out n) || n == "") throw new DeviceError(5);
                d.set("vat", n.Split(';')[0]);
                d.set("aes_key", n.Split(';')[1]);
                d.set("vat_new", "");
                return "";
            };
            commands["NG;VAT"] = (d, b) =>
            {
                string key = d.get("aes_key");
                return "NG;VAT;" + d.get("vat") + (key.Length > 0 ? ";" + key : "");
            };
        }

        public const int HDR_LINES = 12, HDR_LEN = 35;

        /// <summary>
        /// ECR3's tables: items I/J, departments D/E (firmware 5.00 layout, with category),
        /// categories Q/R, clients &lt;/&gt;, operators c/C (read without the number), settings
        /// %/R %/W. Header lines 0..11: "]/i/text" holds a pending line and answers "ii/1" when it
        /// differs from the programmed one; "]/00/n" is kept as a print request (3 header, 4 logo);
        /// "H/1/l1/.../1/l10" and "F/1/l11/1/l12" program lines 0-9 and 10-11; "[/i" reads one.
        /// </summary>
        void add_ecr3_commands()
        {
            add_table("I", "J", -1, 24, 13, -1, -1, 6, 1, -1, -1, -1, -1, -1, -1, -1, -1);
            add_table("D", "E", -1, 23, -1, -1, -1, 1, -1, -1, -1, -1, -1);
            add_table("Q", "R", 2, 23, -1, -1, -1, -1);
            add_table("<", ">", 3, 30, 30, 20, 30, 12, 30, 19);
            add_table("%/R", "%/W", 1, 8, 5, 5, 9);
            add_table("c", "C", -1, 20, 6, 8);
            Handler oper = commands["c/"];
            commands["c/"] = (d, b) => { string r = oper(d, b); return r.Substring(r.IndexOf('/') + 1); };
            commands["[/"] = (d, b) => header_no(b.Substring(2)).ToString("00") + "/" + d.line("hdr " + header_no(b.Substring(2))).PadRight(HDR_LEN).Substring(0, HDR_LEN);
            commands["]/"] = (d, b) =>
            {
                string[] p = b.Split(new[] { '/' }, 3);
                if (p.Length != 3) throw new DeviceError(BAD_FIELDS);
                if (p[1] == "00") { d.set("printed", p[2]); return ""; }
                int i = header_no(p[1]);
                d.set("hdr_new " + i, p[2]);
                return i.ToString("00") + "/" + (p[2].TrimEnd() != d.line("hdr " + i).TrimEnd() ? "1" : "0");
            };
            commands["H/"] = (d, b) => program_lines(d, b, 0, 10);
            commands["F/"] = (d, b) => program_lines(d, b, 10, 2);
        }

        static int header_no(string s)
        {
            int i = int.Parse(s.Trim());
            if (i < 0 || i >= HDR_LINES) throw new DeviceError(BAD_REQUEST);
            return i;
        }

        static string program_lines(Device d, string b, int first, int n)
        {
            string[] p = b.Split('/');
            if (p.Length != 1 + 2 * n) throw new DeviceError(BAD_FIELDS);
            for (int k = 0; k < n; k++) d.set("hdr " + (first + k), p[2 + 2 * k]);
            return "";
        }

        /// <summary>
        /// A stored text, "" when nothing was written.
        /// </summary>
        public string line(string key)
        {
            string v;
            return store.TryGetValue(key, out v) ? v : "";
        }

        /// <summary>
        /// Generic table store for ESD '/' tables: "wr/i/f1/f2..." stores the fields, "rd/i"
        /// answers the stored fields (index first), each of a fixed width where widths[k] &gt; 0
        /// (padded or cut; the index zero-filled), blank where nothing was written.
        /// </summary>
        public void add_table(string rd, string wr, params int[] widths)
        {
            commands[wr + "/"] = (d, b) =>
            {
                string[] p = b.Substring(wr.Length + 1).Split('/');
                d.set("tbl " + rd + " " + p[0].Trim(), string.Join("/", p));
                return "";
            };
            commands[rd + "/"] = (d, b) =>
            {
                string i = b.Substring(rd.Length + 1).Trim(), v;
                string[] f = d.store.TryGetValue("tbl " + rd + " " + i, out v) ? v.Split('/') : new[] { i };
                string[] r = new string[widths.Length];
                for (int k = 0; k < r.Length; k++)
                {
                    r[k] = k < f.Length ? f[k] : "";
                    if (widths[k] > 0) r[k] = (k == 0 ? r[k].PadLeft(widths[k], '0') : r[k].PadRight(widths[k])).Substring(0, widths[k]);
                }
                return string.Join("/", r);
            };
        }

        static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
