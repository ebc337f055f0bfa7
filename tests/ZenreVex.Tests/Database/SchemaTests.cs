using System;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.Database.Queries;

namespace ZenreVex.Tests.Database
{
	public class SchemaTests
	{
		[Fact]
		public void ProgramsDatabaseIsBuiltUpdatedAndDropped()
		{
			ConfigDbServer config = TestDatabase.Create();
			try
			{
				DatabaseService.UpdateDatabase();
				UpdateDbHelper.Update();

				Assert.True(DatabaseService.IsBuilt(config.ServerConnection, config.DatabaseName));
				Assert.True(DatabaseService.VerifyDatabase(config.ServerConnection, config.DatabaseName));
				Assert.Equal("20160521", "SELECT value FROM key_value WHERE key = 'dbversion'".ExecuteSingleValue<string>());
				Assert.Equal(0, "SELECT count(*) FROM handhistory".ExecuteInt());
			}
			finally
			{
				TestDatabase.Drop(config);
			}

			Assert.False(config.DatabaseName.DatabaseExists(config.ServerConnection));
		}

		[Fact]
		public void UpdateAddsTheMissingColumnAndReportsTable()
		{
			ConfigDbServer config = TestDatabase.Create();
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
				TestDatabase.Drop(config);
			}
		}

		/// <summary>The start drops a database that exists without the program's tables (IsBuilt false) and makes it
		/// anew; a custom server's database that isn't the program's fails VerifyDatabase.</summary>
		[Fact]
		public void DatabaseWithoutTheProgramsTablesIsNotBuilt()
		{
			string name = "zenrevex_test_" + Guid.NewGuid().ToString("N");
			using (var conn = TestDatabase.Server.Open())
				CreateDatabaseQueries.CreateDatabase(name).ExecuteNonQuery(conn);
			try
			{
				Assert.False(DatabaseService.IsBuilt(TestDatabase.Server, name));
				Assert.False(DatabaseService.VerifyDatabase(TestDatabase.Server, name));
			}
			finally
			{
				PgDatabaseHelper.DropDatabase(TestDatabase.Server, name);
			}
		}
	}
}
