// DeviceStandIn: STAND-IN for the Brivalin fiscal device (no real device here). Plays it on TCP 127.0.0.1:8000 (ESD's handshake) and on a pseudo-terminal whose path it prints first.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace DeviceStandIn
{
    /// <summary>
    /// Reads the bytes of one link (pty or TCP connection) and answers ESD frames:
    /// ENQ -> ACK; STX body '/' d1 d2 ETX -> ACK (NAK on a bad checksum), then the reply frame;
    /// NAK -> the last reply again; CAN and the host's ACK are ignored.
    /// </summary>
    class Session
    {
        public const byte STX = 0x02, ETX = 0x03, ENQ = 0x05, ACK = 0x06, NAK = 0x15;
        Device dev;
        Action<byte[]> write;
        List<byte> frame = new List<byte>();
        bool in_frame;
        byte[] last;
        Legacy legacy;

        public Session(Device dev, Action<byte[]> write) { this.dev = dev; this.write = write; }

        public void feed(byte b)
        {
            if (in_frame)
            {
                if (b == ETX) { in_frame = false; on_frame(frame.ToArray()); }
                else if (frame.Count < 1 << 20) frame.Add(b);
                return;
            }
            // a legacy "ecr" frame would start here with its own start marker
            if ((legacy ?? (legacy = new Legacy(dev, write))).feed(b)) return;
            if (b == STX) { in_frame = true; frame.Clear(); }
            else if (dev.silent) return;
            else if (b == ENQ) write(new[] { ACK });
            else if (b == NAK && last != null) write(last);
        }

        void on_frame(byte[] f)
        {
            if (dev.silent) return;
            int n = f.Length;
            if (n < 3 || f[n - 3] != '/' || Device.crc_of(f, 0, n - 2) != (f[n - 2] - '0') * 10 + (f[n - 1] - '0'))
            {
                write(new[] { NAK });
                return;
            }
            write(new[] { ACK });
            last = dev.reply_frame(Device.enc.GetString(f, 0, n - 3));
            write(last);
        }
    }

    static class Program
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100;
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr n);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr n);
        [DllImport("libc")] static extern int symlink(string target, string path);
        [DllImport("libc")] static extern int unlink(string path);
        [DllImport("libc")] static extern IntPtr readlink(string path, byte[] buf, IntPtr n);

        static int Main(string[] args)
        {
            string state = null, link = null;
            int tcp_port = 8000;
            bool log = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--state": state = args[++i]; break;
                    case "--tcp-port": tcp_port = int.Parse(args[++i]); break;
                    case "--link": link = args[++i]; break;
                    case "--log": log = true; break;
                    default:
                        Console.Error.WriteLine("usage: mono DeviceStandIn.exe [--state FILE] [--tcp-port N (0 = none)] [--link /dev/ttyS90] [--log]");
                        return 2;
                }
            }
            Device dev = new Device(state);
            dev.log = log;

            // pseudo-terminal: the master is ours, one slave fd stays open so reads never fail
            // with EIO while the client has its port closed (ClassESD reopens it per command)
            int master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                Console.Error.WriteLine("cannot open a pseudo-terminal");
                return 1;
            }
            string pts = Marshal.PtrToStringAnsi(ptsname(master));
            open(pts, O_RDWR | O_NOCTTY);
            byte[] tio = new byte[256];
            tcgetattr(master, tio);
            cfmakeraw(tio);
            tcsetattr(master, 0, tio);
            Console.WriteLine(pts);
            if (link != null)
            {
                if (readlink(link, new byte[512], (IntPtr)512).ToInt64() > 0) unlink(link);
                Console.WriteLine(symlink(pts, link) == 0 ? link : "no link " + link);
            }
            Console.Out.Flush();

            if (tcp_port > 0)
            {
                try
                {
                    TcpListener l = new TcpListener(IPAddress.Loopback, tcp_port);
                    l.Start();
                    new Thread(() => { while (true) { Socket s = l.AcceptSocket(); new Thread(() => tcp_client(dev, s)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
                }
                catch (Exception e) { Console.Error.WriteLine("no TCP on " + tcp_port + ": " + e.Message); }
            }

            Session ser = new Session(dev, b => write(master, b, (IntPtr)b.Length));
            byte[] buf = new byte[4096];
            while (true)
            {
                long n = read(master, buf, (IntPtr)buf.Length).ToInt64();
                if (n <= 0) { Thread.Sleep(50); continue; }
                for (int i = 0; i < n; i++) ser.feed(buf[i]);
            }
        }

        /// <summary>
        /// One TCP connection: ENQ -> ACK, or, when a connection password is set (NP;Z;A;0 and
        /// NP;Z;1), ENQ -> 0x69, the client's password bytes, ENQ -> ACK (0x71 if wrong). Then
        /// ESD frames as on the serial line until the client closes.
        /// </summary>
        static void tcp_client(Device dev, Socket s)
        {
            try
            {
                byte[] buf = new byte[4096];
                if (s.Receive(buf, 1, SocketFlags.None) != 1 || buf[0] != Session.ENQ || dev.silent) { s.Close(); return; }
                string pw;
                lock (dev) pw = dev.get("Z;A") == "1" ? "" : dev.get("Z;1").Substring(dev.get("Z;1").IndexOf(';') + 1);
                if (pw.Length > 0)
                {
                    s.Send(new byte[] { 0x69 });
                    s.ReceiveTimeout = 3000;
                    List<byte> got = new List<byte>();
                    while (s.Receive(buf, 1, SocketFlags.None) == 1 && buf[0] != Session.ENQ) got.Add(buf[0]);
                    s.ReceiveTimeout = 0;
                    if (Device.enc.GetString(got.ToArray()) != pw) { s.Send(new byte[] { 0x71 }); s.Close(); return; }
                }
                s.Send(new[] { Session.ACK });
                Session ses = new Session(dev, b => s.Send(b));
                int n;
                while ((n = s.Receive(buf)) > 0)
                    for (int i = 0; i < n; i++) ses.feed(buf[i]);
            }
            catch (Exception) { }
            s.Close();
        }
    }
}
