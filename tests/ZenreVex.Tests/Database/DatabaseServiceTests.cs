using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.Database.Queries;

namespace ZenreVex.Tests.Database
{
	[Collection("Database")]
	public class DatabaseServiceTests
	{
		readonly TestDatabase db;

		public DatabaseServiceTests(TestDatabase db)
		{
			this.db = db;
			ConnectionProvider.IConnectionProvider = db.Config;
		}

		[Fact]
		public async Task ProgramsDatabaseIsCreatedBuiltUpdatedAndDropped()
		{
			ServerConnection sc = TestDatabase.Server();
			string name = "zenrevex_test_" + Guid.NewGuid().ToString("N");

			await DatabaseLoader.CreateDatabaseIfNotExists(name, sc, null);
			try
			{
				Assert.True(name.DatabaseExists(sc));
				Assert.True(DatabaseService.IsBuilt(sc, name));
				Assert.True(DatabaseService.VerifyDatabase(sc, name));

				ConnectionProvider.IConnectionProvider = new ConfigDbServer().SetCustomServer(sc, name);
				DatabaseService.UpdateDatabase();
				UpdateDbHelper.Update();
				Assert.Equal(0, DatabaseService.GetHandsCount());
				Assert.True(DatabaseService.IsDatabaseEmpty());
			}
			finally
			{
				ConnectionProvider.IConnectionProvider = db.Config;
				PgDatabaseHelper.DropDatabase(sc, name);
			}

			Assert.False(name.DatabaseExists(sc));
		}

		[Fact]
		public void DatabaseWithoutTablesIsNotBuilt()
		{
			ServerConnection sc = TestDatabase.Server();
			string name = "zenrevex_test_" + Guid.NewGuid().ToString("N");

			using (var conn = sc.Open())
				CreateDatabaseQueries.CreateDatabase(name).ExecuteNonQuery(conn);
			try
			{
				Assert.False(DatabaseService.IsBuilt(sc, name));
				Assert.False(DatabaseService.VerifyDatabase(sc, name));
			}
			finally
			{
				PgDatabaseHelper.DropDatabase(sc, name);
			}
		}

		[Fact]
		public void UpdateAddsTheMissingColumnAndReportsTable()
		{
			ServerConnection sc = TestDatabase.Server();
			string name = "zenrevex_test_" + Guid.NewGuid().ToString("N");
			DatabaseService.CreateDatabase(sc, name);
			try
			{
				ConnectionProvider.IConnectionProvider = new ConfigDbServer().SetCustomServer(sc, name);
				"ALTER TABLE player_pdi DROP COLUMN winnings_summary; DROP TABLE reports;".ExecuteNonQuery();

				DatabaseService.UpdateDatabase();
				UpdateDbHelper.Update();

				Assert.True(PgDatabaseHelper.TableExists("reports", null, null));
				Assert.Equal(1, "SELECT count(*) FROM information_schema.columns WHERE table_name = 'player_pdi' AND column_name = 'winnings_summary'".ExecuteInt());
			}
			finally
			{
				ConnectionProvider.IConnectionProvider = db.Config;
				PgDatabaseHelper.DropDatabase(sc, name);
			}
		}

		[Fact]
		public void KeyValuesAreReadAndIncremented()
		{
			DatabaseService.RefreshKeyValues();
			DatabaseService.IncrementValue(DatabaseService.ImportNumberKey, 2);
			DatabaseService.MaxDatePlayed = new DateTime(2016, 5, 21, 9, 5, 3);

			Assert.Equal(3, DatabaseService.GetIntValue(DatabaseService.ImportNumberKey));
			Assert.Equal(new DateTime(2016, 5, 21, 9, 5, 3), DatabaseService.MaxDatePlayed);
			Assert.Equal(DateTime.MaxValue, DatabaseService.MinDatePlayed);
		}

		[Fact]
		public void CustomServerThatRefusesFailsAsTheLoaderChecksIt()
		{
			bool wasCustom = ConfigDbServer.I.IsUsingCustomServer;
			ServerConnection previous = ConfigDbServer.I.CustomServerConnection;
			string previousName = ConfigDbServer.I.CustomServerDatabaseName;
			var refusing = new ServerConnection { Host = "127.0.0.1", Port = TestDatabase.RefusingPort(), User = "postgres" };
			try
			{
				ConfigDbServer.I.SetCustomServer(refusing, "CalsaLia3");

				Assert.False(DatabaseService.TryConnect());
				Assert.Throws<SocketException>(() => DatabaseService.VerifyDatabase());
				Assert.Null(SideTrackersHelper.GetSideTrackerService(refusing, "CalsaLia3"));
			}
			finally
			{
				ConfigDbServer.I.CustomServerConnection = previous;
				ConfigDbServer.I.CustomServerDatabaseName = previousName;
				ConfigDbServer.I.IsUsingCustomServer = wasCustom;
			}
		}
	}
}
