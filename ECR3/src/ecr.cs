// ecr: the legacy "ECR" device protocol; ECRDevice does the work, the static class ecr is its facade for FormProgressIO and the editors.
//
// Legacy frame, request and reply alike:
//   [marker][serial 6][command][data][c1 c2][ETX]
//   marker  _start_marker: 0xAA, or STX 0x02 for devices that do not answer 0xAA
//   serial  last 6 characters of serial_num, left-padded with '0' ("000000" when empty = any device)
//   c1 c2   two ASCII decimal digits of (byte)(sum of every byte after the marker, up to c1) % 100,
//           i.e. ESD's rule: 8-bit wrapping sum, then mod 100
//   ETX     0x03; a reader ends a frame only at an ETX whose two preceding digits match the sum, so
//           data may hold any byte
// Text is in Program.code_page (1253). In a reply byte 7 is the code: '@' = end / nothing more, '*' = device
// error with the decimal error number as data (ESD.err_text), any other byte = a data record.
// The device answers each request frame with ACK 0x06 (then any reply frames), NAK 0x15 when the frame is
// bad, or an error frame. Streamed lines are confirmed by the host with send_check: ACK 6 = next, NAK 21 = stop.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using Normevio;

namespace ECR3
{
    public class ECRDevice
    {
        const byte ETX = 0x03;
        const byte ACK = 0x06;
        const byte NAK = 0x15;
        const int MAX_FRAME = 8192;

        public string serial_num = "";
        public int _start_marker = 0xAA;
        Encoding oem;
        // only for ESD's checksum rule (CRC), which the legacy frame shares
        static readonly ESD esd_crc = new ESD();

        public ECRDevice()
        {
            _oeminit();
        }

        /// <summary>
        /// A port text with a '.' is an address: the shared socket (ESD.sock) is connected the way ESD
        /// does it; otherwise the serial port is opened.
        /// </summary>
        public ECRSerialPort Open(string port, int speed, FormMain owner)
        {
            ECRSerialPort p = new ECRSerialPort(port, speed);
            p._form_main = owner;
            p.ReadTimeout = 3000;
            p.WriteTimeout = 3000;
            if (p.port_name_ip.Length > 0)
                new ESD().OpenPort(port, speed);
            else
                p.Open2();
            return p;
        }

        /// <summary>
        /// Serial number ("a") and firmware version ("v") through ESD; throws when nothing answers.
        /// </summary>
        public void GetInfo(ECRSerialPort p)
        {
            string[] v = info(p).SendCommandGetArray("v");
            Program.fw_v3 = Program.str2ver(v[0]) >= 3M;
            if (Program.form_main != null)
                Program.form_main.versionToolStripStatusLabel.Text = v[0];
        }

        /// <summary>
        /// Serial number and model ("a") only.
        /// </summary>
        public void GetInfoFast(ECRSerialPort p)
        {
            info(p);
        }

        ESD info(ECRSerialPort p)
        {
            // The port stays open for the caller: the ESD object is not disposed.
            ESD esd = new ESD();
            esd.OpenPort(p);
            string[] a = esd.SendCommandGetArray("a");
            if (a[0].Length == 0)
                throw new ESDException(ESDError.BAD_RESPONSE);
            serial_num = a[0];
            Program.model_s03 = false;
            Program.protocol_version = 0;
            if (Program.form_main != null)
            {
                Program.form_main.serialToolStripStatusLabel.Text = serial_num;
                Program.form_main.versionToolStripStatusLabel.Text = a.Length > 2 ? a[2] : "";
            }
            return esd;
        }

        /// <summary>
        /// Frames a command and its data (see the top of this file).
        /// </summary>
        public byte[] frame(byte[] cmd)
        {
            string sn = serial_num.Length > 6 ? serial_num.Substring(serial_num.Length - 6) : serial_num.PadLeft(6, '0');
            byte[] f = new byte[cmd.Length + 10];
            f[0] = (byte)_start_marker;
            Encoding.ASCII.GetBytes(sn, 0, 6, f, 1);
            cmd.CopyTo(f, 7);
            int cs = esd_crc.CRC(f, 1, f.Length - 4);
            f[f.Length - 3] = (byte)('0' + cs / 10);
            f[f.Length - 2] = (byte)('0' + cs % 10);
            f[f.Length - 1] = ETX;
            return f;
        }

        public void SendCommand(ECRSerialPort p, string cmd, bool wait = true)
        {
            SendCommand(p, oem.GetBytes(cmd), wait);
        }

        /// <summary>
        /// With wait the device's acknowledgement is read (WaitForResponse).
        /// </summary>
        public void SendCommand(ECRSerialPort p, byte[] cmd, bool wait)
        {
            byte[] f = frame(cmd);
            p.DiscardInBuffer2();
            p.Write2(f, 0, f.Length);
            if (wait)
                WaitForResponse(p);
        }

