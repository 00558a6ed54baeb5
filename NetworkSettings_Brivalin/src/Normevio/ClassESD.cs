//
//  Controller class of [ Enterprise Serial Device ]
//

using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Threading;
using System.Linq;

namespace Normevio
{
    /// <summary>
    /// Drives a serial device with framed commands of the form STX data SEP two-digit checksum ETX.
    /// Each command is preceded by a CAN/ENQ ping that must be answered with ACK. The port is
    /// either opened by the caller through OpenPort, or opened and closed around a single call by
    /// PingWithOpen and DirectCommand using the stored settings.
    /// </summary>
    public class ClassESD : IDisposable
    {
        public const string LibVer = "0.2";

        /// <summary>
        /// Decodes the two status bytes that GetResponse takes from every successful reply.
        /// </summary>
        public class ESDStatus
        {
            byte s_dev, s_func;

            // Device status
            public bool dev_bat { get { return (s_dev & 0x80) != 0; } }     // EKLZ battery run
            public bool dev_fcon { get { return (s_dev & 0x40) != 0; } }    // Fiscalization complete
            public bool dev_user { get { return (s_dev & 0x20) != 0; } }    // DUEF/MRC has programed [ BLINK LED ]
            public bool dev_pcon { get { return (s_dev & 0x10) != 0; } }    // Personalization complete
            public bool dev_cmos { get { return (s_dev & 0x08) != 0; } }    // Problem with clock [ automatic correction was performed ]
            public bool dev_pend { get { return (s_dev & 0x04) != 0; } }    // Device has open document
            public bool dev_fatal { get { return (s_dev & 0x02) != 0; } }   // Device is in fatal state
            public bool dev_busy { get { return (s_dev & 0x01) != 0; } }    // Device is busy

            // Device functional status
            public bool func_fful { get { return (s_func & 0x80) != 0; } }  // The fiscal memory is full / no free blocks
            public bool func_dful { get { return (s_func & 0x40) != 0; } }  // The received buffer is overwhelmed
            public bool func_fwarn { get { return (s_func & 0x20) != 0; } } // Problems with the resource of FM
            public bool func_rcvr { get { return (s_func & 0x08) != 0; } }  // The FM autorecovery operation has finished
            public bool func_sip { get {return (s_func & 0x04) != 0;} }
            public bool func_day { get { return (s_func & 0x02) != 0; } }   // Daily Z Report is not printed [ LED ]

            /// <summary>
            /// Example: "A1" parses to 0xA1, which sets dev_bat (0x80), dev_user (0x20) and
            /// dev_busy (0x01). A string that is not valid hex raises ESDException with
            /// INVALID_STATUS.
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
        private ESDStatus last_status;

        // Code page and encoding used in instance
        public static Encoding TextEncoding;

        // Port instance
        private SerialPort port;
        /// <summary>
        /// Read and write timeout in milliseconds, applied in OpenPort.
        /// </summary>
        private int rw_timeout = 3000;

        /// <summary>
        /// Number of CAN/ENQ attempts Ping makes before reporting PING_TIMEOUT.
        /// </summary>
        private int retries = 3;

        // TLV bytes
        const byte STX = 0x02;
        const byte ETX = 0x03;
        const byte ACK = 0x06;
        const byte NAK = 0x15;
        const byte CAN = 0x18;
        const byte ENQ = 0x05;
        const byte SEP = 0x2F;

        public delegate void LogEventHandler(byte[] data, int code_page, LogEventType type);

        public enum LogEventType { OpenPort, Read, Write, ClosePort }
        /// <summary>
        /// The event is static, so every instance's traffic goes to the same subscribers; open and
        /// close events carry null data.
        /// </summary>
        public static event LogEventHandler PortLog;

        public ESDStatus Status { get { return last_status; } }

        /// <summary>
        /// TextEncoding is static, so each new instance resets code page 1253 for all instances.
        /// All string-to-byte conversions and log code pages use it.
        /// </summary>
        public ClassESD()
        {
            // Default encoding
            TextEncoding = Encoding.GetEncoding(1253);
        }

        public bool IsPortOpen()
        {
            return port != null && port.IsOpen;
        }

        public void OpenPort(string port_name, int baud_rate)
        {
            // Closing first lets a second OpenPort replace the previous port.
            this.ClosePort();
            this.port = new SerialPort(port_name, baud_rate);
            this.port.ReadTimeout = this.rw_timeout;
            this.port.WriteTimeout = this.rw_timeout;
            this.port.Open();
            if (PortLog != null) PortLog(null, TextEncoding.CodePage, LogEventType.OpenPort);
        }

        public void ClosePort()
        {
            if (port != null)
            {
                try
                {
                    if (port.IsOpen)
                    {
                        port.Close();
                        if (PortLog != null) PortLog( null, TextEncoding.CodePage, LogEventType.ClosePort);
                    }
                }
                catch { }
                // The field is cleared even when Close throws, so IsPortOpen reports false
                // afterwards.
                this.port = null;
            }
        }

