using System;
using System.Net;
using System.Net.Sockets;
using Common;
using Xunit;
using ZenreVex.Database;

namespace ZenreVex.Tests.Database
{
	/// <summary>The program's database on the test server (.ci/run starts it on 127.0.0.1, port PGPORT or 5432),
	/// created the way the program creates it and dropped after the tests.</summary>
	public sealed class TestDatabase : IDisposable
	{
		public readonly ConfigDbServer Config;

		public TestDatabase()
		{
			Config = new ConfigDbServer().SetCustomServer(Server(), "zenrevex_test_" + Guid.NewGuid().ToString("N"));
			DatabaseService.CreateDatabase(Config.ServerConnection, Config.DatabaseName);
			ConnectionProvider.IConnectionProvider = Config;
		}

		public static ServerConnection Server()
		{
			string port = Environment.GetEnvironmentVariable("PGPORT");
			return new ServerConnection
			{
				Host = "127.0.0.1",
				Port = string.IsNullOrEmpty(port) ? 5432 : int.Parse(port),
				User = "postgres"
			};
		}

		/// <summary>A port of this machine where nothing listens.</summary>
		public static int RefusingPort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			PgDatabaseHelper.DropDatabase(Config.ServerConnection, Config.DatabaseName);
		}
	}

	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<TestDatabase>
	{
	}
}
