using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace tsfile2u
{
	public class PlaybackTests
	{
		static string NewDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "tsf2u_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			CommonLog.open(Path.Combine(dir, "log.txt"), false);
			return dir;
		}

		static void Pump(int msec, Func<bool> until = null)
		{
			DateTime end = DateTime.Now.AddMilliseconds(msec);
			while (DateTime.Now < end && (until == null || !until()))
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		[Fact]
		public void PlaysALocalFileOverUdp()
		{
			string dir = NewDir();
			string ts = TsFileMaker.Create(Path.Combine(dir, "a.ts"), 2, 1, 2);
			using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				ClientForm form = new ClientForm(new[] { Path.Combine(dir, "c.ini") });
				form.settingForm.nudUdpPort.Value = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
				form.settingForm.nudViewWaitSecond.Value = 0;
				form.Show();
				form.playListForm.addPlayList(new[] { ts });
				form.openNextLocalFile();
				long received = 0;
				udp.Client.ReceiveTimeout = 5000;
				IPEndPoint from = null;
				while (received < new FileInfo(ts).Length)
				{
					Application.DoEvents();
					received += udp.Receive(ref from).Length;
				}
				Assert.Equal(new FileInfo(ts).Length, received);
				form.Close();
			}
		}
	}
}
