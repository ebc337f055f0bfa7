using System;
using Common;
using ZenreVex.Database;
using ZenreVex.Database.Queries;

namespace ZenreVex.Tests.Database
{
	/// <summary>A database of the program's schema on the test server (.ci/run starts it on 127.0.0.1, port PGPORT
	/// or 5432), named by a ConfigDbServer that the program's connection provider then uses.</summary>
	static class TestDatabase
	{
		public static ConfigDbServer Create()
		{
			string port = Environment.GetEnvironmentVariable("PGPORT");
			var server = new ServerConnection
			{
				Host = "127.0.0.1",
				Port = string.IsNullOrEmpty(port) ? 5432 : int.Parse(port),
				User = "postgres"
			};
			var config = new ConfigDbServer().SetCustomServer(server, "zenrevex_test_" + Guid.NewGuid().ToString("N"));

			using (var conn = config.ServerConnection.Open())
				CreateDatabaseQueries.CreateDatabase(config.DatabaseName).ExecuteNonQuery(conn);
			using (var conn = config.ServerConnection.Open(config.DatabaseName))
				CreateDatabaseQueries.BuildDatabase().ExecuteNonQuery(conn);
			using (var conn = config.ServerConnection.Open(config.DatabaseName))
				CreateDatabaseQueries.PostBuild().ExecuteNonQuery(conn);

			ConnectionProvider.IConnectionProvider = config;
			return config;
		}

		public static void Drop(ConfigDbServer config)
		{
			PgDatabaseHelper.DropDatabase(config.ServerConnection, config.DatabaseName);
		}
	}
}
