using System.Net;
using System.Net.Sockets;
using Common;
using Xunit;
using ZenreVex.Database;

namespace ZenreVex.Tests.Database
{
	/// <summary>DatabaseLoader leaves a custom server that TryConnect or VerifyDatabase fails on; the start starts the
	/// bundled server unless one answers at its connection. (DatabaseLoader itself logs through LogSessions, whose
	/// telemetry reads WPF's SystemParameters, so these run the checks it rests on.)</summary>
	public class ConnectionTests
	{
		[Fact]
		public void ServerThatRefusesFailsTheConnectionAndIsNotActive()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var refusing = new ServerConnection { Host = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
			listener.Stop();

			ServerConnection bundled = ConfigDbServer.I.BundledServerConnection;
			try
			{
				Assert.False(DatabaseService.TryConnect(refusing, "postgres"));
				Assert.False(DatabaseService.TryConnect(TestDatabase.Server, "zenrevex_no_such_database"));
				Assert.True(DatabaseService.TryConnect(TestDatabase.Server, "postgres"));

				ConfigDbServer.I.BundledServerConnection = refusing;
				Assert.False(PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, null));
				ConfigDbServer.I.BundledServerConnection = TestDatabase.Server;
				Assert.True(PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, null));
			}
			finally
			{
				ConfigDbServer.I.BundledServerConnection = bundled;
			}
		}
	}
}
