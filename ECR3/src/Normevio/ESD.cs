/*
 * Drives a fiscal device over either a serial port or a TCP socket. Each command is framed as STX,
 * payload, '/' separator, a two-digit checksum and ETX, with ENQ/ACK/NAK control bytes around it.
 * A command enters through SendCommand as string fields joined by '/' and encoded with
 * TextEncoding. The byte overload then sends it through tcp_request when the static socket is set;
 * otherwise it pings, writes a frame to the serial port and reads the answer with GetResponse.
 * Replies start with a two-hex-digit error code that is checked before the payload is returned,
 * and serial replies also refresh Status. The socket, last address, encoding and PortLog event are
 * static, so every instance shares them, and OpenPort picks TCP whenever the port name contains a
 * dot.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO.Ports;
using System.IO;
using ECR3;

namespace Normevio
{
    /// <summary>
    /// One instance owns at most one serial port, but the TCP connection lives in static fields and
    /// is shared by every instance.
    /// </summary>
    public class ESD : IDisposable
    {
        #region EVENTS
        /// <summary>
        /// data is null for open, close, connect and disconnect events, holds one byte for each
        /// serial read, and holds the whole written buffer for writes; code_page lets a listener
        /// decode the bytes.
        /// </summary>
        public delegate void LogEventHandler(byte[] data, int code_page, LogEventType type);
        /// <summary>
        /// Static, so one subscription sees traffic from every instance; each raise site checks for
        /// null first, so nothing is logged without a subscriber.
        /// </summary>
        public static event LogEventHandler PortLog = null;
        public enum LogEventType
        {
            OpenPort = 0,
            Read = 1,
            Write = 2,
            ClosePort = 3,
            TcpConnect = 4,
            TcpDisconnect = 5,
        }
        #endregion
        #region PUBLIC VARIABLES
        public const string LibVer = "1.0";
        /// <summary>
        /// Holds the exact "host[:password]" string of the last successful handshake; sio_write and
        /// sio_read pass it back to tcp_connect to reconnect a dropped socket.
        /// </summary>
        public static string last_ip = "";
        /// <summary>
        /// Whenever this is non-null, SendCommand, sio_write, sio_read and sio_wait all take the
        /// TCP path instead of the serial port.
        /// </summary>
        public static System.Net.Sockets.TcpClient sock = null;
        /// <summary>
        /// Assigned only by GetResponse on the serial path, so it stays null until the first serial
        /// reply and is not refreshed by TCP replies.
        /// </summary>
        private ESDStatus last_status;
        #endregion
        #region PROPERTIES
        public ESDStatus Status { get { return last_status; } }
        /// <summary>
        /// Assigned in the constructor; SendCommand, GetResponse and the log events all depend on
        /// it, so an instance must be created before any command is sent.
        /// </summary>
        public static System.Text.Encoding TextEncoding;
        #endregion
        #region PRIVATE VARIABLES
        #region PORT/SOCKET VARIABLES
        /// <summary>
        /// Null after ClosePort; the serial paths dereference it directly, so they need a prior
        /// successful OpenPort.
        /// </summary>
        public SerialPort port;
        #endregion
        #region SERIAL PORT VARIABLES
        // control codes
        private const byte STX = 0x02;
        private const byte ETX = 0x03;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const byte CAN = 0x18;
        private const byte ENQ = 0x05;
        /// <summary>
        /// 0x2F is ASCII '/', the field separator that SendCommand joins with, SendCommandGetArray
        /// splits on, and both checksums include.
        /// </summary>
        private const byte SEP = 0x2F;
        ArrayList ar_write;
        //retries let devices limited time to respond
        public static int retries = 5;
        private const int ENQUIRE_RETRIES = 4;
        /// <summary>
        /// Number of times tcp_request resends a whole frame while waiting for ACK.
        /// </summary>
        private const int FRAME_ACK_RETRIES = 5;
        /// <summary>
        /// Number of silent waits or too-short frames tcp_request tolerates while receiving the
        /// reply.
        /// </summary>
        private const int RECEIVE_FRAME_RETRIES = 5;
        //----
        private const int ENQ_ACK_TIMEOUT = 2;
        /// <summary>
        /// These timeouts are in seconds, because sio_wait turns them into a TimeSpan of whole
        /// seconds.
        /// </summary>
        private const int FRAME_ACK_TIMEOUT = 1;
        private const int RECEIVE_STX_TIMEOUT = 1;
        private const int RECEIVE_FRAME_TIMEOUT = 1;

        /// <summary>
        /// Milliseconds, applied to both read and write timeouts of the serial port when it is
        /// opened.
        /// </summary>
        private int rw_timeout = 3000;
        /// <summary>
        /// Milliseconds; Ping swaps this in as the read timeout for each attempt and restores the
        /// previous value afterwards.
        /// </summary>
        private int ping_timeout = 500;
        /// <summary>
        /// Size of the receive buffer in tcp_request; at most MAXFRAMELEN - 1 bytes of one frame
        /// are stored, and the rest are read and dropped.
        /// </summary>
        private const int MAXFRAMELEN = 2049;
        #endregion
        #endregion

        decimal[] dep_vat = new decimal[] { 6, 13, 24, 36, 0, 6, 6, 6, 6 };

        #region CONSTRUCTORS
        public ESD()
        {
            // Code page 1253; since the field is static, each new instance reassigns it for all
            // instances.
            TextEncoding = Encoding.GetEncoding(1253);
        }
        #endregion

        #region BASIC
        /// <summary>
        /// Only looks at the serial port, so it returns false while talking over TCP with no serial
        /// port assigned.
        /// </summary>
        public bool IsPortOpen()
        {
            if (port == null) return false;
            return port.IsOpen;
        }

        /// <summary>
        /// port0 has the form "host" or "host:password". It connects to TCP port 8000 only when
        /// there is no socket or the socket has dropped. It then sends ENQ and reads one byte at a
        /// time until ACK. A password request is answered, and a second request also closes the
        /// socket and throws. Every failure closes the socket, nulls it and throws. After success
        /// it remembers the address and updates the per-user registry key.
        /// </summary>
        private void tcp_connect(string port0)            
        {
            string pw = "";
            if (sock == null || !sock.Client.Connected)
            {
                bool pwh = false;
                string the_ip = port0;
                // Splits at the first ':', so "H:P" gives host "H" and password "P"; without a
                // colon the password stays empty.
                int i = the_ip.IndexOf(':');
                if (i != -1) 
                {
                    pw = the_ip.Substring(i + 1);
                    the_ip = the_ip.Substring(0, i);
                }
                sock = new System.Net.Sockets.TcpClient(the_ip, 8000);
                sock.ReceiveBufferSize = 8192;
                // With a 2000 ms receive timeout, a device that never answers the ENQ makes
                // Receive throw a SocketException instead of blocking forever.
                sock.ReceiveTimeout = 2000;
                sock.SendBufferSize = 8192;
                sock.SendTimeout = 1000;
                byte[] rep;
                while (true)
                {                   
                    sock.Client.Send(new byte[] { ENQ });  // request device
                    rep = new byte[1];
                    sock.Client.Receive(rep);
                    if (rep[0] == ACK) break;
                    else if (rep[0] == 0x69)
                    {   // password request
                        if (pw.Length == 0) pw = "***";
                        sock.Client.Send(ESD.TextEncoding.GetBytes(pw));
                        // The first password request only sets this flag and loops to send ENQ
                        // again; a second request means the password was rejected.
                        if (pwh)
                        {
                            sock.Close();
                            sock = null;
                            throw new Exception("Incorrect password.");
                        }
                        pwh = true;
                        continue;
                    }
                    else if (rep[0] == 0x71)
                    {
                        sock.Close();
                        sock = null;
                        throw new Exception("Wrong connection password.");
                    }
                    else if (rep[0] == 0x70)
                    {
                        sock.Close();
                        sock = null;
                        throw new Exception("Device occupied by other client.");
                    }
                    // Any other reply ends the handshake without saving the address, and the
                    // connection with it.
                    sock.Close();
                    sock = null;
                    throw new ESDException(ESDError.BAD_RESPONSE);
                }
                // The registry is written only when the address changes, so repeated reconnects to
                // the same device do not rewrite it; the Port value is set to "com0" unless it
                // already reads so.
                if (last_ip != port0)
                {
                    Program.WriteRegistry(Registry.CurrentUser, @"Software\Normevio\ECR", "LastIP", port0, RegistryValueKind.String);
                    last_ip = port0;
                }
                object port1 = Program.ReadRegistry(Registry.CurrentUser, @"Software\Normevio\ECR", "Port");
                if (port1 == null || port1.ToString() != "com0")
                {
                    Program.WriteRegistry(Registry.CurrentUser, @"Software\Normevio\ECR", "Port", "com0", RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Codes from 1 up to err1.Length - 1 index err1 directly, and codes from 100 index err100
        /// at code - 100 (101 gives err100[1]). Zero, negatives, the gap below 100 and anything
        /// past err100 give "Undefined".
        /// </summary>
        public static string err_text(int code)
        {
            if (code > 0 && code < err1.Length) return err1[code];
            else if (code >= 100 && (code - 100) < err100.Length) return err100[code - 100];
            return "Undefined";
        }
        /// <summary>
        /// On TCP it reconnects through last_ip if the socket has dropped and sends the whole
        /// buffer; otherwise it writes to the serial port, which must be open.
        /// </summary>
        public void sio_write(byte[] data)
        {
            if (sock != null)
            {
                //"tcp_write"
                if (!sock.Client.Connected) tcp_connect(ESD.last_ip);
                if (ar_write != null)
                {
                    ar_write.AddRange(data);
                    if (ar_write.Count > 256) ar_write.Clear();
                }
                sock.Client.Send(data);
                return;
            }
            port.Write(data, 0, data.Length);
        }
        private void sio_write(byte value)
        {
            sio_write(new byte[] { value });
        }
        private void sio_write(char value)
        {
            sio_write((byte)value);
        }
        /// <summary>
        /// Spins without sleeping until a byte is available on the socket or serial port, returning
        /// 0 then, or -2 once timeout whole seconds pass.
        /// </summary>
        private int sio_wait(int timeout)
        {
            DateTime now = DateTime.Now;
            DateTime final = now.Add(new TimeSpan(0, 0, timeout));
            do
            {
                if (sock != null)
                {
                    if (sock.Client.Available > 0) return 0;
                }
                else if (port.BytesToRead > 0) return 0;
                now = DateTime.Now;
            } while (now.CompareTo(final) < 0);
            return -2;
        }
        
        /// <summary>
        /// On TCP it blocks until Receive delivers exactly one byte, and a receive timeout surfaces
        /// as a SocketException; on serial it uses ReadByte with the port's ReadTimeout.
        /// </summary>
        private byte sio_read()
        {
            if (sock != null) //"tcp_read"
            {
                byte[] data = new byte[1];
                if (!sock.Client.Connected) tcp_connect(ESD.last_ip);
                data[0] = 0;
                while (sock.Client.Receive(data) != 1) ;
                return data[0];
            }
            return (byte)port.ReadByte();
        }
        /// <summary>
        /// Sends req as one frame, resending up to FRAME_ACK_RETRIES times until the device ACKs.
        /// It then reads a reply frame, checks its checksum and ACKs it. On success reply gets the
        /// frame body without the trailing separator and checksum digits, and the method returns 0.
        /// It returns -3 when no ACK or no usable reply arrives, and throws on a checksum mismatch.
        /// </summary>
        private int tcp_request(byte[] req, out byte[] reply)
        {
            reply = null;
            int retry;
            int ix;
            int res;
            byte b;
            // Send request
            byte crc3 = SEP;
            for (int k = 0; k < req.Length; k++) crc3 += req[k];
            crc3 %= 100;

            // Stale bytes from an earlier exchange are drained so they cannot be read as this
            // frame's ACK.
            while (sock.Client.Available > 0)
            {
                byte[] r1 = new byte[sock.Client.Available];
                sock.Client.Receive(r1);
            } 
            for (retry = 0; retry < FRAME_ACK_RETRIES; ++retry)
            {                
                if (sock != null)
                {
                    while (sock.Client.Available > 0)
                    {
                        byte[] r1 = new byte[sock.Client.Available];
                        sock.Client.Receive(r1);
                    } 
                }
                else
                    port.DiscardOutBuffer();   
                sio_write(STX);
                sock.Client.Send(req);
                sio_write(SEP);
                // The checksum goes out as two ASCII digits, tens first: 44 becomes '4' then '4'.
                sio_write((byte)((crc3 / 10) + '0'));
                sio_write((byte)((crc3 % 10) + '0'));
                sio_write(ETX);
                // Any byte other than ACK, or no byte within one second, falls through to resend
                // the whole frame.
                res = sio_wait(FRAME_ACK_TIMEOUT);
                if (res != -2) 
                {
                    if (res == -1) return -1;
                    b = sio_read();
                    if (b == ACK) break;	// success
                }
            }
            // retry reaches FRAME_ACK_RETRIES only when the loop ran out without a break on ACK.
            if (retry == FRAME_ACK_RETRIES) return -3;	// send fail
            // Wait for Reply           
            retry = 0;
            // Each silent one-second wait sends NAK and counts a retry; bytes other than STX are
            // skipped without counting one.
            while (retry < RECEIVE_FRAME_RETRIES)
            {
                if (sock.Client.Available == 0)
                {
                    res = sio_wait(RECEIVE_STX_TIMEOUT);
                    if (res != -2)
                    {
                        if (res == -1) return -1;
                    }
                    else
                    {
                        sio_write(NAK);
                        retry++;
                        continue;
                    }
                }
                b = sio_read();
                if (b != STX)
                {
                    continue;
                }
                byte[] raw = new byte[MAXFRAMELEN + 1];
                raw[0] = 0;
                ix = 0;
                bool frame_timeout = false;
                while (true)
                {
                    // Silence inside a frame sends NAK and drops the partial frame; the outer loop
                    // then waits for a fresh STX without counting a retry.
                    if (sock.Client.Available == 0)
                    {
                        res = sio_wait(RECEIVE_FRAME_TIMEOUT);
                        if (res != -2)
                        {
                            if (res == -1) return -1;
                        }
                        else
                        {
                            sio_write(NAK);
                            frame_timeout = true;
                            break;
                        }
                    }
                    b = sio_read();
                    if (b == ETX)
                    {
                        break;
                    }
                    // Bytes beyond the buffer limit are discarded, but reading continues until ETX
                    // so the stream stays aligned.
                    if (ix < MAXFRAMELEN - 1) raw[ix++] = b;
                }
                if (frame_timeout) continue;
                raw[ix] = 0;
                // A body needs at least the separator and two checksum digits; anything shorter is
                // NAKed and retried.
                if (ix < 3)
                {
                    sio_write(NAK);
                    retry++;
                    continue;
                }
                // The low nibble of an ASCII digit is its value, so a frame ending in '4','4'
                // gives 4*10 + 4 = 44.
                crc3 = (byte)(((raw[ix - 2] & 0x0F) * 10) + (raw[ix - 1] & 0x0F));	//CRC=(X-'0')*10+Y-'0';
                int i; byte crc;
                // The sum covers every byte before the two digits, including the separator, and
                // wraps as a byte before the modulo; a mismatch throws instead of NAKing.
                for (i = 0, crc = 0; i < ix - 2; i++) crc += raw[i];
                if (crc3 != (crc % 100)) throw new ESDException(ESDError.CRC);
                sio_write(ACK);
                // The last three bytes are the separator and the checksum digits, so a 10-byte
                // body yields a 7-byte reply.
                reply = new byte[ix - 3];
                Array.Copy(raw, 0, reply, 0, reply.Length);
                return 0;	// success
            }
            return -3;
        }
        /// <summary>
        /// A name with a dot is taken as a TCP address and connected at once, so "COM3" stays
        /// serial while a dotted host name goes to TCP.
        /// </summary>
        private bool ip_conn(string port)
        {
            if (!port.Contains(".")) return false;
            tcp_connect(port);
            if (PortLog != null) PortLog(null, ESD.TextEncoding.CodePage, LogEventType.TcpConnect);
            return true;
        }
        #region PORT MANIPULATIONS
        /// <summary>
        /// In the TCP case any earlier serial port is left as it was; in the serial case ClosePort
        /// first releases the previous port, then a new one opens with rw_timeout for reads and
        /// writes.
        /// </summary>
        public void OpenPort(string port_name, int baud_rate)
        {
            if (!ip_conn(port_name))
            {
                this.ClosePort();
                port = new SerialPort(port_name, baud_rate);
                port.ReadTimeout = rw_timeout;
                port.WriteTimeout = rw_timeout;
                port.Open();
                if (PortLog != null) PortLog(null, TextEncoding.CodePage, LogEventType.OpenPort);
            }
        }
        /// <summary>
        /// Adopts the caller's port object, opening it only if it is closed; port_name_ip decides
        /// between TCP and serial just as port_name does in the other overload.
        /// </summary>
        public void OpenPort(ECRSerialPort p)
        {
            if (!ip_conn(p.port_name_ip))
            {
                if (!p.IsOpen) p.Open();
                port = p;
                port.ReadTimeout = rw_timeout;
                port.WriteTimeout = rw_timeout;
                if (PortLog != null) PortLog(null, TextEncoding.CodePage, LogEventType.OpenPort);
            }
        }
        /// <summary>
        /// With a socket set it only raises TcpDisconnect. A serial port is closed if open, any
        /// error while closing is swallowed, and port is set to null so a later OpenPort starts
        /// fresh.
        /// </summary>
        public void ClosePort()
        {
            if (sock != null)
            {
                if (PortLog != null) PortLog(null, TextEncoding.CodePage, LogEventType.TcpDisconnect);
            }
            if (port != null)
            {
                try
                {
                    if (port.IsOpen)
                    {
                        port.Close();

                        if (PortLog != null) PortLog(null, TextEncoding.CodePage, LogEventType.ClosePort);
                    }
                }
                catch { }

                port = null;
            }
        }
        #endregion
        public void Dispose()
        {
            ClosePort();
            if (port != null) port.Dispose();
        }
        #endregion

        #region ESD COMMANDS
        #region INFORMATIVE COMMANDS
        public string GetFactoryNumber()
        {
            return SendCommand("a");
        }
        public string GetVersion()
        {
            return SendCommand("v");
        }
        /// <summary>
        /// The reply must match "ddMMyy/HHmmss" exactly, otherwise ParseExact throws
        /// FormatException.
        /// </summary>
        public DateTime GetDateTime()
        {
            return DateTime.ParseExact(SendCommand("t"), "ddMMyy/HHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion
        #region CONFIRM COMMUNICATION COMMANDS
        /// <summary>
        /// The reply is split on '/', and APN needs at least three fields, name, user and password,
        /// in that order.
        /// </summary>
        public APN GetApnSettings(string device_password)
        {
            return new APN(SendCommandGetArray("=", device_password, "H"));
        }
        public void SetApnSettings(string device_password, string apn_name, string user_name, string user_password)
        {
            SendCommand("=", device_password, "G", apn_name, user_name, user_password);
        }
        public FTP GetFtpSettings(string device_password)
        {
            return new FTP(SendCommandGetArray("=", device_password, "I"));
        }
        public void SetFtpSettings(string device_password, string address, int port, string path, string user_name, string user_password)
        {
            // Slashes become backslashes because '/' is the field separator; the FTP class turns
            // them back when reading.
            SendCommand("=", device_password, "F", address.Replace('/', '\\'), port.ToString(), path.Replace('/', '\\'), user_name, user_password);
        }
        public void SetServerSendingSettings(string device_password, Boolean forbid_invoice, Boolean forbid_receipts, Boolean forbid_report, Boolean send_only_after_report)
        {
            // The flags are added to '0' (0x30), whose low four bits are clear. Forbidding
            // receipts and sending only after a report gives 0x30 + 2 + 8 = 0x3A, sent as ':', and
            // ServerSending tests the same bits.
            byte temp = 0x30;
            if (forbid_invoice) temp += 1;
            if (forbid_receipts) temp += 2;
            if (forbid_report) temp += 4;
            if (send_only_after_report) temp += 8;
            SendCommandGetArray("=", device_password, "J", ((char)temp).ToString());
        }
        public ServerSending GetServerSendingSettings(string device_password)
        {
            return new ServerSending(SendCommandGetArray("=", device_password, "K"));
        }
        #endregion
        #region COMMANDS
        /// <summary>
        /// Over TCP it reports success at once. On serial it sends CAN then ENQ and waits for ACK
        /// with ping_timeout, making up to retries attempts and restoring the original ReadTimeout
        /// after each. ESDException.last_error is reset first, so a successful ping clears an
        /// earlier error code.
        /// </summary>
        public ESDError Ping(bool throw_ex)
        {
            ESDException.last_error = ESDError.SUCCESS;
            if (sock != null) return ESDError.SUCCESS;
            if (port == null)
            {
                if (throw_ex) throw new ESDException(ESDError.PORT_NOT_OPEN);
                else return ESDError.PORT_NOT_OPEN;
            }
            int timeout = port.ReadTimeout;
            for (int retry = 0; retry < retries; retry++)
            {
                int b = 0;
                port.ReadTimeout = ping_timeout;
                try
                {
                    byte[] cmd = new byte[] { CAN };
                    port.DiscardInBuffer();
                    port.Write(cmd, 0, cmd.Length);
                    log_output(cmd);
                    byte[] cmd1 = new byte[] { ENQ };
                    port.DiscardInBuffer();
                    port.Write(cmd1, 0, cmd1.Length);
                    log_output(cmd1);
                    b = port.ReadByte();
                    // SerialPort.ReadByte signals a timeout by throwing, which the catch absorbs;
                    // b then stays 0, which is not ACK, and the next attempt starts.
                    if (b != -1) log_input((byte)b);
                }
                catch (Exception) { /* if timeout happens will return timeout code */ }
                port.ReadTimeout = timeout;
                if ((byte)b == ACK) return ESDError.SUCCESS;
            }

            if (throw_ex) throw new ESDException(ESDError.TIMEOUT);
            else return ESDError.TIMEOUT;
        }
        public string[] SendCommandGetArray(params string[] prms)
        {
            return SendCommand(prms).Split('/');
        }
        /// <summary>
        /// Each fixed_size entry is the exact width of the next field, or -1 to read up to the next
        /// '/', and fields left after the list are split on '/'. Example: widths {2,-1} and reply
        /// "AB/xyz/q" becomes "AB/xyz/q/", giving "AB" (s[2] is '/'), then "xyz", then the rest
        /// "q".
        /// </summary>
        public string[] SendCommandGetArray(int[] fixed_size, params string[] prms)
        {
            string s = SendCommand(prms);
            ArrayList ar = new ArrayList();
            if (!s.EndsWith("/")) s += "/";
            for (int i = 0; i < fixed_size.Length; i++)
            {
                if (fixed_size[i] != -1)
                {
                    // A fixed-width field must fit in what remains and be followed directly by
                    // '/', otherwise the reply is rejected.
                    if (s.Length < fixed_size[i]) throw new ESDException(ESDError.BAD_RESPONSE);
                    else if (s.Length > fixed_size[i])
                    {
                        if (s[fixed_size[i]] != '/') throw new ESDException(ESDError.BAD_RESPONSE);
                    }
                }
                int ln = fixed_size[i];
                if (ln == -1)
                {
                    ln = s.IndexOf('/');
                    if (ln == -1) ln = s.Length;
                }
                ar.Add(s.Substring(0, ln));
                s = s.Substring(ln + 1);
            }
            // The remainder always ends with the '/' appended above, which is cut off before
            // splitting; a lone "/" adds nothing.
            if (s.Length > 1) ar.AddRange(s.Substring(0, s.Length - 1).Split('/'));
            return (string[])ar.ToArray(typeof(string));
        }
        /// <summary>
        /// Joins the fields with '/' and drops the trailing one, so ("=", "pw", "H") is sent as
        /// "=/pw/H"; no fields send an empty payload.
        /// </summary>
        public string SendCommand(params string[] prms)
        {
            string send = "";
            string sep = ESD.TextEncoding.GetString(new byte[] { SEP });
            for (int i = 0; i < prms.Length; i++) send += prms[i] + sep;
            if (prms.Length != 0) send = send.Substring(0, send.Length - 1);
            return ESD.TextEncoding.GetString(SendCommand(ESD.TextEncoding.GetBytes(send)));
        }
        /// <summary>
        /// On TCP the reply body starts with a two-character hex error code. Any code other than
        /// "00" in a reply longer than three bytes throws with the err_text message, so "65" maps
        /// to 101. On serial it builds the frame, pings, writes it, requires an ACK and lets
        /// GetResponse read and check the answer.
        /// </summary>
        public byte[] SendCommand(byte[] data_cmd)
        {
            byte[] frame;

            if (sock != null)
            {
                byte[] res;
                switch (tcp_request(data_cmd, out res))
                {
                    case 0:
                        int code = 0;
                        if (res.Length > 3)
                        {
                            string hex8 = TextEncoding.GetString(res, 0, 2);
                            if (hex8 != "00")
                            {
                                int.TryParse(hex8, System.Globalization.NumberStyles.HexNumber, null, out code);
                                throw new Exception(string.Format("Error 0x{0}\r\n\r\n{1}", hex8, err_text(code)));
                            }
                        }
                        // The first nine bytes are skipped; in the serial layout read by
                        // GetResponse these are the error code, the two status fields and their
                        // separators. A reply of nine bytes or fewer yields an empty array.
                        if (res.Length > 9)
                        {
                            byte[] data1 = new byte[res.Length - 9];
                            Array.Copy(res, 9, data1, 0, data1.Length);
                            return data1;
                        }
                        break;
                    case -1: throw new Exception("Communication Error.");
                    case -2: throw new Exception("Device missing or busy.");
                    case -3: throw new Exception("No reply from device.");
                }
                return new byte[0];
            }
            // The frame adds five bytes: STX, separator, two checksum digits and ETX. For "a" it
            // is 02 61 2F '4' '4' 03.
            frame = new byte[data_cmd.Length + 5];
            frame[0] = STX;
            data_cmd.CopyTo(frame, 1);
            frame[frame.Length - 4] = SEP;
            // The checksum covers the payload and the separator, which sits at index Length - 4.
            int crc = CRC(frame, 1, frame.Length - 4);
            // "d2" pads single digits, so a checksum of 7 is sent as '0','7'.
            char[] crc_char = crc.ToString("d2").ToCharArray();
            frame[frame.Length - 3] = (byte)crc_char[0];
            frame[frame.Length - 2] = (byte)crc_char[1];
            frame[frame.Length - 1] = ETX;

            // Throws unless the device answers ENQ with ACK, so the frame is written only to a
            // responsive device.
            Ping(true);

            try
            {
                port.DiscardInBuffer();
                port.Write(frame, 0, frame.Length);
                log_output(frame);
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(TimeoutException))
                    throw new ESDException(ESDError.TIMEOUT);
                else
                    throw new ESDException(ESDError.UNKNOWN);
            }

            int p = port.ReadByte();
            if (p != -1) log_input((byte)p);
            else throw new ESDException(ESDError.TIMEOUT);
            // The device must ACK the frame itself before a reply frame is read; NAK and any other
            // byte are reported as different errors.
            if (p == NAK) throw new ESDException(ESDError.NACK);
            else if (p != ACK) throw new ESDException(ESDError.UNKNOWN);

            // The ACK is written in finally, so the device gets it whether GetResponse returns or
            // throws.
            try { return GetResponse(); }
            finally
            {
                byte[] cmd1 = new byte[] { ACK };
                port.DiscardInBuffer();
                port.Write(cmd1, 0, cmd1.Length);
                log_output(cmd1);
            }
        }
        /// <summary>
        /// Expects STX, a two-hex-digit error code, '/', a device status byte in hex, '/', a
        /// function status byte in hex, '/', then an optional payload and '/', the two checksum
        /// digits and ETX. A 13-byte frame has no payload. A longer frame returns the bytes from
        /// index 10 up to the separator before the checksum.
        /// </summary>
        public byte[] GetResponse()
        {
            List<byte> frame = new List<byte>();
            int p = port.ReadByte();
            // The first byte must be STX; a -1 from ReadByte skips the loop and ends in TIMEOUT
            // below.
            if (p != -1 && p != STX) throw new ESDException(ESDError.BAD_RESPONSE);
            while (p != -1)
            {
                log_input((byte)p);
                frame.Add((byte)p);
                if ((byte)p == ETX)
                {
                    byte[] frm = frame.ToArray();
                    // The checksum digits sit just before ETX; int.Parse throws FormatException if
                    // they are not digits.
                    int crc = int.Parse(TextEncoding.GetString(frm, frm.Length - 3, 2));
                    int crcExp = CRC(frm, 1, frm.Length - 4);
                    if (crc != crcExp) throw new ESDException(ESDError.CRC);
                    // The code is parsed as hex and cast to ESDError; "00" passes, and other codes
                    // throw an ESDException whose Message falls back to err_text for unnamed
                    // codes.
                    ESDError err = (ESDError)Convert.ToByte(TextEncoding.GetString(frm, 1, 2), 16);
                    if (err != ESDError.SUCCESS)
                        throw new ESDException(err);
                    // Status is refreshed only after the checksum and error code pass; bad hex
                    // throws INVALID_STATUS from ESDStatus.
                    last_status = new ESDStatus(TextEncoding.GetString(frm, 4, 2), TextEncoding.GetString(frm, 7, 2));
                    if (frm.Length > 13)
                    {
                        byte[] rply = new byte[frm.Length - 14];
                        Array.Copy(frm, 10, rply, 0, rply.Length);
                        return rply;
                    }
                    else return new byte[0];
                }
                p = port.ReadByte();
            }
            // Reached only when ReadByte returns -1 before ETX arrives.
            throw new ESDException(ESDError.TIMEOUT);
        }
        #endregion
        #endregion

        /// <summary>
        /// Adds the bytes with byte wraparound and returns the sum modulo 100, always 0 to 99; 0xFF
        /// + 0x02 wraps to 1 and gives 1.
        /// </summary>
        public int CRC(byte[] packet, int offset, int len)
        {
            byte crc = 0;
            for (int i = 0; i < len; i++) crc += packet[offset + i];
            return crc % 100;
        }
        #region LOGGING
        /// <summary>
        /// Raises one Read event per byte, which is how GetResponse and SendCommand log serial
        /// input.
        /// </summary>
        private void log_input(byte data)
        {
            if (PortLog != null)
            {
                byte[] temp = new byte[1];
                temp[0] = data;
                PortLog(temp, ESD.TextEncoding.CodePage, LogEventType.Read);
            }
        }

        /// <summary>
        /// Logs only the first count bytes, copying them when the array is longer; a count of zero
        /// or less logs nothing.
        /// </summary>
        private void log_input(byte[] data, int count)
        {
            if (PortLog != null && count > 0)
            {
                if (data.Length > count)
                {
                    byte[] temp = new byte[count];
                    Array.Copy(data, 0, temp, 0, count);
                    PortLog(temp, ESD.TextEncoding.CodePage, LogEventType.Read);
                }
                else
                {
                    PortLog(data, ESD.TextEncoding.CodePage, LogEventType.Read);
                }
            }
        }

        private void log_output(byte[] data)
        {
            if (PortLog != null) PortLog(data, ESD.TextEncoding.CodePage, LogEventType.Write);
        }
        #endregion

        #region PUBLIC CLASSES
        /// <summary>
        /// Built from a '/'-split reply; fewer than three fields is rejected and extra fields are
        /// ignored.
        /// </summary>
        public class APN
        {
            public string Name { get; private set; }
            public string User { get; private set; }
            public string Password { get; private set; }
            public APN(string[] data)
            {
                if (data.Length < 3) throw new ESDException(ESDError.BAD_RESPONSE);
                Name = data[0];
                User = data[1];
                Password = data[2];
            }
        }
        /// <summary>
        /// Needs five fields with a numeric port; backslashes are turned back into slashes, undoing
        /// SetFtpSettings.
        /// </summary>
        public class FTP
        {
            public string Address { get; private set; }
            public int Port { get; private set; }
            public string Path { get; private set; }
            public string User { get; private set; }
            public string Password { get; private set; }
            public FTP(string[] data)
            {
                int port;
                if (data.Length < 5 || !int.TryParse(data[1], out port)) throw new ESDException(ESDError.BAD_RESPONSE);
                Address = data[0].Replace('\\', '/');
                Port = port;
                Path = data[2].Replace('\\', '/');
                User = data[3];
                Password = data[4];
            }
        }
        /// <summary>
        /// The reply is a single character whose code carries the flag bits: ':' is 0x3A, which
        /// sets bits 2 and 8, so receipts are forbidden and sending happens only after a report.
        /// </summary>
        public class ServerSending
        {
            public Boolean InvoicesSendingForbidden { get; private set; }
            public Boolean ReceiptsSendingForbidden { get; private set; }
            public Boolean ReportsSendingForbidden { get; private set; }
            public Boolean SendingOnlyAfterReport { get; private set; }
            public int Options { get; private set; }
            public ServerSending(string[] data)
            {
                if (data.Length < 1 || data[0].Length > 1) throw new ESDException(ESDError.BAD_RESPONSE);
                Options = (byte)data[0][0];
                InvoicesSendingForbidden = (Options & 1) != 0;
                ReceiptsSendingForbidden = (Options & 2) != 0;
                ReportsSendingForbidden = (Options & 4) != 0;
                SendingOnlyAfterReport = (Options & 8) != 0;
            }
        }
        /// <summary>
        /// Holds the device and function status bytes from a serial reply, and each property tests
        /// one bit of them.
        /// </summary>
        public class ESDStatus
        {
            private byte s_dev, s_func;
            public Boolean dev_bat { get { return (s_dev & 0x80) != 0; } }	// Low battery 
            public Boolean dev_fcon { get { return (s_dev & 0x40) != 0; } }	// Fiscal memory disconnected
            public Boolean dev_user { get { return (s_dev & 0x20) != 0; } }
            public Boolean dev_pcon { get { return (s_dev & 0x10) != 0; } }	// Printer disconnected
            public Boolean dev_cmos { get { return (s_dev & 0x08) != 0; } }	// RTC clock error
            public Boolean dev_pend { get { return (s_dev & 0x04) != 0; } }	// Printer paper low
            public Boolean dev_fatal { get { return (s_dev & 0x02) != 0; } }        // Fatal error
            public Boolean dev_busy { get { return (s_dev & 0x01) != 0; } }	// Command execution
            public Boolean func_fful { get { return (s_func & 0x80) != 0; } }        // Fiscal Memory full
            public Boolean func_dful { get { return (s_func & 0x40) != 0; } }        // Fiscal Memory 95% full
            public Boolean func_fwarn { get { return (s_func & 0x20) != 0; } }       // There were errors in firmware validation
            public Boolean func_rcvr { get { return (s_func & 0x08) != 0; } }        // Firmware recovery procedure
            public Boolean func_sip { get { return (s_func & 0x04) != 0; } }         // Fiscal receipt is open
            public Boolean func_day { get { return (s_func & 0x02) != 0; } }         // Fiscal day is open
            /// <summary>
            /// Each argument is two hex digits, so "81" gives 0x81, setting dev_bat and dev_busy;
            /// non-hex input throws INVALID_STATUS.
            /// </summary>
            public ESDStatus(string devStatusHexStr, string funcStatusHexStr)
            {
                try
                {
                    s_dev = Convert.ToByte(devStatusHexStr, 16);
                    s_func = Convert.ToByte(funcStatusHexStr, 16);
                }
                catch { throw new ESDException(ESDError.INVALID_STATUS); }
            }
        }
        #endregion

        /// <summary>
        /// Indexed directly by error code; entry 0 is never returned because err_text requires a
        /// code above zero.
        /// </summary>
        private static string[] err1 = new string[]{
"",
"The protocol command expects more fields",
"A protocol command field is longer than expected",
"A protocol command filed is smaller than expected",
"Check the protocol command fields",
"Check the protocol command fields",
"The protocol command is not supported",
"The PLU code doesn’t exist",
"The DPT Code doesn’t exist",
"Wrong VAT code",
"The Clerk’s index number doesn’t exist",
"Wrong Clerk’s password",
"The payment code doesn’t exist",
"The requested Fiscal record doesn’t exist",
"The requested Fiscal record type doesn’t exist",
"Printing type error",
"The day is open, issue a Z- Report first",
"Disconnect Jumpers first",
"Wrong TIME, call SERVICE",
"NOT USED",
"A transaction is open, close the transaction first",
"Invalid Payment",
"CASH IN/OUT transaction in progress",
"Wrong VAT rate",
"Price Error",
"The online communication of the ECR is ON",
"The ECR is busy, try again later",
"Invalid sales operation",
"Invalid Discount/Markup type",
"No more headers can be programmed",
"A user’s report is open",
"A user’s report is open",
"The Fiscal Memory has no transactions",
"Discount/Markup index number error",
"You can’t program any more PLUs",
"Error in BMP Data",
"The BMP index number doesn’t exist",
"The category index number doesn’t exist",
"NOT USED",
"Error printing type",
"NOT USED",
"No more sales can be performed",
"Keyboard error-or keyboard disconnected",
"Battery error-or battery low"
                                     };

        /// <summary>
        /// Indexed by error code minus 100, so code 100 maps to the first entry.
        /// </summary>
        private static string[] err100 = new string[]{

"Larger Quantity Value than the one allowed ",
"Larger Sales Value than the one allowed.",
"PLU does not exist.",
"DPT does not exist.",
"There is an open receipt",
"There is an open CASH IN.",
"There is an open CASH OUT.",
"Negative VAT amount.",
"No open receipt.",
"No transactions in the receipt.",
"Action is not allowed",
"The total payment amount must be inserted first ",
"Negative total is not allowed.",
"Subtotal must be inserted first",
"Change are not allowed",
"There is an open receipt.",
"There is an open CASH IN/OUT.",
"There is not an open CASH IN.",
"There is not an open CASH OUT.",
"Wrong payment code.",
"Wrong DPT code.",
"Ticket’s decimal quantity is not allowed.",
"No zero Discount/Markup is allowed.",
"Discount/Markup limit is exceeded.",
"No zero PLU/DPT sale is allowed.",
"The DPT/PLU is not active.",
"The maximum allowed receipt’s total is exceeded. ",
"The maximum sales total is exceeded.",
"Coupon discount in subtotal is not allowed.",
"No more discount/markup is allowed, a sale must occur first.",
"Wrong DATE-TIME Call Service.",
"No negative VAT amount is allowed",
"Subtotal must be pressed first before Discount/Markup.",
"No Discount/Markup is allowed in Subtotal.",
"There are no fiscal data for the requested period.",
"The Discount/Markup is not active.",
"Fiscal Memory is full",
"There are no transactions.",
"Clerk is not allowed to perform ths action",
"No daily transactions",
"Wrong DATE, call SERVICE",
"Wrong TIME, call SERVICE",
"Fiscal MEMORY disconnected",
"There daily transactions, issue a Z report first",
"Access only to SERVICE",
"Paper End in Journal Station",
"Paper End in Receipt Station",
"Printer Head open",
"Printer Disconnected",
"Fiscal Memory Error",
"You cannot program any more PLUs cause the PLU index number is exceeded",
"You cannot program this Discount/Markup",
"The Client Code does not exist",
"You cannot program 2 different VAT rates to have the same value",
"No sales are allowed after a ticket discount",
"No more Headers can be programmed",
"The PLUS must be zeroed first",
"A Z READ must be issued first",
"Inactive Payment"
                                             };
    }
}
