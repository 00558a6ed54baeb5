// Normevio.FP: the "ZFP" command family (';'-separated bodies), sent in ESD's frames over ESD's port or shared socket.
using System;
using System.Text;
using System.Threading;

namespace Normevio
{
    /// <summary>
    /// Framing, ports and the TCP connection are ESD's: FP.sock is ESD.sock, OpenPort both forms and
    /// Dispose are ESD's. A request body is the command code and its ';'-separated parameters in
    /// TextEncoding, e.g. "dP;1". The reply data (what ESD returns after "ee/dd/ff/") is the echoed
    /// request body, then ';' and the values: "dP;1" gives "dP;1;&lt;name 10&gt;;&lt;type 1&gt;". SendCommand
    /// returns those bytes as they are, so byte 0 is the command code; with check true a reply that
    /// does not start with the request's first byte throws BAD_RESPONSE. Commands used here:
    /// WaitIfBusy "v" (as ESD's busy poll), SetLogoFile "LD;index;offset;hex" per 256-byte chunk then
    /// "LE;index;size" to store it (index -1 = the printed logo), PrintLogo "LP", PaperFeed "PF".
    /// </summary>
    public class FP : ESD
    {
        /// <summary>
        /// Per instance, set by ecr.set_country; ESD's static one (cp1253) until then.
        /// </summary>
        public new Encoding TextEncoding;

        public FP()
        {
            TextEncoding = ESD.TextEncoding;
        }

        public byte[] SendCommand(bool check, string fmt, params object[] args)
        {
            return SendCommand(check, TextEncoding.GetBytes(args.Length == 0 ? fmt : string.Format(fmt, args)));
        }

        public byte[] SendCommand(bool check, byte[] body)
        {
            byte[] res = base.SendCommand(body);
            if (check && (res.Length == 0 || body.Length == 0 || res[0] != body[0]))
                throw new ESDException(ESDError.BAD_RESPONSE);
            return res;
        }

        /// <summary>
        /// Polls until the device answers without error; after timeout_ms the last error is thrown,
        /// or ignored when throw_ex is false.
        /// </summary>
        public void WaitIfBusy(int timeout_ms, bool throw_ex = true)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout_ms);
            while (true)
            {
                try
                {
                    base.SendCommand(TextEncoding.GetBytes("v"));
                    return;
                }
                catch (Exception)
                {
                    if (DateTime.Now >= end)
                    {
                        if (throw_ex) throw;
                        return;
                    }
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Sends the file as hex text, so its bytes never clash with the frame's control bytes.
        /// </summary>
        public void SetLogoFile(int index, byte[] data)
        {
            for (int off = 0; off < data.Length; off += 256)
            {
                int n = Math.Min(256, data.Length - off);
                SendCommand(true, "LD;{0};{1};{2}", index, off, BitConverter.ToString(data, off, n).Replace("-", ""));
            }
            SendCommand(true, "LE;{0};{1}", index, data.Length);
        }

        public void PrintLogo()
        {
            SendCommand(true, "LP");
        }

        public void PaperFeed()
        {
            SendCommand(true, "PF");
        }
    }
}
