// Legacy: STAND-IN part for ECR3's legacy "ecr" frames (see ECR3/src/ecr.cs): sale documents, invoice list "Y" and detail "Z", text report "G", raw 0xAA logo upload.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DeviceStandIn
{
    /// <summary>
    /// One link's legacy side. Frame: 0xAA serial(6) body c1 c2 ETX, c1c2 = (byte)(sum of the bytes
    /// after the marker up to c1) % 100. The serial must be this device's (last 6 of SERIAL) or
    /// "000000"; other frames are not for us. A good frame gets ACK and the reply frames (code at
    /// byte 7), or instead an error frame '*' + decimal code; a bad checksum never completes a frame.
    /// "R" is the raw logo: a BMP follows with no trailer; its size comes from the BMP header.
    /// </summary>
    public class Legacy
    {
        public const byte MARK = 0xAA, ETX = 0x03, ACK = 0x06, NAK = 0x15;
        public const int NO_RECORD = 13, BAD_BMP = 34, OPEN_DOC = 104, NO_DOC = 108, NO_SALES = 109, NOT_ALLOWED = 110, NOT_PAID = 111, NO_SALE_FIRST = 148;
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        Device dev;
        Action<byte[]> write;
        List<byte> frame = new List<byte>();
        bool in_frame, discard;
        int logo_size;
        DateTime last_byte;
        Queue<byte[]> stream;   // records sent one per host ACK (Y); NAK stops

        public Legacy(Device dev, Action<byte[]> write) { this.dev = dev; this.write = write; }

        /// <summary>
        /// True when the byte belongs to the legacy side (false: the ESD session takes it).
        /// After a bad logo the rest of it is dropped until the line is quiet for 300 ms.
        /// </summary>
        public bool feed(byte b)
        {
            bool gap = (DateTime.Now - last_byte).TotalMilliseconds > 300;
            last_byte = DateTime.Now;
            if (discard && !gap) return true;
            discard = false;
            if (!in_frame)
            {
                if (b == MARK) { in_frame = true; stream = null; logo_size = 0; frame.Clear(); frame.Add(b); return true; }
                if (stream == null || (b != ACK && b != NAK)) return false;
                if (b == ACK && stream.Count > 0) write(stream.Dequeue());
                if (b == NAK || stream.Count == 0) stream = null;
                return true;
            }
            frame.Add(b);
            int n = frame.Count;
            if (n == 14 && frame[7] == 'R')
            {
                logo_size = frame[8] == 'B' && frame[9] == 'M' ? BitConverter.ToInt32(frame.ToArray(), 10) : 0;
                if (logo_size < 62 || logo_size > 1 << 20 || !ours()) { in_frame = false; discard = true; if (ours()) write(reply("*" + BAD_BMP)); }
            }
            else if (logo_size > 0 && n == 8 + logo_size)
            {
                in_frame = false;
                lock (dev) { dev.set("logo", Convert.ToBase64String(frame.ToArray(), 8, logo_size)); dev.set("logo_size", logo_size.ToString()); }
                log("R <" + logo_size + " bytes>", "ACK");
                write(new[] { ACK });
            }
            else if (logo_size == 0 && b == ETX && n >= 10 && frame[7] != 'R' && Device.crc_of(frame.ToArray(), 1, n - 4) == (frame[n - 3] - '0') * 10 + (frame[n - 2] - '0'))
            {
                in_frame = false;
                if (ours()) on_frame(Device.enc.GetString(frame.ToArray(), 7, n - 10));
            }
            else if (n > 1 << 20) in_frame = false;
            return true;
        }

        bool ours()
        {
            string sn = Device.enc.GetString(frame.ToArray(), 1, 6);
            return sn == "000000" || sn == Device.SERIAL.Substring(Device.SERIAL.Length - 6);
        }

        void log(string req, string rep) { if (dev.log) Console.Error.WriteLine("> [ecr] " + req + "\n< " + rep); }

        void on_frame(string body)
        {
            List<byte[]> now = new List<byte[]>(), later = new List<byte[]>();
            try
            {
                lock (dev) run(body, now, later);
            }
            catch (Exception e)
            {
                int code = e is DeviceError ? ((DeviceError)e).code : Device.BAD_FIELDS;
                log(body, "*" + code);
                write(reply("*" + code));
                return;
            }
            log(body, now.Count + later.Count == 0 && body.Length == 0 ? "-" : "ACK + " + (now.Count + later.Count) + " frame(s)");
            if (body.Length == 0) return;   // the host's receipt of a result: nothing to answer
            List<byte> o = new List<byte> { ACK };
            foreach (byte[] f in now) o.AddRange(f);
            write(o.ToArray());
            if (later.Count > 0) stream = new Queue<byte[]>(later);
        }

        /// <summary>
        /// A reply frame with this device's serial around code + data.
        /// </summary>
        public static byte[] reply(string data)
        {
            byte[] d = Device.enc.GetBytes(data);
            byte[] f = new byte[d.Length + 10];
            f[0] = MARK;
            Device.enc.GetBytes(Device.SERIAL.Substring(Device.SERIAL.Length - 6), 0, 6, f, 1);
            d.CopyTo(f, 7);
            int c = Device.crc_of(f, 1, f.Length - 4);
            f[f.Length - 3] = (byte)('0' + c / 10);
            f[f.Length - 2] = (byte)('0' + c % 10);
            f[f.Length - 1] = ETX;
            return f;
        }

        /// <summary>
        /// Runs one request. now: frames sent right after the ACK; later: the rest of a list, one per
        /// host ACK (two '@' frames end a list, as FormProgressIO reads it; an empty list is one '@').
        /// </summary>
        void run(string b, List<byte[]> now, List<byte[]> later)
        {
            char c = b.Length > 0 ? b[0] : '\0';
            Doc doc = Doc.open(dev);
            string[] p = b.Split(';');
            switch (c)
            {
                case '\0': case '?': return;
                case 'a': dev.set("doc open", ""); return;   // a new session drops an unfinished document
                case 'd':
                case 'n':
                    if (doc != null) throw new DeviceError(OPEN_DOC);
                    doc = new Doc { type = c == 'd' ? b[1] - '0' : 5 + b[2] - '0', client = c == 'd' && b.Length > 2 ? int.Parse(b.Substring(2)) : -1 };
                    break;
                case 'p':
                    if (doc == null) doc = new Doc { client = -1 };
                    if (doc.type > 3) throw new DeviceError(NOT_ALLOWED);
                    string tax = p[4];
                    string dept = tax.Length > 2 && tax.EndsWith("0") ? tax.Substring(1, tax.Length - 2) : tax.Substring(1);
                    Line l = new Line { kind = 'S', name = p[1].Trim(), price = num(p[2], 100), qty = num(p[3], 1000), group = tax[0], dept = int.Parse(dept, inv) };
                    Doc.rate(l.group);
                    l.amount = Math.Round(l.price * l.qty, 2);
                    doc.lines.Add(l);
                    break;
                case 'T':
                    if (doc == null) doc = new Doc { type = 4, client = -1 };
                    doc.lines.Add(new Line { kind = 'T', name = b.Substring(2).TrimEnd() });
                    break;
                case 'h':
                    if (doc == null) throw new DeviceError(NO_DOC);
                    doc.lines.Add(new Line { kind = 'B', name = b });
                    break;
                case 'M':
                    {
                        if (doc == null) throw new DeviceError(NO_DOC);
                        Line last = doc.lines.LastOrDefault(x => x.kind == 'S');
                        if (last == null) throw new DeviceError(NO_SALE_FIRST);
                        bool sub = b[3] == 's';
                        Line d = new Line { kind = sub ? 'U' : 'D', percent = b[2] == '%', value = num(b.Substring(4), 100) * (b[1] == '-' ? -1 : 1), group = last.group, dept = last.dept, name = last.name };
                        decimal bas = sub ? doc.total : last.amount + doc.lines.Where(x => x.kind == 'D' && doc.lines.IndexOf(x) > doc.lines.IndexOf(last)).Sum(x => x.amount);
                        d.amount = d.percent ? Math.Round(bas * d.value / 100, 2) : d.value;
                        doc.lines.Add(d);
                        break;
                    }
                case 'Q':
                case 'q':
                    {
                        if (doc == null) throw new DeviceError(NO_DOC);
                        decimal paid = doc.lines.Where(x => x.kind == 'P').Sum(x => x.amount);
                        if (c == 'Q')
                            doc.lines.Add(new Line { kind = 'P', dept = b[1] - '0', name = p[1].Trim(), amount = num(p[2], 100) });
                        else if (doc.type <= 3 && paid < doc.total)
                            doc.lines.Add(new Line { kind = 'P', dept = 0, name = "CASH", amount = doc.total - paid });
                        break;
                    }
                case 'z':
                    if (doc == null) throw new DeviceError(NO_DOC);
                    if (doc.type <= 3 && !doc.lines.Any(x => x.kind == 'S')) throw new DeviceError(NO_SALES);
                    if (doc.type <= 3 && doc.lines.Where(x => x.kind == 'P').Sum(x => x.amount) < doc.total) throw new DeviceError(NOT_PAID);
                    doc.close(dev);
                    now.Add(reply("z" + doc.no.ToString("000000") + ";" + doc.total.ToString("0.00", inv)));
                    return;
                case 'Y':
                    {
                        int no = int.Parse(p[0].Substring(1)), client = int.Parse(p[1]);
                        foreach (Doc x in Doc.all(dev))
                            if (x.type >= 1 && x.type <= 3 && (no == 0 || x.no == no) && (client == 0 || x.client == client))
                                later.Add(reply(string.Format(inv, "Y{0,10};{1:0000};{2,-13};{3:dd.MM.yyyy HH:mm};{4:0000};{5,9:0.00};{6,9:0.00}",
                                    x.no, Math.Max(x.client, 0), Doc.client_field(dev, x.client, 5), x.time, x.lines.Count(s => s.kind == 'S'), x.total, x.vat().Sum(v => v.Value[1]))));
                        if (later.Count > 0) later.Add(reply("@").Concat(reply("@")).ToArray());
                        now.Add(later.Count > 0 ? later[0] : reply("@"));
                        if (later.Count > 0) later.RemoveAt(0);
                        return;
                    }
                case 'Z':
                    {
                        int no = int.Parse(p[0].Substring(1).TrimStart('-'), inv);
                        Doc x = Doc.all(dev).FirstOrDefault(y => y.no == no);
                        if (x == null) throw new DeviceError(NO_RECORD);
                        foreach (string r in x.records()) now.Add(reply(r));
                        now.Add(reply("@"));
                        return;
                    }
                case 'G':
                    foreach (string line in Reports.x_report(dev)) now.Add(reply(" " + line));
                    return;
                default: throw new DeviceError(Device.BAD_REQUEST);
            }
            doc.save(dev);
        }

        /// <summary>
        /// The host's fixed-width numbers: all digits but the last (the decimal-point count) in 1/scale.
        /// </summary>
        static decimal num(string s, int scale)
        {
            s = s.Trim();
            if (scale == 100) s = s.Substring(0, s.Length - 1);
            return decimal.Parse(s, inv) / scale;
        }
    }

    /// <summary>
    /// One document line: S sale (dept, VAT group), D line discount/markup, U subtotal one, T text,
    /// B barcode (name = the "h" command), P payment (dept = payment number). Discounts keep their sign in amount.
    /// </summary>
    public class Line
    {
        public char kind, group = ' ';
        public string name = "";
        public decimal price, qty, value, amount;
        public int dept;
        public bool percent;
    }

    /// <summary>
    /// A sale document: kept as "doc open" while it is composed and as "doc &lt;no&gt;" once closed
    /// (type 0 receipt, 1 invoice, 2 debit, 3 credit note, 4 non-fiscal, 5-6 report documents).
    /// </summary>
    public class Doc
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        public int no, type, client, z;
        public DateTime time;
        public List<Line> lines = new List<Line>();

        /// <summary>
        /// The device's VAT rates by group (letters A-E, or digits 1-5).
        /// </summary>
        public static decimal rate(char g) { return new[] { 24M, 13M, 6M, 17M, 0M }[group(g)]; }

        public static char letter(char g) { return "ABCDE"[group(g)]; }

        static int group(char g)
        {
            int i = "ABCDE".IndexOf(char.ToUpper(g));
            if (i < 0) i = "12345".IndexOf(g);
            if (i < 0) throw new DeviceError(9);
            return i;
        }

        public decimal total { get { return lines.Where(l => "SDU".IndexOf(l.kind) >= 0).Sum(l => l.amount); } }

        public decimal sign { get { return type == 3 ? -1 : 1; } }

        /// <summary>
        /// Gross and VAT per group letter; a subtotal discount is shared by the groups' gross.
        /// </summary>
        public SortedDictionary<char, decimal[]> vat()
        {
            var g = new SortedDictionary<char, decimal[]>();
            decimal sum = 0;
            foreach (Line l in lines)
                if (l.kind == 'S' || l.kind == 'D')
                {
                    char k = letter(l.group);
                    if (!g.ContainsKey(k)) g[k] = new decimal[2];
                    g[k][0] += l.amount;
                    sum += l.amount;
                }
            decimal sub = lines.Where(l => l.kind == 'U').Sum(l => l.amount);
            foreach (var k in g)
            {
                if (sum != 0) k.Value[0] += Math.Round(sub * k.Value[0] / sum, 2);
                decimal r = rate(k.Key);
                k.Value[1] = k.Value[0] - Math.Round(k.Value[0] / (1 + r / 100), 2);
            }
            return g;
        }

        public static Doc open(Device d)
        {
            string s = d.line("doc open");
            return s.Length == 0 ? null : parse(s);
        }

        public void save(Device d) { d.set("doc open", ToString()); }

        public void close(Device d)
        {
            no = int.Parse("0" + d.line("doc last")) + 1;
            z = z_no(d);
            time = DateTime.Now;
            d.set("doc last", no.ToString());
            d.set("doc " + no, ToString());
            d.set("doc open", "");
        }

        public static int z_no(Device d) { return int.Parse("0" + d.line("z no")) + 1; }

        public static IEnumerable<Doc> all(Device d)
        {
            int last = int.Parse("0" + d.line("doc last"));
            for (int i = 1; i <= last; i++)
                yield return parse(d.line("doc " + i));
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder(string.Format(inv, "{0}\t{1}\t{2}\t{3}\t{4:yyyyMMddHHmmss}", no, type, client, z, time));
            foreach (Line l in lines)
                s.AppendFormat(inv, "\n{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}", l.kind, l.name, l.price, l.qty, l.value, l.amount, l.group, l.dept, l.percent ? 1 : 0);
            return s.ToString();
        }

        static Doc parse(string s)
        {
            string[] ls = s.Split('\n'), h = ls[0].Split('\t');
            Doc d = new Doc { no = int.Parse(h[0]), type = int.Parse(h[1]), client = int.Parse(h[2]), z = int.Parse(h[3]) };
            DateTime.TryParseExact(h[4], "yyyyMMddHHmmss", inv, DateTimeStyles.None, out d.time);
            foreach (string x in ls.Skip(1))
            {
                string[] f = x.Split('\t');
                d.lines.Add(new Line { kind = f[0][0], name = f[1], price = decimal.Parse(f[2], inv), qty = decimal.Parse(f[3], inv), value = decimal.Parse(f[4], inv),
                    amount = decimal.Parse(f[5], inv), group = f[6][0], dept = int.Parse(f[7]), percent = f[8] == "1" });
            }
            return d;
        }

        /// <summary>
        /// A field of a stored table row (tables of Device.add_table: "tbl &lt;read cmd&gt; &lt;no&gt;"), "" when absent.
        /// </summary>
        public static string table_field(Device d, string table, int no, int field)
        {
            foreach (var kv in d.store)
            {
                int n;
                if (kv.Key.StartsWith("tbl " + table + " ") && int.TryParse(kv.Key.Substring(5 + table.Length), out n) && n == no)
                {
                    string[] f = kv.Value.Split('/');
                    return f.Length > field ? f[field].Trim() : "";
                }
            }
            return "";
        }

        public static string client_field(Device d, int client, int field) { return client < 0 ? "" : table_field(d, "<", client, field); }

        /// <summary>
        /// The "Z" detail records (type byte, then ';' fields) as ECR3's prepare_invoice reads them:
        /// 11 sale qty;price;amount;name;vat%;dept;group;  13 discount(1)/markup(0);percent;unnumbered;value;amount;;vat%
        /// 19 payment name, 1A payment no;no;change;received, 16 total, 17 VAT amount;"group rate%".
        /// </summary>
        public IEnumerable<string> records()
        {
            decimal paid = lines.Where(l => l.kind == 'P').Sum(l => l.amount), gross = 0, net = 0;
            foreach (var v in vat()) { gross += v.Value[0]; net += v.Value[0] - v.Value[1]; }
            Line p_last = lines.LastOrDefault(l => l.kind == 'P');
            foreach (Line l in lines)
            {
                if (l.kind == 'S')
                    yield return string.Format(inv, "\x11{0:0.###};{1:0.00};{2:0.00};{3};{4:0.00};{5};{6};", l.qty, l.price, l.amount, l.name, rate(l.group), l.dept, letter(l.group));
                else if (l.kind == 'D' || l.kind == 'U')
                {
                    decimal r = l.kind == 'D' ? rate(l.group) : net != 0 ? Math.Round((gross / net - 1) * 100, 2) : 0;
                    yield return string.Format(inv, "\x13{0};{1};{2};{3:0.00};{4:0.00};;{5:0.00}", l.amount < 0 ? 1 : 0, l.percent ? 1 : 0, l.kind == 'D' ? 1 : 0, Math.Abs(l.value), Math.Abs(l.amount), r);
                }
                else if (l.kind == 'P')
                {
                    yield return "\x19" + l.name;
                    yield return string.Format(inv, "\x1A{0};{0};{1:0.00};{2:0.00}", l.dept, l == p_last ? paid - total : 0, l.amount);
                }
            }
            yield return string.Format(inv, "\x16{0:0.00}", total);
            foreach (var v in vat())
                yield return string.Format(inv, "\x17{0:0.00};{1} {2:0.00}%", v.Value[1], v.Key, rate(v.Key));
        }
    }
}
