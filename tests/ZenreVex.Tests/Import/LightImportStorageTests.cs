using System;
using System.Linq;
using System.Text;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.Import
{
	/// <summary>
	/// Light import as the auto import does it: each hand read by the light parse (room, game number, date and the
	/// players' preflop flags), then stored in the handhistory table by SaveHandLightServiceCopyIn, on the test server
	/// that .ci/run starts on 127.0.0.1.
	/// </summary>
	public class LightImportStorageTests
	{
		private static string[] PokerStarsHand(long gameNumber, string carolsAction) => new[]
		{
			$"PokerStars Hand #{gameNumber}:  Hold'em No Limit ($0.01/$0.02 USD) - 2020/01/15 12:30:00 ET",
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
			"Carol: " + carolsAction,
			"Uncalled bet ($0.04) returned to Alice",
			"Alice collected $0.05 from pot",
			"*** SUMMARY ***",
			"Total pot $0.05 | Rake $0",
			"Seat 1: Alice (button) collected ($0.05)",
		};

		private static HandLightParseResult LightParse(string[] lines)
		{
			var hh = new StringBuilder(string.Join("\n", lines));
			return new PokerStarsParser().LightParse(hh, hh.GetStrokes());
		}

		[Fact]
		public void LightParsedHandsAreStoredWithTheirImportNumber()
		{
			var hands = new[] { LightParse(PokerStarsHand(200000000001, "calls $0.04")), LightParse(PokerStarsHand(200000000002, "folds")) };
			Assert.Equal(new[] { "Alice", "Carol" }, hands[0].PlayersParseData.Where(x => x.DidVpip).Select(x => x.Nickname).OrderBy(x => x));
			Assert.Equal(new[] { "Alice" }, hands[1].PlayersParseData.Where(x => x.DidVpip).Select(x => x.Nickname));
			Assert.True(hands[1].GetPlayerData("Alice").DidPfr);
			// the first raiser could have limped
			Assert.True(hands[1].GetPlayerData("Alice").HadLimpOpp);

			ConfigDbServer config = TestDatabase.Create();
			try
			{
				using (var save = new SaveHandLightServiceCopyIn(7))
					foreach (var hand in hands)
						save.Write(hand);

				Assert.Equal(2, "SELECT count(*) FROM handhistory WHERE last_import_nmb = 7".ExecuteInt());
				Assert.Equal((int)Rooms.PokerStars, "SELECT min(room_id) FROM handhistory WHERE gamenumber = 200000000002".ExecuteInt());
				Assert.Equal(hands[0].HH.ToString(), "SELECT hh FROM handhistory WHERE gamenumber = 200000000001".ExecuteSingleValue<string>());
				Assert.Equal(new DateTime(2020, 1, 15, 12, 30, 0), "SELECT date_played FROM handhistory WHERE gamenumber = 200000000001".ExecuteSingleValue<DateTime>());
			}
			finally
			{
				TestDatabase.Drop(config);
			}
		}
	}
}