        public void Dispose()
        {
            this.ClosePort();
            if (port != null) port.Dispose();
        }
        private string COM;private int BAUD = 115200;
        /// <summary>
        /// Stores the port name and baud rate that PingWithOpen and DirectCommand open on each
        /// call; BAUD is 115200 until this is called.
        /// </summary>
        public void ServerSetDeviceSerialPortSettings(string com,int baud) {
        COM = com;
        BAUD = baud;
        }
        //------------------------------------------------------------------------------
        //  Special commands
        //------------------------------------------------------------------------------
        public void StartFiscalization(string password, string vkn, string bpn, string taxoffice)
        {
            // PadRight fills short values to the fixed widths 12, 10 and 32 but does not shorten
            // longer values.
            SendCommand("q", password, "1",  vkn.PadRight(12, ' '), bpn.PadRight(10, ' '), taxoffice.PadRight(32, ' '));
        }

        public void ConfirmFiscalization(string password)
        {
            SendCommand("q", password, "2");
        }

        public string GetFactoryNumber()
        {
            return SendCommand("a");
        }

        public string GetVersion()
        {
            return SendCommand("v");
        }

        public DateTime GetDateTime()
        {
            // The reply must have the exact form ddMMyy/HHmmss, or ParseExact throws
            // FormatException.
            return DateTime.ParseExact(SendCommand("t"), "ddMMyy/HHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }       

        //------------------------------------------------------------------------------
        //          Low level
        //------------------------------------------------------------------------------
        public ESDError PingWithOpen(bool throw_ex)
        {
            // Waits 200 ms before opening the port.
            Thread.Sleep(200);
            OpenPort(COM,BAUD);
            try { return Ping(throw_ex); }
            finally { ClosePort(); }
        }
            // Check connection
            public ESDError Ping(bool throw_ex)
        {
            // Clears the shared last error so a successful ping leaves SUCCESS behind.
            ESDException.last_error = ESDError.SUCCESS;
            if (port == null) {
                if(throw_ex) throw new ESDException(ESDError.PORT_NOT_OPEN);
                return ESDError.PORT_NOT_OPEN;
            }

            // Each try sends CAN and then ENQ and reads one byte. Anything other than ACK, or no
            // byte within the read timeout, counts as a failed try.
            for (int i = 0; i < retries; i++)
            {
                // CAN
                byte[] s1 = new byte[] { CAN };
                port.DiscardInBuffer();
                port.Write(s1, 0, s1.Length);
                log_output(s1);

                // ENQ
                byte[] s2 = new byte[] { ENQ };
                port.DiscardInBuffer();
                port.Write(s2, 0, s2.Length);
                log_output(s2);

                // Any byte
                int b;
                // A read that gets no byte within rw_timeout becomes -1 and counts as a failed
                // try.
                try { b = port.ReadByte(); } catch (TimeoutException) { b = -1; }
                if (b != -1) log_input((byte)b);
                if (b == ACK) return ESDError.SUCCESS;
            }
            if (throw_ex) throw new ESDException(ESDError.PING_TIMEOUT);
            return ESDError.PING_TIMEOUT;
        }

        /// <summary>
        /// The whole string is sent as one frame body, so any '/' in it is sent unchanged.
        /// </summary>
        public string DirectCommand(string cmd)
        {
            OpenPort(COM,BAUD);
            try { return SendCommand(cmd); }
            finally { ClosePort(); }
        }
        public string[] SendCommandGetArray(params string[] prms)
        {
            // Splits the reply on '/', the byte value of SEP.
            return SendCommand(prms).Split('/');
        }
        public string SendCommand(params string[] prms)
        {
            string str = "";
            string sep = TextEncoding.GetString(new byte[] { SEP });
            for (int i = 0; i < prms.Length; i++)
                str += prms[i] + sep;
            // Drops the trailing separator; for example, ("q", "P", "2") becomes "q/P/2". With no
            // parameters the body is empty.
            if (prms.Length > 0) str = str.Substring(0, str.Length - 1);
            return TextEncoding.GetString(SendCommand(TextEncoding.GetBytes(str)));
        }
 
        public byte[] SendCommand(byte[] data_cmd)
        {
            // Prepare command body
            byte[] cmd = new byte[data_cmd.Length + 5];
            // The frame adds 5 bytes to the body. For "a" the frame is STX, 'a', SEP, '4', '4',
            // ETX, because the checksum covers 'a' (97) and SEP (47): 144 % 100 = 44.
            cmd[0] = STX;
            data_cmd.CopyTo(cmd, 1);
            cmd[cmd.Length - 4] = SEP;
            int crc = CRC(cmd, 1, cmd.Length - 4);
            // The checksum is always 0..99, so "d2" yields exactly two digits; 7 becomes "07".
            char[] crcForm = crc.ToString("d2").ToCharArray();
            cmd[cmd.Length - 3] = (byte)crcForm[0];
            cmd[cmd.Length - 2] = (byte)crcForm[1];
            cmd[cmd.Length - 1] = ETX;

            // Send command, answer ACK or NAK
            Ping(true);
            try
            {
                // Ping(true) has already confirmed the device and throws if it did not answer with
                // ACK. The device must then acknowledge the frame itself: NAK raises NACK, and any
                // other byte raises UNKNOWN.
                port.DiscardInBuffer();
                port.Write(cmd, 0, cmd.Length);
                log_output(cmd);
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(TimeoutException))
                    throw new ESDException(ESDError.TIMEOUT);
                else
                    throw new ESDException(ESDError.UNKNOWN);
            }
            int b = port.ReadByte();
            if (b != -1) log_input((byte)b); else throw new ESDException(ESDError.TIMEOUT);
            if (b == NAK) throw new ESDException(ESDError.NACK);
            if (b != ACK) throw new ESDException(ESDError.UNKNOWN);

            // Read response and return it
            try
            {
                // The finally block sends ACK even when GetResponse throws because of a checksum
                // or error code.
                return GetResponse();
            }
            finally
            {
                // Send ACK acknowledging response receipt
                byte[] s = new byte[] { ACK };
                port.DiscardInBuffer();
                port.Write(s, 0, s.Length);
                log_output(s);
            }
        }

        public byte[] GetResponse()
        {
            List<byte> resp = new List<byte>();
            int b = port.ReadByte();
            // Any first byte other than STX raises WRONG_START_BYTE before anything is stored.
            if (b != -1 && b != STX) throw new ESDException(ESDError.WRONG_START_BYTE);

            // Response is STX [..] <CRC> ETX, waiting for ETX
            while (b != -1)
            {
                // Bytes are collected up to and including ETX.
                log_input((byte)b);
                resp.Add((byte)b);
                if ((byte)b == ETX)
                {
                    // Reply layout: STX at 0, hex error code at 1–2, device status at 4–5,
                    // functional status at 7–8, data from 10, then SEP, two checksum digits and
                    // ETX.
                    byte[] res = resp.ToArray();

                    // Check CRC
                    int crc = Int32.Parse(TextEncoding.GetString(res, res.Length-3, 2));
                    int crcExp = CRC(res, 1, res.Length - 4);
                    if (crc != crcExp) throw new ESDException(ESDError.CRC);

                    // Get error code
                    ESDError err = (ESDError)Convert.ToByte(TextEncoding.GetString(res, 1, 2), 16);
                    // The error code is two hex digits; any value other than SUCCESS is thrown
                    // before the status is updated.
                    if (err != ESDError.SUCCESS) throw new ESDException(err);

                    // Update status
                    this.last_status = new ESDStatus(TextEncoding.GetString(res, 4, 2), TextEncoding.GetString(res, 7, 2));

                    // Return data before ETX
                    if (res.Length > 13)
                    {
                        // Example: a 17-byte reply returns the 3 bytes at indices 10–12. A 14-byte
                        // reply returns an empty array, and so does any reply of 13 bytes or
                        // fewer.
                        byte[] result = new byte[res.Length - 14];
                        Array.Copy(res, 10, result, 0, result.Length);
                        return result;
                    }
                    return new byte[0];
                }
                b = port.ReadByte();
            }
            throw new ESDException(ESDError.TIMEOUT);
        }

        //------------------------------------------------------------------------------
        //          Helper functions
        //------------------------------------------------------------------------------
        public int CRC(byte[] packet, int offset, int len)
        {
            // The sum is kept in a byte, so it wraps modulo 256 before the % 100. For example, a
            // total of 300 becomes 44, so the checksum is 44.
            byte sum = 0;
            for (int i = 0; i < len; i++) sum += packet[offset + i];
            return sum % 100;
        }

        // Logging functions
        private void log_input(byte data)
        {
            if (PortLog != null) PortLog(new byte[] { data }, TextEncoding.CodePage, LogEventType.Read);
        }

        /// <summary>
        /// Logs only the first count bytes, copying them when the buffer is longer; it does nothing
        /// when count is 0 or below.
        /// </summary>
        private void log_input(byte[] data, int count)
        {
            if (PortLog != null && count > 0)
            {
                if (data.Length > count)
                {
                    byte[] buf = new byte[count];
                    Array.Copy(data, 0, buf, 0, count);
                    PortLog(buf, TextEncoding.CodePage, LogEventType.Read);
                }
                else
                    PortLog(data, TextEncoding.CodePage, LogEventType.Read);
            }
        }

        private void log_output(byte[] data)
        {
            if (PortLog != null) PortLog(data, TextEncoding.CodePage, LogEventType.Write);
        }
        
    }
}
