using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace tsfile2u
{
	public class PipeTests
	{
		[Fact]
		public void PipeSenderDeliversToTheViewerStandIn()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string output = Path.GetTempFileName();
			byte[] data = Enumerable.Range(0, 120 * 188).Select(i => (byte)(i * 7)).ToArray();
			Process viewer = Process.Start(Path.Combine(dir, "tsviewer"), "pipe 9 \"" + output + "\"");
			var sender = new TsPacketPipeSender();
			try
			{
				Assert.True(sender.setPipeNumber(9));
				Assert.True(sender.open());
				// 120 packets: two full sends of 50 (the pipe sender's count), then the rest.
				Assert.Equal(100 * 188, sender.push(data, 0, data.Length));
				Assert.Equal(20 * 188, sender.send_all());
				for (int i = 0; i < 100 && new FileInfo(output).Length < data.Length; i++) Thread.Sleep(50);
				Assert.Equal(data, File.ReadAllBytes(output));

				// With the viewer gone a write fails instead of ending the process.
				viewer.Kill();
				viewer.WaitForExit();
				Assert.Equal(-1, sender.push(data, 0, 50 * 188));
			}
			finally
			{
				sender.close();
				if (!viewer.HasExited) viewer.Kill();
				File.Delete(output);
			}
		}
	}
}
