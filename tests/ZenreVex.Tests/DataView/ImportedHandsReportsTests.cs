using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.DataView.HandList;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.DataView
{
	/// <summary>
	/// Reports over hands imported as the auto import stores them (light parse, SaveHandLightServiceCopyIn) into the test
	/// server's database, read back by their ids as the reports' hand lists read them, Alice's part of each taken as
	/// BuildStatsHelper takes it (ReportHandData.FromHand). Alice wins $0.03 at 12:30 and 12:32, loses $0.06 at 14:00,
	/// wins $0.03 at 14:02 ($0.01/$0.02).
	/// </summary>
	public class ImportedHandsReportsTests : IDisposable
	{
		private static string PokerStarsHand(long gameNumber, string time, bool carolCalls) => string.Join("\n", new[]
		{
			$"PokerStars Hand #{gameNumber}:  Hold'em No Limit ($0.01/$0.02 USD) - 2020/01/15 {time}:00 ET",
			"Table 'Alpha II' 6-max Seat #1 is the button",
			"Seat 1: Alice ($2 in chips)",
			"Seat 2: Bob ($2.50 in chips)",
			"Seat 3: Carol ($1.80 in chips)",
			"Bob: posts small blind $0.01",
			"Carol: posts big blind $0.02",
			"*** HOLE CARDS ***",
			"Dealt to Alice [Ah Kd]",
			"Alice: raises $0.04 to $0.06",
			"Bob: folds",
		}.Concat(carolCalls
			? new[]
			{
				"Carol: calls $0.04",
				"*** FLOP *** [2c 7d Jh]",
				"Carol: bets $0.10",
				"Alice: folds",
				"Uncalled bet ($0.10) returned to Carol",
				"Carol collected $0.13 from pot",
				"*** SUMMARY ***",
				"Total pot $0.13 | Rake $0",
				"Board [2c 7d Jh]",
				"Seat 3: Carol (big blind) collected ($0.13)",
			}
			: new[]
			{
				"Carol: folds",
				"Uncalled bet ($0.04) returned to Alice",
				"Alice collected $0.05 from pot",
				"*** SUMMARY ***",
				"Total pot $0.05 | Rake $0",
				"Seat 1: Alice (button) collected ($0.05)",
			}));

		private readonly ConfigDbServer _config = TestDatabase.Create();
		private readonly List<Hand> _hands;
		private readonly List<ReportHandData> _alice;

		public ImportedHandsReportsTests()
		{
			// stored as the auto import stores the hands it reads (light parse, then the handhistory table)
			using (var save = new SaveHandLightServiceCopyIn(1))
				foreach (var hh in new[] { PokerStarsHand(201, "12:30", false), PokerStarsHand(202, "12:32", false), PokerStarsHand(203, "14:00", true), PokerStarsHand(204, "14:02", false) })
				{
					var sb = new StringBuilder(hh);
					save.Write(new PokerStarsParser().LightParse(sb, sb.GetStrokes()));
				}

			var ids = "SELECT hh_id FROM handhistory ORDER BY date_played".ExecuteQuery(dr => dr[0].ToInt()).ToList();
			_hands = ids.ToHandsFromDatabase().ToList();
			_alice = _hands.Select(x => ReportHandData.FromHand(x, x.GetPlayer("Alice"), x.IdInDatabase, null)).ToList();
		}

		public void Dispose() => TestDatabase.Drop(_config);

		[Fact]
		public void WinningsOfTheReportAreTheHandsTotals()
		{
			Assert.Equal(new long[] { 201, 202, 203, 204 }, _hands.Select(x => x.GameNumber));
			var summary = new WinningsData(false, Currencies.Dollar);
			_alice.ForEach(x => summary.Add(x));

			Assert.Equal(_hands.Sum(x => x.GetPlayer("Alice").AmountWonInHand), summary.AmountWon, 6);
			Assert.Equal(0.03, summary.AmountWon, 6);
			Assert.Equal(4, summary.HandsCount);
			Assert.Equal(37.5, summary.WinRate, 6);
		}

		[Fact]
		public void HandsMoreThanHalfAnHourApartStartANewSession()
		{
			var sessions = SessionsHelper.GetSessions(_alice, out SessionsSummary summary);

			Assert.Equal(new[] { 2, 2 }, sessions.Select(x => x.HandDatas.Count));
			Assert.Equal(new[] { 0.06, -0.03 }, sessions.Select(x => Math.Round(x.WinningsData.AmountWon, 6)));
			Assert.Equal(TimeSpan.FromMinutes(4), summary.TotalLength);
			Assert.Equal(0.03, summary.WinningsData.AmountWon, 6);
			Assert.Equal(_hands[0].DatePlayed, summary.DateStarts);
			Assert.Empty(SessionsHelper.GetSessions(new List<ReportHandData>(), out SessionsSummary none));
			Assert.Null(none);
		}

		[Fact]
		public void WinGraphPointsFollowTheWinningsHandByHand()
		{
			var graph = WinGraphHelper.GetWinGraphViewData(_alice, new WinGraphOptions { AmountUnits = AmountUnits.BigBlind }, out WinGraphSummary summary);

			Assert.Equal(4, summary.HandsCount);
			Assert.Equal(1.5, summary.NetWon, 6);
			Assert.Equal(37.5, summary.WinRateBb100, 6);
			// the time between hands counts up to 4 minutes (HandsFlowHelper.MaxHandInterval)
			Assert.Equal(TimeSpan.FromMinutes(4), summary.TimePlayed);
			Assert.Equal(60, summary.HandsPerHour);
			// points after the first (the top of the range): X from 0 to 1 over the hands, Y from the top of the range down
			var points = graph.WinGraphPoints.Skip(1).ToList();
			Assert.Equal(new[] { 0.25, 0.5, 0.75, 1 }, points.Select(x => x.X));
			double width = graph.AmountRange.Width;
			Assert.Equal(new[] { 1.5, 3, 0, 1.5 }, points.Select(x => Math.Round(width + graph.AmountRange.Left - x.AmountWon * width, 6)));
		}

		[Fact]
		public void APlayerChosenAloneShowsTheRowsHandsWithHisNetWon()
		{
			// the player dialog hands the reports a player chosen alone as it hands an alias: its SelectedObject as IPlayersProvider
			object chosen = "Alice".ToNicknameRoom(Rooms.PokerStars);
			IPlayersProvider players = chosen as IPlayersProvider;
			Assert.Equal(new[] { "Alice".ToNicknameRoom(Rooms.PokerStars) }, players.GetPlayers());

			// a row's hands as its hands tab shows them (ShowHandsCommand's FirstHitePlayerProvider over the report's players, then
			// HandsInTabLazyCollection.LoadItem, whose base logs through WPF)
			var focus = new FirstHitePlayerProvider(players);
			var hands = _hands.Select(x => new HandInTabsData(x, focus.GetFocusedPlayer(x).Nickname, null)).ToList();
			Assert.All(hands, x => Assert.Equal("Alice", x.Heroname));
			Assert.Equal(new[] { 0.03, 0.03, -0.06, 0.03 }, hands.Select(x => Math.Round(x.NetWon, 6)));
		}

		[Fact]
		public void AReportFilterLoadedBackHitsTheHandsItsRangesHold()
		{
			// as a report takes a filter file's filter (SetActiveFileFilter: CloneByProto), none of its action rows saved
			ReportFilter filter = new ReportFilter().CloneByProto();
			Assert.True(filter.HitsAllHands());
			Assert.All(_alice, x => Assert.True(filter.ReportHandDataFilter.Hits(x)));

			filter.ReportHandDataFilter.TableSize = new ZenreVex.Common.Range(9, 10);
			ReportFilter fullRing = filter.CloneByProto();
			Assert.False(fullRing.ReportHandDataFilter.HitsAllHands());
			Assert.DoesNotContain(_alice, x => fullRing.ReportHandDataFilter.Hits(x)); // 6-max hands
		}

		[Fact]
		public void ExportedHandsAreWrittenToTheirTablesTextFile()
		{
			string folder = Directory.CreateTempSubdirectory("export").FullName;
			try
			{
				new ZenreVex.Common.CommonModule().Initialize();
				string dir = Path.Combine(folder, "hands");

				int count = new ExportHandsHelper().Export(_alice.Select(x => x.HandId).ToHandsFromDatabase(), dir, CancellationToken.None, false);

				Assert.Equal(4, count);
				// the program joins the folder and the file with \ (a file beside the folder on Linux)
				string text = File.ReadAllText(dir + "\\Alpha II.txt");
				Assert.Equal(_hands.Select(x => "\r\n\r\n" + x.HH).Aggregate((a, b) => a + b).Replace("\r\n", Environment.NewLine), text);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ExportGroupedByFoldersWritesEachHandUnderItsDateFolder()
		{
			string folder = Directory.CreateTempSubdirectory("export").FullName;
			try
			{
				new ZenreVex.Common.CommonModule().Initialize();
				// the folder chosen, reached through "hands", which nothing has made: on Windows the file's date folders
				// (dir\2020\1\15) don't exist, on Linux (where \ is no separator) "hands" doesn't; either way only
				// FileHelper.CreateIfNotExists making the file's folder lets the hands be written
				string dir = Path.Combine(folder, "hands", "..");

				// the reports export grouped by folders (ExportWithDialog(..., true)): dir\yyyy\M\d\table.txt
				int count = new ExportHandsHelper().Export(_alice.Select(x => x.HandId).ToHandsFromDatabase(), dir, CancellationToken.None, true);

				Assert.Equal(4, count);
				string path = dir + "\\2020\\1\\15\\Alpha II.txt";
				Assert.True(Directory.Exists(Path.GetDirectoryName(path)));
				Assert.Equal(_hands.Select(x => "\r\n\r\n" + x.HH).Aggregate((a, b) => a + b).Replace("\r\n", Environment.NewLine), File.ReadAllText(path));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
