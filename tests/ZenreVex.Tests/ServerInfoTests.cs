using ClientServerCommon;
using Xunit;

namespace ZenreVex.Tests
{
	public class ServerInfoTests
	{
		[Fact]
		public void ServersTxtLineGivesAddressAndPorts()
		{
			var info = ServerInfo.Parse(" 127.0.0.1 5555 5556 \r\n");
			Assert.Equal("127.0.0.1", info.ServerIp);
			Assert.Equal(5555, info.Port);
			Assert.Equal(5556, info.FileRequestPort);
		}
	}
}
