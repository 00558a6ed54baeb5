// Reports: STAND-IN part for ECR3's ESD report commands ("=/D/", "=/P/", "=/I/", "A/J0/f/b|n", "i", busy "v") and the text of the legacy "G" report, all computed from the recorded documents.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DeviceStandIn
{
    /// <summary>
    /// "=/D/from/to" (departments), "=/P/from/to" (items), "=/I/z/date" (invoices of Z z, or of the
    /// date when z is 0) build a report file and answer its name, or "*text" when there is nothing to
    /// report; "v" then answers busy (1A) for a moment. "A/J0/f/b/name" ('\' for '/') answers the
    /// file's first chunk, "A/J0/f/n" the next, "" after the last. Text: "\r\r" per line, '^' before a
    /// wide line, the end marker "\r\r@`\r" inside the last chunk. "i" answers last document/documents
    /// in this Z/Z number.
    /// </summary>
    public static class Reports
    {
        const int CHUNK = 240, BUSY_MS = 700, W = 40;
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        static readonly Dictionary<string, string> files = new Dictionary<string, string>();
        static string file = "";
        static int pos;
        static DateTime busy_until;

        public static void add_commands(Device dev)
        {
            foreach (string k in new[] { "D", "P", "I" })
                dev.commands["=/" + k + "/"] = make;
            Device.Handler v = dev.commands["v"];
            dev.commands["v"] = (d, b) => { if (DateTime.Now < busy_until) throw new DeviceError(0x1A); return v(d, b); };
            dev.commands["i"] = (d, b) => string.Format("{0:0000}/{1:0000}/{2:0000}", int.Parse("0" + d.line("doc last")),
                Doc.all(d).Count(x => x.z == Doc.z_no(d)), Doc.z_no(d));
            dev.commands["A/J0/f/"] = (d, b) =>
            {
                if (b.StartsWith("A/J0/f/b/"))
                {
                    string name = b.Substring(9).Replace('\\', '/');
                    if (!files.ContainsKey(name)) throw new DeviceError(Legacy.NO_RECORD);
                    file = name;
                    pos = 0;
                }
                else if (b != "A/J0/f/n") throw new DeviceError(Device.BAD_FIELDS);
                string t = files.ContainsKey(file) ? files[file] : "";
                int n = Math.Min(CHUNK, t.Length - pos);
                if (t.Length - pos - n < 5) n = t.Length - pos;   // keeps the end marker whole
                string r = t.Substring(pos, n);
                pos += n;
                return r;
            };
        }

        static string make(Device d, string b)
        {
            string[] p = b.Split('/');
            char kind = p[1][0];
            DateTime from = kind == 'I' ? DateTime.ParseExact(p[3], "yyyyMMdd", inv) : DateTime.ParseExact(p[2], "yyyyMMdd", inv);
            DateTime to = kind == 'I' ? from : DateTime.ParseExact(p[3], "yyyyMMdd", inv);
            int z = kind == 'I' ? int.Parse(p[2]) : 0;
            if (from > to) return "*WRONG DATE RANGE";
            List<Doc> docs = Doc.all(d).Where(x => x.type <= 3 && x.type >= (kind == 'I' ? 1 : 0)
                && (z != 0 ? x.z == z : x.time.Date >= from && x.time.Date <= to)).ToList();
            if (docs.Count == 0) return "*There are no fiscal data for the requested period.";
            List<string> l = new List<string>();
            l.Add(kind == 'D' ? "^DEPARTMENT REPORT" : kind == 'P' ? "^ITEM REPORT" : "^INVOICE REPORT");
            l.Add(z != 0 ? "Z " + z.ToString("0000") : from.ToString("dd/MM/yyyy", inv) + (kind == 'I' ? "" : " - " + to.ToString("dd/MM/yyyy", inv)));
            l.Add(new string('-', W));
            if (kind == 'I')
                foreach (Doc x in docs)
                {
                    decimal vat = x.vat().Sum(v => v.Value[1]);
                    l.Add(pair((x.type == 1 ? "INVOICE " : x.type == 2 ? "DEBIT " : "CREDIT ") + x.no.ToString("000000"), x.time.ToString("dd/MM/yyyy HH:mm", inv)));
                    l.Add(pair("CLIENT " + Math.Max(x.client, 0).ToString("0000"), Doc.client_field(d, x.client, 1)));
                    l.Add(pair("  VAT NO", Doc.client_field(d, x.client, 5)));
                    l.Add(pair("  NET", money(x.total - vat)));
                    l.Add(pair("  VAT", money(vat)));
                    l.Add(pair("  TOTAL", money(x.total)));
                }
            else
            {
                var rows = new SortedDictionary<string, decimal[]>();
                foreach (Doc x in docs)
                    foreach (Line s in x.lines.Where(s => s.kind == 'S' || s.kind == 'D'))
                    {
                        string key = kind == 'D' ? "DPT " + s.dept.ToString("00") + " " + Doc.table_field(d, "D", s.dept, 1)
                            : plu(d, s.name) + " " + s.name;
                        if (!rows.ContainsKey(key)) rows[key] = new decimal[2];
                        rows[key][0] += s.kind == 'S' ? s.qty * x.sign : 0;
                        rows[key][1] += s.amount * x.sign;
                    }
                foreach (var r in rows)
                {
                    l.Add(r.Key.TrimEnd());
                    l.Add(pair("  QTY " + r.Value[0].ToString("0.000", inv), money(r.Value[1])));
                }
                decimal sub = docs.Sum(x => x.lines.Where(s => s.kind == 'U').Sum(s => s.amount) * x.sign);
                if (sub != 0) l.Add(pair("DISCOUNT/MARKUP", money(sub)));
            }
            l.Add(new string('-', W));
            l.Add(pair("^TOTAL", money(docs.Sum(x => x.total * x.sign))));
            string name = "REP/" + kind + (z != 0 ? "Z" + z.ToString("0000") : from.ToString("yyyyMMdd") + "_" + to.ToString("yyyyMMdd")) + ".TXT";
            files[name] = string.Join("\r\r", l) + "\r\r@`\r";
            busy_until = DateTime.Now.AddMilliseconds(BUSY_MS);
            return name;
        }

        /// <summary>
        /// The X report of the open Z: header lines, documents, VAT groups, payments, total.
        /// </summary>
        public static List<string> x_report(Device d)
        {
            int z = Doc.z_no(d);
            List<Doc> docs = Doc.all(d).Where(x => x.z == z && x.type <= 3).ToList();
            List<string> l = new List<string>();
            for (int i = 0; i < 10; i++)
                if (d.line("hdr " + i).Trim().Length > 0) l.Add(d.line("hdr " + i).TrimEnd());
            l.Add("X REPORT");
            l.Add(pair("Z " + z.ToString("0000"), DateTime.Now.ToString("dd/MM/yyyy HH:mm", inv)));
            l.Add(new string('-', W));
            l.Add(pair("RECEIPTS", docs.Count(x => x.type == 0).ToString()));
            l.Add(pair("INVOICES", docs.Count(x => x.type > 0).ToString()));
            var g = new SortedDictionary<char, decimal[]>();
            foreach (Doc x in docs)
                foreach (var v in x.vat())
                {
                    if (!g.ContainsKey(v.Key)) g[v.Key] = new decimal[2];
                    g[v.Key][0] += v.Value[0] * x.sign;
                    g[v.Key][1] += v.Value[1] * x.sign;
                }
            foreach (var v in g)
            {
                l.Add(pair("VAT " + v.Key + " " + Doc.rate(v.Key).ToString("0.00", inv) + "%", money(v.Value[0])));
                l.Add(pair("  VAT", money(v.Value[1])));
            }
            var pay = new SortedDictionary<string, decimal>();
            foreach (Doc x in docs)
            {
                decimal change = x.lines.Where(s => s.kind == 'P').Sum(s => s.amount) - x.total;
                foreach (Line s in x.lines.Where(s => s.kind == 'P'))
                {
                    decimal a = s == x.lines.Last(t => t.kind == 'P') ? s.amount - change : s.amount;
                    pay[s.name] = (pay.ContainsKey(s.name) ? pay[s.name] : 0) + a * x.sign;
                }
            }
            foreach (var v in pay)
                l.Add(pair(v.Key, money(v.Value)));
            l.Add(new string('-', W));
            l.Add(pair("TOTAL", money(docs.Sum(x => x.total * x.sign))));
            return l;
        }

        /// <summary>
        /// The PLU number of an item name in the device's items table, "PLU ----" when it has none.
        /// </summary>
        static string plu(Device d, string name)
        {
            foreach (var kv in d.store)
                if (kv.Key.StartsWith("tbl I ") && kv.Value.Split('/').Length > 1 && kv.Value.Split('/')[1].Trim() == name)
                    return "PLU " + kv.Key.Substring(6).PadLeft(4, '0');
            return "PLU ----";
        }

        static string money(decimal v) { return v.ToString("0.00", inv); }

        static string pair(string a, string b) { return a + b.PadLeft(Math.Max(1, W - a.Length)); }
    }
}
