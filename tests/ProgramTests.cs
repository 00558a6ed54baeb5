// Tests of ECR3's Program helpers, the legacy ecr frame and FP's reply shape (the device side is a loopback socket in the test).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ECR3;
using Microsoft.Win32;
using Normevio;
using Xunit;

namespace Tests
{
	public class ProgramTests
	{
		[Fact]
		public void msg_falls_back_to_key_or_default()
		{
			Assert.Equal("no_such_key_42", Program.msg("no_such_key_42"));
			// This form takes a section name second and a default third. The default is returned
			// when the key is not found.
			Assert.Equal("def", Program.msg("no_such_key_42", "el", "def"));
			Assert.Equal("design", Program.msg("error_title", "_restore", "design"));
			Assert.Equal("", Program.msg("no_such_column", "xls", ""));
			// The input has a comment line, a blank line and two [section] headers. The escaped
			// backslash-n in a=x\\ny comes back as a real newline.
			var t = Program.parse_messages(new StringReader("# c\n[en]\na=x\\ny\n\n[xls]\nitem_name=XLS_NAME\n"));
			Assert.Equal("x\ny", t["en"]["a"]);
			Assert.Equal("XLS_NAME", t["xls"]["item_name"]);
		}

		[Fact]
		public void country_checks_and_versions()
		{
			Assert.True(Program.is_country(ecr_country.RO, ecr_country.GR));
			Assert.False(Program.is_country(new[] { ecr_country.BG }));
			Assert.True(Program.not_country(ecr_country.BG, ecr_country.KE));
			// The expected value is 5.00, built with scale 2. "V 3.1b" yields 3.1, and a string
			// with no number yields 0.
			Assert.Equal(new decimal(500, 0, 0, false, 2), Program.str2ver("5.00"));
			Assert.Equal(3.1M, Program.str2ver("V 3.1b"));
			Assert.Equal(0M, Program.str2ver("none"));
			// A registry key that does not exist reads as "".
			Assert.Equal("", Program.ReadRegistry(Registry.CurrentUser, @"Software\Normevio\ECR\no_such_key", "nothing"));
		}

		/// <summary>
		/// A loopback peer in place of the device: it optionally reads one request up to ETX, then sends reply.
		/// </summary>
		static void with_peer(bool read_request, byte[] reply, Action test)
		{
			// Port 0 lets the listener pick a free port, which the client reads back from
			// LocalEndpoint.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			var t = new Thread(() =>
			{
				using (Socket s = l.AcceptSocket())
				{
					byte[] b = new byte[1];
					while (read_request && s.Receive(b) == 1 && b[0] != 3) ;
					s.Send(reply);
					// Keeps the socket open briefly so the reply can be read before the using
					// block closes it.
					Thread.Sleep(500);
				}
			});
			t.Start();
			// The client goes into the static ESD.sock. finally clears it, stops the listener and
			// joins the peer thread even when the test fails.
			ESD.sock = new TcpClient("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port) { ReceiveTimeout = 2000 };
			try { test(); }
			finally { ESD.sock.Close(); ESD.sock = null; l.Stop(); t.Join(); }
		}

		[Fact]
		public void legacy_frame_build_and_parse()
		{
			ecr.dev.serial_num = "12345678";
			ecr.dev._start_marker = 0xAA;
			// The frame is the start marker, the serial's last six characters, the data, two
			// checksum characters and byte 3.
			byte[] f = ecr.frame(Encoding.ASCII.GetBytes("a"));
			// "345678a" sums to 418, 162 as a byte: checksum "62"
			Assert.Equal(new byte[] { 0xAA, (byte)'3', (byte)'4', (byte)'5', (byte)'6', (byte)'7', (byte)'8', (byte)'a', (byte)'6', (byte)'2', 3 }, f);

			// The reply is this frame prefixed with byte 6. ReadLineBytes must return the frame
			// without that leading byte.
			byte[] line = ecr.frame(new byte[] { (byte)'@', 0x20, 0x03, 0x19 });
			byte[] reply = new byte[line.Length + 1];
			reply[0] = 6;
			line.CopyTo(reply, 1);
			var p = new ECRSerialPort("127.0.0.1", 0) { ReadTimeout = 2000 };
			with_peer(false, reply, () => Assert.Equal(line, ecr.ReadLineBytes(p)));

			// A frame whose data is *26 makes WaitForResponse throw with ErrorCode 26.
			byte[] err = ecr.frame(Encoding.ASCII.GetBytes("*26"));
			with_peer(false, err, () => Assert.Equal(26, Assert.Throws<ESDException>(() => ecr.WaitForResponse(p)).ErrorCode));
		}

		static byte[] esd_reply(string data)
		{
			// The body is three 00 fields, the data and a closing slash. Its byte sum wraps at 256
			// and is then taken mod 100 as two digits. For "x;1" the sum is 704, which wraps to
			// 192 and gives "92". Bytes 6 and 2 lead and byte 3 ends.
			byte[] body = Encoding.ASCII.GetBytes("00/00/00/" + data + "/");
			byte cs = 0;
			foreach (byte b in body) cs += b;
			var r = new MemoryStream();
			r.WriteByte(6);
			r.WriteByte(2);
			r.Write(body, 0, body.Length);
			byte[] tail = Encoding.ASCII.GetBytes((cs % 100).ToString("d2"));
			r.Write(tail, 0, 2);
			r.WriteByte(3);
			return r.ToArray();
		}

		[Fact]
		public void fp_reply_starts_with_the_echoed_command()
		{
			using (FP fp = new FP())
			{
				// dP;{0} is formatted with 1, and the returned bytes must decode to the whole
				// reply data, which starts with that echoed command.
				with_peer(true, esd_reply("dP;1;Cash      ;1"), () =>
					Assert.Equal("dP;1;Cash      ;1", fp.TextEncoding.GetString(fp.SendCommand(true, "dP;{0}", 1))));
				// The data x;1 does not start with the W1 just sent, so SendCommand must throw
				// with BAD_RESPONSE.
				with_peer(true, esd_reply("x;1"), () =>
					Assert.Equal((int)ESDError.BAD_RESPONSE, Assert.Throws<ESDException>(() => fp.SendCommand(true, "W1")).ErrorCode));
			}
		}
	}
}