        /// <summary>
        /// One reply frame, marker to ETX; acknowledgement bytes before it are skipped. Throws on a
        /// timeout, NAK or an error frame.
        /// </summary>
        public byte[] ReadLineBytes(ECRSerialPort p)
        {
            return read_frame(p, false);
        }

        /// <summary>
        /// Waits for ACK (or a reply frame); NAK, an error frame or silence throw. p may be ESD.port,
        /// which is null over TCP: then ESD.sock is read.
        /// </summary>
        public void WaitForResponse(SerialPort p)
        {
            read_frame(p, true);
        }

        public void send_check(ECRSerialPort p, int code)
        {
            p.Write2(new byte[] { (byte)code }, 0, 1);
        }

        /// <summary>
        /// The country's text encoding for FP bodies.
        /// </summary>
        public void set_country(FP fp)
        {
            fp.TextEncoding = text_encoding();
        }

        public void _oeminit()
        {
            oem = text_encoding();
        }

        public string _oemdecode(byte[] b, int offset, int count)
        {
            return count > 0 ? oem.GetString(b, offset, count) : "";
        }

        /// <summary>
        /// Device and file text codec: Program.code_page, or the system default for 0.
        /// </summary>
        internal static Encoding text_encoding()
        {
            return (Program.code_page != 0) ? Encoding.GetEncoding(Program.code_page) : Encoding.Default;
        }

        byte[] read_frame(SerialPort p, bool ack_ends)
        {
            int b;
            do
            {
                b = read_byte(p);
                if (b == ACK && ack_ends)
                    return null;
                if (b == NAK)
                    throw new ESDException(ESDError.NACK);
            } while (b != _start_marker);
            List<byte> f = new List<byte>();
            f.Add((byte)b);
            while (true)
            {
                f.Add((byte)read_byte(p));
                int n = f.Count;
                if (f[n - 1] == ETX && n >= 11 && char.IsDigit((char)f[n - 3]) && char.IsDigit((char)f[n - 2])
                    && esd_crc.CRC(f.ToArray(), 1, n - 4) == (f[n - 3] - '0') * 10 + (f[n - 2] - '0'))
                    break;
                if (n > MAX_FRAME)
                    throw new ESDException(ESDError.CRC);
            }
            byte[] res = f.ToArray();
            if (res[7] == '*')
            {
                int code;
                if (!int.TryParse(Encoding.ASCII.GetString(res, 8, res.Length - 11), out code))
                    throw new ESDException(ESDError.BAD_RESPONSE);
                throw new ESDException((ESDError)code);
            }
            return res;
        }

        /// <summary>
        /// One byte from the serial line or the shared socket; a timeout throws TIMEOUT.
        /// </summary>
        static int read_byte(SerialPort p)
        {
            int b = -1;
            try
            {
                if (p is ECRSerialPort)
                    b = ((ECRSerialPort)p).ReadByte2();
                else if (p != null)
                    b = p.ReadByte();
                else
                {
                    if (ESD.sock == null)
                        throw new ESDException(ESDError.PORT_NOT_OPEN);
                    byte[] one = new byte[1];
                    if (ESD.sock.Client.Receive(one) == 1)
                        b = one[0];
                }
            }
            catch (TimeoutException) { }
            catch (System.Net.Sockets.SocketException) { }
            if (b == -1)
                throw new ESDException(ESDError.TIMEOUT);
            return b;
        }
    }

    /// <summary>
    /// Static access to the one device object (FormMain reaches the same object as this.ecr).
    /// </summary>
    public static class ecr
    {
        public static readonly ECRDevice dev = new ECRDevice();

        public static void GetInfoFast(ECRSerialPort p) { dev.GetInfoFast(p); }
        public static void SendCommand(ECRSerialPort p, string cmd, bool wait = true) { dev.SendCommand(p, cmd, wait); }
        public static void SendCommand(ECRSerialPort p, byte[] cmd, bool wait) { dev.SendCommand(p, cmd, wait); }
        public static byte[] ReadLineBytes(ECRSerialPort p) { return dev.ReadLineBytes(p); }
        public static void WaitForResponse(SerialPort p) { dev.WaitForResponse(p); }
        public static void send_check(ECRSerialPort p, int code) { dev.send_check(p, code); }
        public static void set_country(FP fp) { dev.set_country(fp); }
        /// <summary>
        /// The legacy frame around a command and its data, for BaseECR.pack_cmd.
        /// </summary>
        public static byte[] frame(byte[] cmd) { return dev.frame(cmd); }
    }
}
