/*
 * Lets callers use one set of read, write and discard calls whether the device sits on a serial
 * line or behind the shared socket in Normevio.FP.sock. The constructor fixes the mode once from
 * the port string.
 */
using System;
using System.IO.Ports;

namespace ECR3
{
    /// <summary>
    /// Port that uses the serial line or the shared socket in Normevio.FP.sock. The methods ending in
    /// 2 choose between them by whether port_name_ip is empty.
    /// </summary>
    public class ECRSerialPort : SerialPort
    {
        public FormMain _form_main;
        public string port_name_ip;

        public ECRSerialPort(string port, int speed)
        {


            // A port string with a dot is kept as a socket address and the speed is ignored; a
            // name like "COM3" sets up the serial line.
            if (port.Contains("."))
            {
                this.port_name_ip = port;
              
            }
            else
            {
                this.port_name_ip = string.Empty;
                this.PortName = port;
                this.BaudRate = speed;
            }
        }

        public void Open2()
        {
            if (string.IsNullOrEmpty(port_name_ip))
            {
                this.Open();
            }
            
        }

        public void DiscardInBuffer2()
        {
            if (string.IsNullOrEmpty(port_name_ip))
            {
                this.DiscardInBuffer();
                return;
            }
            // Drains only the bytes already buffered, so the call never waits for more input.
            int available = Normevio.FP.sock.Client.Available;
            if (available > 0)
            {
                byte[] stale = new byte[available];
                Normevio.FP.sock.Client.Receive(stale);
            }   
        
        }

        public int ReadByte2()
        {
            if (string.IsNullOrEmpty(port_name_ip))
            {

                return this.ReadByte();
            }
            byte[] buf = new byte[1];
            // A timeout gives 0 from Read2, which turns into -1 here.
            if (this.Read2(buf, 0, buf.Length) != 1)
            {
                return -1;
            }
            return buf[0];
        }

        public int Read2(byte[] buffer, int offset, int count)
        {
            if (string.IsNullOrEmpty(port_name_ip))
            {
                return this.Read(buffer, offset, count);
            }
            // Polls every 1 ms for up to ReadTimeout milliseconds. If nothing arrives it returns 0
            // rather than throwing.
            DateTime start = DateTime.Now;
            while (Normevio.FP.sock.Available == 0 && (DateTime.Now.Subtract(start).TotalMilliseconds < this.ReadTimeout))
            {
                System.Threading.Thread.Sleep(1);
            }
            if (Normevio.FP.sock.Available == 0)
            {
                return 0;
            }
            // Takes at most count bytes of what is waiting. With 10 bytes buffered and count 4,
            // four are received and six stay for the next call.
            byte[] data = new byte[(Normevio.FP.sock.Available > count) ? count : Normevio.FP.sock.Available];
            int received = Normevio.FP.sock.Client.Receive(data);
            System.Array.Copy(data, 0, buffer, offset, received);
            return received;
        }

        public void Write2(byte[] buffer, int offset, int count)
        {
            if (string.IsNullOrEmpty(port_name_ip))
            {
                this.Write(buffer, offset, count);
                return;
            }
            // A partial range is copied into its own array first because Send is passed a whole
            // array.
            if (offset == 0 && count == buffer.Length )
            {
                Normevio.FP.sock.Client.Send(buffer);
                return;
            }
            byte[] slice = new byte[count];
            System.Array.Copy(buffer, offset, slice, 0, count);
            Normevio.FP.sock.Client.Send(slice);
        }

        protected override void Dispose(bool disposing)
        {

            base.Dispose(disposing);
        }
    }
}
