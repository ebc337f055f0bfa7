using System;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.Database.Queries;

namespace ZenreVex.Tests.Database
{
	[Collection("Database")]
	public class SchemaTests
	{
		[Fact]
		public void ProgramsDatabaseIsBuiltUpdatedAndDropped()
		{
			ConfigDbServer config = TestDatabase.Create();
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
	}
}
