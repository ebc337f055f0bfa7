using System;
using Common;
using ZenreVex.Database;

namespace ZenreVex.Tests.Database
{
	/// <summary>A database of the program's schema on the test server (.ci/run starts it on 127.0.0.1, port PGPORT
	/// or 5432), named by a ConfigDbServer that the program's connection provider then uses.</summary>
	static class TestDatabase
	{
		/// <summary>The test server, as a ServerConnection of the program's settings.</summary>
		public static ServerConnection Server
		{
			get
			{
				string port = Environment.GetEnvironmentVariable("PGPORT");
				return new ServerConnection
				{
					Host = "127.0.0.1",
					Port = string.IsNullOrEmpty(port) ? 5432 : int.Parse(port),
					User = "postgres"
				};
			}
		}

		public static ConfigDbServer Create()
		{
			var config = new ConfigDbServer().SetCustomServer(Server, "zenrevex_test_" + Guid.NewGuid().ToString("N"));
			DatabaseService.CreateDatabase(config.ServerConnection, config.DatabaseName);
			ConnectionProvider.IConnectionProvider = config;
			return config;
		}

		public static void Drop(ConfigDbServer config)
		{
			PgDatabaseHelper.DropDatabase(config.ServerConnection, config.DatabaseName);
		}
	}
}
