using System;
using System.IO;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.Import
{
	/// <summary>
	/// The auto import from another tracker's database after a restart: the settings saved by the auto-import page
	/// are loaded again, and AutoImportWorker reads ConfigAutoImport.SideTrackerService.Value from them. The side
	/// database here is one of the program's own schema on the test server, which SideTrackersHelper takes for TELVAREL3.
	/// </summary>
	public class SideTrackerSettingsTests : IDisposable
	{
		private readonly ConfigDbServer _side = TestDatabase.Create();
		private readonly string _configs = Directory.CreateTempSubdirectory("zenrevex-config").FullName;

		public SideTrackerSettingsTests()
		{
			SingleFileObject<ConfigAutoImport>.ConfigDirectory = _configs;
		}

		public void Dispose()
		{
			Directory.Delete(_configs, true);
			TestDatabase.Drop(_side);
		}

		[Fact]
		public void SideTrackerServiceIsThereAfterTheSettingsLoad()
		{
			var saved = new ConfigAutoImport().Load();
			saved.EnableImportFromSideTracker = true;
			saved.SideServerConnection = TestDatabase.Server;
			saved.SideDatabaseName = _side.DatabaseName;
			saved.Save();

			ConfigAutoImport loaded = new ConfigAutoImport().Load();

			var service = Assert.IsType<TELVAREL3Service>(loaded.SideTrackerService.Value);
			Assert.Equal(_side.DatabaseName, service.DatabaseName);
		}

		/// <summary>PokerTracker 4 keeps cash and tournament hands in two tables; importing all of its hands reads both
		/// result sets of the one query (both tables made here in the side database, which TestDatabase points the program at).</summary>
		[Fact]
		public void Pt4CashAndTournamentHandsAreRead()
		{
			"CREATE TABLE cash_hand_histories (id_hand int, history text); CREATE TABLE tourney_hand_histories (id_hand int, history text); INSERT INTO cash_hand_histories VALUES (1, 'cash hand'); INSERT INTO tourney_hand_histories VALUES (1, 'tourney hand')"
				.ExecuteNonQuery();

			Assert.Equal(new[] { "cash hand", "tourney hand" }, new PT4Service(_side.DatabaseName, TestDatabase.Server).GetAllHands());
		}
	}
}
