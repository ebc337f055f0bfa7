using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ClientServerCommon;
using System.Threading;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.Import
{
	/// <summary>
	/// The manual import as ImportViewModel runs it: ImportHelper.ImportLightFromFiles reads the files, stores each
	/// hand in the handhistory table and the players' base stats (VPIP, PFR) in the players table, on the test server.
	/// The hands are those of HandParsersTests: Alice raises, Bob (SB) folds, Carol (BB) calls.
	/// </summary>
	public class ManualImportTests : IDisposable
	{
		private readonly ConfigDbServer _db = TestDatabase.Create();
		private readonly string _file = Path.GetTempFileName();
		private readonly string _configs = Directory.CreateTempSubdirectory("zenrevex-config").FullName;

		public ManualImportTests()
		{
			SingleFileObject<ConfigHeronames>.ConfigDirectory = _configs;
			SingleFileObject<ConfigImport>.ConfigDirectory = _configs;
		}

		public void Dispose()
		{
			ConfigImport.I.LastMonthsToImport = 0;
			File.Delete(_file);
			Directory.Delete(_configs, true);
			TestDatabase.Drop(_db);
		}

		private LightImportObserver Import(params string[][] hands) => ImportPlayedSince(DateTime.MinValue, hands);

		private LightImportObserver ImportPlayedSince(DateTime minDatePlayed, params string[][] hands)
		{
			File.WriteAllText(_file, string.Join("\n\n\n", hands.Select(x => string.Join("\n", x))) + "\n");
			// as DatabaseModule registers it for the import
			Workflow.RegisterInstance(new PlayersBaseStatsRepository());
			var observer = new LightImportObserver();
			ImportHelper.ImportLightFromFiles(new[] { _file }, CancellationToken.None, observer, minDatePlayed);
			return observer;
		}

		/// <summary>The stored hands not built yet, read as ImportHelper.BuildStats reads them, players judged reg or fish as DatabaseModule sets it up.</summary>
		private static List<Hand> UnbuiltHands()
		{
			var markers = new ColorMarkersRepository();
			markers.LoadAll();
			var regHelper = new RegHelper();
			Workflow.RegisterInstance<IColorMarkersProvider>(new ColorMarkersProvider(markers, regHelper));
			return new UnbuiltHandsProvider().GetUnbuiltHands().Select(x => Hand.FromHandHistoryOrThrow(x.Hh, null, regHelper, x.Room)).ToList();
		}

		private static string PlayersVpip() => string.Join(", ",
			"SELECT nickname || ' ' || vpip_cases || '/' || vpip_opps || ' pfr ' || pfr_cases FROM players ORDER BY nickname"
				.ExecuteQuery(x => x.GetString(0)));

		public static TheoryData<Rooms, string[]> RoomsHands => new TheoryData<Rooms, string[]>
		{
			{ Rooms.PokerStars, HandParsersTests.PokerStarsHand },
			{ Rooms.Pacific, HandParsersTests.PacificHand },
			{ Rooms.PartyPoker, HandParsersTests.PartyPokerHand },
			{ Rooms.Winamax, HandParsersTests.WinamaxHand },
			{ Rooms.WinningPokerNetwork, HandParsersTests.WpnHand },
			{ Rooms.IPoker, IPokerHand },
		};

		/// <summary>The same hand in iPoker's XML (no parser test has one): a session with its general part and one game.</summary>
		internal static readonly string[] IPokerHand =
		{
			"<session sessioncode=\"1\">",
			"<general><gametype>Holdem NL $0.01/$0.02</gametype><nickname>Alice</nickname><tablename>Vienna, 12345</tablename><tablecurrency>USD</tablecurrency></general>",
			"<game gamecode=\"5000000001\">",
			"<general><startdate>2020-01-15 12:30:00</startdate><players>",
			"<player seat=\"1\" name=\"Alice\" chips=\"$2\" dealer=\"1\" win=\"$0.13\" bet=\"$0.14\" />",
			"<player seat=\"2\" name=\"Bob\" chips=\"$2.50\" dealer=\"0\" win=\"0\" bet=\"$0.01\" />",
			"<player seat=\"3\" name=\"Carol\" chips=\"$1.80\" dealer=\"0\" win=\"0\" bet=\"$0.06\" />",
			"</players></general>",
			"<round no=\"0\"><action no=\"1\" player=\"Bob\" type=\"1\" sum=\"$0.01\" /><action no=\"2\" player=\"Carol\" type=\"2\" sum=\"$0.02\" /></round>",
			"<round no=\"1\"><cards type=\"Pocket\" player=\"Alice\">HA DK</cards>",
			"<action no=\"3\" player=\"Alice\" type=\"23\" sum=\"$0.06\" /><action no=\"4\" player=\"Bob\" type=\"0\" sum=\"0\" /><action no=\"5\" player=\"Carol\" type=\"3\" sum=\"$0.04\" /></round>",
			"<round no=\"2\"><cards type=\"Flop\">C2 D7 HJ</cards>",
			"<action no=\"6\" player=\"Carol\" type=\"4\" sum=\"0\" /><action no=\"7\" player=\"Alice\" type=\"5\" sum=\"$0.08\" /><action no=\"8\" player=\"Carol\" type=\"0\" sum=\"0\" /></round>",
			"</game>",
			"</session>",
		};

		[Theory]
		[MemberData(nameof(RoomsHands))]
		public void FileOfEachRoomIsStoredWithItsPlayersVpip(Rooms room, string[] hand)
		{
			var observer = Import(hand);

			Assert.Equal((1, 1, 0), (observer.HandsProcessedCount, observer.FilesProcessedCount, observer.ErrorsCount));
			Assert.Equal(1, $"SELECT count(*) FROM handhistory WHERE room_id = {(int)room}".ExecuteInt());
			Assert.Equal("Alice 1/1 pfr 1, Bob 0/1 pfr 0, Carol 1/1 pfr 0", PlayersVpip());
		}

		/// <summary>
		/// A broken hand (a seat line cut short) is refused by the light parse with a HandParsingException, which
		/// ParseLightOrCatch turns into the observer's OnError. That catch logs through LogSessions, whose Telemetric
		/// reads WPF's SystemParameters, so the file import takes the parse alone for the broken hand here; the rest of
		/// the file is imported, a hand met twice counted once and reported as duplicate.
		/// </summary>
		[Fact]
		public void BrokenHandIsRefusedAndRepeatedHandsAreDuplicates()
		{
			var broken = new StringBuilder(string.Join("\n", HandParsersTests.PokerStarsHand.Select(x => x.Replace("Bob ($2.50 in chips)", "Bob"))));
			var e = Assert.Throws<HandParsingException>(() => ParseLightHelper.ParseLight(broken, broken.GetStrokes()));
			Assert.Equal(broken.ToString(), e.Hh);

			var second = HandParsersTests.PokerStarsHand.Select(x => x.Replace("#200000000001", "#200000000002").Replace("Carol: calls $0.04", "Carol: folds")).ToArray();
			var observer = Import(HandParsersTests.PokerStarsHand, second, HandParsersTests.PokerStarsHand);

			Assert.Equal((2, 1, 0), (observer.HandsProcessedCount, observer.DuplicatesCount, observer.ErrorsCount));
			Assert.Equal(2, "SELECT count(*) FROM handhistory".ExecuteInt());
			Assert.Equal("Alice 2/2 pfr 2, Bob 0/2 pfr 0, Carol 1/2 pfr 0", PlayersVpip());

			// the same file again: each hand is in the database already
			observer = Import(second);
			Assert.Equal((0, 1), (observer.HandsProcessedCount, observer.DuplicatesCount));
			Assert.Equal("Alice 2/2 pfr 2, Bob 0/2 pfr 0, Carol 1/2 pfr 0", PlayersVpip());
		}

		/// <summary>
		/// The licence gate of the stats (BuildStatsHelper.HandAccepted through LicenseProvider.Hits): without trial or
		/// subscription only the free limits count. A $0.25/$0.50 hand is imported like any other, read back as
		/// ImportHelper.BuildStats reads the unbuilt hands, and left out of the players' stats.
		/// </summary>
		[Fact]
		public void HandAboveTheFreeLimitsIsStoredButNotCounted()
		{
			var above = HandParsersTests.PokerStarsHand.Select(x => Regex.Replace(x.Replace("#200000000001", "#200000000002"), @"\$([0-9.]+)",
				m => "$" + (double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * 25).ToString(CultureInfo.InvariantCulture))).ToArray();
			Import(HandParsersTests.PokerStarsHand, above);

			var hands = UnbuiltHands();
			Assert.Equal(new[] { 0.02, 0.5 }, hands.Select(x => x.BBAmount));
			Assert.True(LicenseProvider.Hits(hands[0], null, null));
			Assert.False(LicenseProvider.Hits(hands[1], null, null));
			Assert.False(LicenseProvider.Hits(hands[1], new TrialInfo { IsActive = false }, null));
			Assert.False(LicenseProvider.Hits(hands[1], null, new SubscriptionInfo { IsActive = true, DateEnds = DateTime.Now.AddDays(-1), NlCashMaxBb = 1000 }));

			// as ImportHelper.ProcessHand hands it on; the licence answers (none here) are read through the sender's key
			Workflow.RegisterInstance<IEncryptedMessageSender>(new EncryptedMessageSender(null, null, null, null));
			var buildStats = new BuildStatsHelper(new PsdPartialCache(), null);
			hands[1].IdInDatabase = 2;
			buildStats.HandleHand(hands[1]);
			Assert.True(buildStats.PsdCache.IsEmpty);
			Assert.Equal(2, buildStats.MaxImportedHandId);
			Assert.Equal("Alice", ConfigHeronames.I.GetHeroname(Rooms.PokerStars));
		}

		/// <summary>
		/// The players list's repository after a manual import: ImportHelper stores the hands, its BuildStats saves each
		/// player's statistics into player_pdi (here as its SavePsdCachePartialCopyIn writes them, with the player's winnings
		/// in the hand: the build itself reads WPF types through the profiles' popups), then the Import tab publishes ManualImportStopped.
		/// </summary>
		[Fact]
		public void ImportedPlayersReachThePlayersRepository()
		{
			var repository = new PlayersRepository();
			Import(HandParsersTests.PokerStarsHand);
			Hand hand = UnbuiltHands().Single();
			using (var save = new SavePsdCachePartialCopyIn())
				foreach (PlayerInHand player in hand.Players)
					save.Write(new PlayersStatisticsData { Player = player.Nickname.ToNicknameRoom(hand.Room), WinnningsSummary = PlayerWinningsSummary.FromPlayerInHand(player, hand) });

			Workflow.EventAggregator.GetEvent<ManualImportStopped>().Publish(null);

			Assert.Equal(3, repository.PlayersCount);
			Assert.Equal(1, repository.GetPlayer("Alice".ToNicknameRoom(Rooms.PokerStars)).HandsCount);
		}

		/// <summary>Clear stats (the Import tab's UnbuiltHandsProvider.ClearAllStatistics) empties the statistics cache that
		/// the HUD and popups read, so neither they nor the next auto-import flush bring back a player's old statistics.</summary>
		[Fact]
		public void ClearedStatisticsAreDroppedFromTheCache()
		{
			LargeObjectsTableHelper.CreateTableIfNotExists(); // as DatabaseModule does at start
			var cache = new PsdCache();
			NicknameRoom alice = "Alice".ToNicknameRoom(Rooms.PokerStars);
			cache.AddToCache(alice, new PlayersStatisticsData { Player = alice, TotalHandsCount = 7, IsChangedByAutoImport = true });

			UnbuiltHandsProvider.ClearAllStatistics();

			Assert.True(cache.IsEmpty);
		}

		/// <summary>The Import tab's period as its ComboBox sets ImportPeriod: ConfigImport.LastMonthsToImport, then the
		/// MinDatePlayedToImport that ImportFromFilesExecute hands to the import.</summary>
		[Fact]
		public void HandsOlderThanTheChosenPeriodAreNotStored()
		{
			Workflow.RegisterInstance<IUnbuiltHandsProvider>(new UnbuiltHandsProvider()); // as ImportModule registers it
			var tab = new ImportViewModel();
			tab.ImportPeriod = tab.AvailableImportPeriods[1];

			string recent = DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
			string[] recentHand = HandParsersTests.PokerStarsHand.Select(x => x.Replace("#200000000001", "#200000000002").Replace("2020/01/15 12:30:00", recent)).ToArray();
			var observer = ImportPlayedSince(tab.MinDatePlayedToImport, HandParsersTests.PokerStarsHand, recentHand);

			Assert.Equal(1, new ConfigImport().Load().LastMonthsToImport);
			Assert.Equal((1, 1), (observer.HandsProcessedCount, observer.OutDatedCount));
			Assert.Equal(1, "SELECT count(*) FROM handhistory".ExecuteInt());
		}
	}
}
