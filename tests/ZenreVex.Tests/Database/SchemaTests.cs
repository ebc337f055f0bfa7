using System;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.Database.Queries;

namespace ZenreVex.Tests.Database
{
	/// <summary>The program's schema on the test server (.ci/run starts it on 127.0.0.1, port PGPORT or 5432),
	/// with ConfigDbServer naming the server and the database.</summary>
	[Collection("Database")]
	public class SchemaTests
	{
		static ConfigDbServer NewDatabase()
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

		[Fact]
		public void ProgramsDatabaseIsBuiltUpdatedAndDropped()
		{
			ConfigDbServer config = NewDatabase();
			try
			{
				CreateDatabaseQueries.UpdateDatabase();
				UpdateDbHelper.Update();

				Assert.True(PgDatabaseHelper.TableExists("handhistory", config.DatabaseName, config.ServerConnection));
				Assert.Equal("20160521", "SELECT value FROM key_value WHERE key = 'dbversion'".ExecuteSingleValue<string>());
				Assert.Equal(0, "SELECT count(*) FROM handhistory".ExecuteInt());
			}
			finally
			{
				PgDatabaseHelper.DropDatabase(config.ServerConnection, config.DatabaseName);
			}

			Assert.False(config.DatabaseName.DatabaseExists(config.ServerConnection));
		}

		[Fact]
		public void UpdateAddsTheMissingColumnAndReportsTable()
		{
			ConfigDbServer config = NewDatabase();
			try
			{
				"ALTER TABLE player_pdi DROP COLUMN winnings_summary; DROP TABLE reports;".ExecuteNonQuery();

				CreateDatabaseQueries.UpdateDatabase();
				UpdateDbHelper.Update();

				Assert.True(PgDatabaseHelper.TableExists("reports", null, null));
				Assert.Equal(1, "SELECT count(*) FROM information_schema.columns WHERE table_name = 'player_pdi' AND column_name = 'winnings_summary'".ExecuteInt());
			}
			finally
			{
				PgDatabaseHelper.DropDatabase(config.ServerConnection, config.DatabaseName);
			}
		}
	}
}
