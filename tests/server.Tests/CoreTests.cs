using System.IO;
using Xunit;

namespace tsfile2u
{
	public class CoreTests
	{
		[Fact]
		public void IniIsReadThroughTheKernel32StandIn()
		{
			string ini = Path.GetTempFileName();
			File.WriteAllText(ini, "[server]\r\nport=4321\r\nkey=abc\r\n");
			Assert.Equal(4321, IniFileHandler.GetPrivateProfileInt("server", "port", 0, ini));
			Assert.Equal("abc", IniFileHandler.GetPrivateProfileString("server", "key", "", ini));
			Assert.Equal(new[] { "port", "key" }, IniFileHandler.GetPrivateProfileStringList("server", null, "", ini));
		}
	}
}
