// Tests of the network tool (NetworkSettings_Brivalin): its start and its jobs against the device stand-in.
extern alias net;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Form1 = net::NetworkSettings_Brivalin.Form1;

namespace Tests
{
	/// <summary>
	/// bin/DeviceStandIn.exe on a pty (linked as /dev/ttyS90 so the port list has it), no TCP, temp state.
	/// </summary>
	public class StandIn : IDisposable
	{
		/// <summary>
		/// The fixed path the DeviceStandIn process is asked to link its pty to. The find-device
		/// test expects exactly this name in the port combo.
		/// </summary>
		public const string LINK = "/dev/ttyS90";
		/// <summary>
		/// state starts as a temp file name. The constructor deletes that file, so the process is
		/// handed a path with no file at it.
		/// </summary>
		public string pty, state = Path.GetTempFileName();
		Process p;
		bool linked;

		public StandIn()
		{
			File.Delete(state);
			// The exe is expected one directory above the test assembly's folder. CodeBase is a
			// URI, which is why LocalPath is taken.
			string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandIn).Assembly.CodeBase).LocalPath), "..", "DeviceStandIn.exe");
			// Standard output is redirected because the first two lines the process prints are
			// read next.
			p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --tcp-port 0 --link " + LINK + " --state " + state) { UseShellExecute = false, RedirectStandardOutput = true });
			// Both reads block until the process prints. The first line is the pty path. The
			// second equals LINK only when the link was made, and only then does Dispose delete
			// it.
			pty = p.StandardOutput.ReadLine();
			linked = p.StandardOutput.ReadLine() == LINK;
		}

		public void Dispose()
		{
			// Kills the process first, then removes the link if one was made, then removes the
			// state file.
			p.Kill();
			if (linked) File.Delete(LINK);
			File.Delete(state);
		}
	}

	/// <summary>
	/// Tests that drive a window against the stand-in run alone, after the parallel ones.
	/// </summary>
	[CollectionDefinition("device", DisableParallelization = true)]
	public class DeviceCollection { }

	[Collection("device")]
	public class NetworkToolTests : IClassFixture<StandIn>
	{
		/// <summary>
		/// Static is included so the same flags also reach flagWIFI and the Settings Default
		/// property.
		/// </summary>
		const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		string arg;

		/// <summary>
		/// The fixture's pty plus 115200 forms the port:baud start argument, in the same shape as
		/// /dev/ttyS7:38400 in the first test.
		/// </summary>
		public NetworkToolTests(StandIn dev) { arg = dev.pty + ":115200"; }

		static T field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, ANY).GetValue(o);
		}

		static string text(Form1 f, string name) { return field<Control>(f, name).Text; }

		/// <summary>
		/// Reached by type name through Form1's assembly. The language test reads langEN from it.
		/// </summary>
		static object settings { get { return typeof(Form1).Assembly.GetType("NetworkSettings_Brivalin.Properties.Settings").GetProperty("Default", ANY).GetValue(null); } }

		/// <summary>
		/// Runs one of Form1's handlers or jobs (or any job); every message box it opens is answered
		/// with its last button (OK / No) and its text returned.
		/// </summary>
		static string run(Form1 f, string method)
		{
			// Methods with any parameters get null and EventArgs.Empty, as event handlers expect.
			// Methods with none get no arguments.
			MethodInfo m = typeof(Form1).GetMethod(method, ANY);
			return run(() => m.Invoke(f, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty }));
		}

		static string run(Action job)
		{
			// Every 100 ms a WinForms timer records the text of each open MessageBoxForm and
			// clicks its button. The timer only ticks while the job pumps messages, for example
			// inside a modal box.
			string shown = "";
			var old = SynchronizationContext.Current;
			// The job runs under a WindowsFormsSynchronizationContext, so work it posts back runs
			// on this thread's message loop. The previous context is restored in finally even if
			// the job throws.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			var t = new System.Windows.Forms.Timer { Interval = 100 };
			t.Tick += delegate
			{
				// Copied first, because clicking a button closes the box and changes
				// Application.OpenForms during the loop.
				foreach (Form w in new System.Collections.ArrayList(Application.OpenForms))
					if (w.GetType().Name == "MessageBoxForm")
					{
						// Each text ends with a newline, so a single Registered box yields
						// "Registered\n" and no box at all yields "".
						shown += field<string>(w, "msgbox_text") + "\n";
						Button[] b = field<Button[]>(w, "buttons");
						// The buttons array can hold null slots. FindLast takes the last filled
						// one.
						Array.FindLast(b, x => x != null).PerformClick();
					}
			};
			t.Start();
			try { job(); }
			finally
			{
				t.Dispose();
				SynchronizationContext.SetSynchronizationContext(old);
			}
			return shown;
		}

		[Fact]
		public void start_argument_reaches_port_and_baud()
		{
			using (var f = new Form1(new[] { "/dev/ttyS7:38400" }))
			{
				Assert.Equal("/dev/ttyS7", field<ComboBox>(f, "tsCmbPorts").Text);
				Assert.Equal("38400", field<ComboBox>(f, "tsCmbBaud").Text);
			}
		}

		[Fact]
		public void connect_shows_device_and_modules_and_start_without_argument_uses_saved_port()
		{
			using (var f = new Form1(new[] { arg }))
			{
				// An empty result means reconnect opened no message box at all.
				Assert.Equal("", run(f, "reconnect"));
				Assert.Equal("Device: Brivalin ESD BR000127", text(f, "lblInfo"));
				// flagWIFI is static, so it is read from the type with a null target.
				Assert.True((bool)typeof(Form1).GetField("flagWIFI", ANY).GetValue(null));
			}
			// A window started with no argument must come up on the same port:baud as the window
			// before it.
			using (var f = new Form1(new string[0]))
				Assert.Equal(arg, field<ComboBox>(f, "tsCmbPorts").Text + ":" + field<ComboBox>(f, "tsCmbBaud").Text);
		}

		[Fact]
		public void connect_warns_when_no_device_answers()
		{
			// With a port that does not exist, reconnect must report the missing-device text in a
			// box rather than throw out of run.
			using (var f = new Form1(new[] { "/dev/no_such_port:115200" }))
				Assert.Contains("Fiscal device missing", run(f, "reconnect"));
		}

		[Fact]
		public void find_device_keeps_the_port_that_answers()
		{
			// Starts from COM7:9600, where nothing answers. It must end on LINK at 115200 with the
			// device serial shown.
			using (var f = new Form1(new[] { "COM7:9600" }))
			{
				Assert.Equal("", run(f, "btnFindDevice_Click_1"));
				Assert.Equal(StandIn.LINK, field<ComboBox>(f, "tsCmbPorts").Text);
				Assert.Equal("115200", field<ComboBox>(f, "tsCmbBaud").Text);
				Assert.Contains("BR000127", text(f, "lblInfo"));
			}
		}

		[Fact]
		public void saved_settings_are_read_back_by_a_new_window()
		{
			string[] vals = { "10", "20", "30", "40", "MyNet", "wpass", "http://tax.test", "http://qr.test", "cpw" };
			// Paired with vals by index: the loop writes vals[i] into boxes[i], and the second
			// window checks the same pairs.
			string[] boxes = { "txtIP1", "txtIP2", "txtIP3", "txtIP4", "txtWIFIName", "txtWIFIPass", "txtServerAddress", "txtQRServerAddress", "txtLanPass" };
			using (var f = new Form1(new[] { arg }))
			{
				// DHCP, the no-password option, WiFi and the socket value are all set away from
				// the form's start, so the reading window can only show them through the device's
				// saved state.
				field<CheckBox>(f, "cbDHCP").Checked = false;
				field<CheckBox>(f, "cbNoPassForComm").Checked = false;
				field<RadioButton>(f, "rbWiFi").Checked = true;
				field<NumericUpDown>(f, "nudSocket").Value = 300;
				for (int i = 0; i < vals.Length; i++) field<Control>(f, boxes[i]).Text = vals[i];
				Assert.Equal("", run(f, "btnSaveNetSettingsAll_Click_1"));
			}
			using (var f = new Form1(new[] { arg }))
			{
				Assert.Equal("", run(f, "btnReadNetSettingsAll_Click_1"));
				for (int i = 0; i < vals.Length; i++) Assert.Equal(vals[i], text(f, boxes[i]));
				Assert.Equal("10.20.30.1", text(f, "txtGate1") + "." + text(f, "txtGate2") + "." + text(f, "txtGate3") + "." + text(f, "txtGate4"));
				Assert.False(field<CheckBox>(f, "cbDHCP").Checked);
				Assert.True(field<RadioButton>(f, "rbWiFi").Checked);
				Assert.Equal(300, field<NumericUpDown>(f, "nudSocket").Value);
			}
		}

		[Fact]
		public void a_password_saved_for_the_communication_stays_through_the_next_save()
		{
			using (var f = new Form1(new[] { arg }))
			{
				CheckBox no_pass = field<CheckBox>(f, "cbNoPassForComm");
				// Saving with no password and reading it back checks that state first. Then a
				// password is typed and saved.
				no_pass.Checked = true;
				Assert.Equal("", run(f, "btnSaveNetSettingsAll_Click_1"));
				Assert.Equal("", run(f, "btnReadNetSettingsAll_Click_1"));
				Assert.True(no_pass.Checked);
				no_pass.Checked = false;
				field<TextBox>(f, "txtLanPass").Text = "lanpw42";
				// Saving twice in a row checks that the second save keeps both the unchecked
				// option and the password written by the first.
				for (int k = 0; k < 2; k++)
				{
					Assert.Equal("", run(f, "btnSaveNetSettingsAll_Click_1"));
					Assert.False(no_pass.Checked);
					Assert.Equal("lanpw42", text(f, "txtLanPass"));
				}
			}
			using (var f = new Form1(new[] { arg }))
			{
				Assert.Equal("", run(f, "btnReadNetSettingsAll_Click_1"));
				Assert.False(field<CheckBox>(f, "cbNoPassForComm").Checked);
				Assert.Equal("lanpw42", text(f, "txtLanPass"));
			}
		}

		[Fact]
		public void wifi_scan_and_network_tests_wait_for_the_device()
		{
			// After each handler a plain ping must succeed, so the handler must not return while
			// the device is still busy.
			using (var f = new Form1(new[] { arg }))
				foreach (string h in new[] { "btnScanWifi_Click_1", "btnLANTest_Click_2", "btnWIFITest_Click_1" })
				{
					Assert.Equal("", run(f, h));
					Assert.Equal(net::Normevio.ESDError.SUCCESS, Form1.FiscalDevice.PingWithOpen(false));
				}
		}

		[Fact]
		public void a_wait_dialog_whose_work_is_already_over_closes()
		{
			// on a thread of its own, so that a dialog closed too early fails the test instead of hanging it
			Exception err = null;
			// The dialog is given a function that returns false at once. run answers any box that
			// opens.
			var t = new Thread(() => err = Record.Exception(() => run(() => net::NetworkSettings_Brivalin.PDiag.PerformF("Waiting..", () => false)))) { IsBackground = true };
			// WinForms dialogs need a single-threaded apartment.
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			// Allows ten seconds. The message carries any recorded exception and is empty when
			// there is none.
			Assert.True(t.Join(10000) && err == null, "" + err);
		}

		[Fact]
		public void a_device_still_restarting_is_pinged_again_until_it_answers()
		{
			using (var f = new Form1(new[] { arg }))
			{
				// The result is not checked. This call makes the connection that the direct
				// commands below go through.
				run(f, "reconnect");
				// This raw command goes to the DeviceStandIn process before the second reconnect,
				// which must finish without a box. It is sent again before a ping that must
				// succeed.
				Form1.FiscalDevice.DirectCommand("NP;A");
				Assert.Equal("", run(f, "reconnect"));
				Form1.FiscalDevice.DirectCommand("NP;A");
				Assert.Equal(net::Normevio.ESDError.SUCCESS, Form1.FiscalDevice.PingWithOpen(false));
			}
		}

		[Fact]
		public void registration_is_written_and_read_back()
		{
			// A 64-character key: 63 'k' characters followed by '1'.
			string key = new string('k', 63) + "1";
			using (var f = new Form1(new[] { arg }))
			{
				// A first read fills the form before the VAT number and key are changed. Its boxes
				// are not checked.
				run(f, "btnReadRegFD_Click");
				field<TextBox>(f, "txtVATNum").Text = "123456789";
				field<TextBox>(f, "txtAESKey").Text = key;
				Assert.Equal("", run(f, "btnSaveRegFD_Click"));
				// Confirming must open exactly one box, whose text is Registered.
				Assert.Equal("Registered\n", run(f, "btnConfirmRegister_Click"));
			}
			using (var f = new Form1(new[] { arg }))
			{
				Assert.Equal("", run(f, "btnReadRegFD_Click"));
				Assert.Equal("123456789", text(f, "txtVATNum"));
				Assert.Equal(key, text(f, "txtAESKey"));
			}
		}

		[Fact]
		public void a_reply_with_too_few_fields_is_reported()
		{
			using (var f = new Form1(new[] { arg }))
			{
				run(f, "reconnect");
				Form1.FiscalDevice.DirectCommand("NP;W;N;abc");
				// The raw command above leaves the next reply short of fields, and the read shows
				// an IndexOutOfRangeException message. The command in finally is sent whether or
				// not the assertion holds, because the device state outlives this test.
				try { Assert.Contains("Index was outside the bounds of the array.", run(f, "btnReadNetSettingsAll_Click_1")); }
				finally { Form1.FiscalDevice.DirectCommand("NP;W;N;0;"); }
			}
		}

		[Fact]
		public void an_error_reply_keeps_its_own_text_after_later_commands_and_is_its_own_base()
		{
			using (var f = new Form1(new[] { arg }))
			{
				run(f, "reconnect");
				// A later ping must not change the caught exception's Message. GetBaseException
				// returning the exception itself shows it has no inner exception.
				var e = Assert.Throws<net::Normevio.ESDException>(() => Form1.FiscalDevice.DirectCommand("NR;B;S"));
				Form1.FiscalDevice.PingWithOpen(true);
				Assert.Equal("BAD_REQUEST_CODE", e.Message);
				Assert.Same(e, e.GetBaseException());
			}
		}

		[Fact]
		public void language_switch_is_remembered_and_greek_texts_load()
		{
			object s = settings;
			PropertyInfo en = s.GetType().GetProperty("langEN");
			using (var f = new Form1(new string[0]))
			{
				// Each radio change runs inside run so any box it opens is answered. After EN is
				// chosen langEN reads false. After GR it reads true, and a box mentions a restart.
				run(() => field<RadioButton>(f, "rbLangEN").Checked = true);
				Assert.False((bool)en.GetValue(s));
				Assert.Contains("needs to restart", run(() => field<RadioButton>(f, "rbLangGR").Checked = true));
				Assert.True((bool)en.GetValue(s));
				run(() => field<RadioButton>(f, "rbLangEN").Checked = true);
			}
			// Translator.GR is static, so it is reset in finally. While it is set, a new window's
			// read button shows the Greek text.
			net::NetworkSettings_Brivalin.Translator.GR = true;
			try
			{
				using (var f = new Form1(new string[0]))
					Assert.Equal("Ανάγνωση", text(f, "btnReadNetSettingsAll"));
			}
			finally { net::NetworkSettings_Brivalin.Translator.GR = false; }
		}
	}
}
