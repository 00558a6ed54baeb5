// Tests of the network tool (NetworkSettings_Brivalin): its start and its jobs against the device stand-in.
extern alias net;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	public class NetworkToolTests
	{
		static T field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(o);
		}

		[Fact]
		public void start_argument_reaches_port_and_baud()
		{
			using (var f = new net::NetworkSettings_Brivalin.Form1(new[] { "/dev/ttyS7:38400" }))
			{
				Assert.Equal("/dev/ttyS7", field<ComboBox>(f, "tsCmbPorts").Text);
				Assert.Equal("38400", field<ComboBox>(f, "tsCmbBaud").Text);
			}
		}
	}
}
