using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.ParseAndProcess;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Import
{
	/// <summary>
	/// One hand of each room's format through its parser, as the import reads a hand: the hand's text and its strokes.
	/// The same hand in each room: Alice (button) raises, Bob (SB) folds, Carol (BB) calls, Carol check-folds the flop.
	/// </summary>
	public class HandParsersTests
	{
		private static HandParseResult Parse(IHHParser parser, params string[] lines)
		{
			var hh = new StringBuilder(string.Join("\n", lines));
			var strokes = hh.GetStrokes();
			Assert.True(parser.CanParse(hh, strokes));
			return parser.Parse(hh, strokes);
		}

		private static string Actions(HandParseResult hand, Streets street)
		{
			return string.Join(", ", hand.Actions(street).Select(a => $"{a.Nickname} {a.Type} {a.Amount}".TrimEnd()));
		}

		private static void AssertTheHand(HandParseResult hand, Rooms room, double sb, double bb)
		{
			Assert.Equal(room, hand.Room);
			Assert.Equal(1, hand.ButtonSeatNmb);
			Assert.Equal(sb, hand.SBAmount);
			Assert.Equal(bb, hand.BBAmount);
			Assert.Equal(new[] { "Alice 1 2", "Bob 2 2.5", "Carol 3 1.8" },
				hand.PlayersParseData.Select(p => $"{p.Nickname} {p.SeatNmb} {p.Stacksize.ToString(System.Globalization.CultureInfo.InvariantCulture)}"));
			Assert.Equal("Alice", hand.HeroName);
			Assert.Equal("AhKd", hand.GetPlayerData("Alice").PocketCards.ToString());
			Assert.True(hand.GetPlayerData("Bob").PostedSmallBlind);
			Assert.True(hand.GetPlayerData("Carol").PostedBigBlind);
			Assert.Equal($"Alice Raise {6 * sb}, Bob Fold, Carol Call {4 * sb}", Actions(hand, Streets.Preflop));
			Assert.Equal("2c7dJh", hand.GetStreetData(Streets.Flop).Board);
			Assert.Equal($"Carol Check, Alice Bet {8 * sb}, Carol Fold", Actions(hand, Streets.Flop));
			Assert.Null(hand.GetStreetData(Streets.Turn));
			Assert.Equal(13 * sb, hand.GetPlayerData("Alice").PotWonAtSd);
			Assert.Equal(0, hand.GetPlayerData("Carol").PotWonAtSd);
		}

		internal static readonly string[] PokerStarsHand =
		{
			"PokerStars Hand #200000000001:  Hold'em No Limit ($0.01/$0.02 USD) - 2020/01/15 12:30:00 ET",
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
			"Carol: calls $0.04",
			"*** FLOP *** [2c 7d Jh]",
			"Carol: checks",
			"Alice: bets $0.08",
			"Carol: folds",
			"Uncalled bet ($0.08) returned to Alice",
			"Alice collected $0.13 from pot",
			"Alice: doesn't show hand",
			"*** SUMMARY ***",
			"Total pot $0.13 | Rake $0",
			"Board [2c 7d Jh]",
			"Seat 1: Alice (button) collected ($0.13)",
			"Seat 2: Bob (small blind) folded before Flop",
			"Seat 3: Carol (big blind) folded on the Flop",
		};

		[Fact]
		public void PokerStarsHandIsParsed()
		{
			var hand = Parse(new PokerStarsParser(), PokerStarsHand);

			AssertTheHand(hand, Rooms.PokerStars, 0.01, 0.02);
			Assert.Equal(200000000001, hand.GameNumber);
			Assert.Equal(new DateTime(2020, 1, 15, 12, 30, 0), hand.DatePlayed);
			Assert.Equal(Currencies.Dollar, hand.Currency);
			Assert.Equal("Alpha II", hand.TableName);
			Assert.Equal(6, hand.TableSize);
			Assert.Equal(0.08, hand.GetPlayerData("Alice").ReturnedBet);
			Assert.False(hand.IsTourney);
		}

		[Fact]
		public void HandWonWithoutAllinGivesNoPlayerAnAllinStreet()
		{
			Hand hand = Hand.FromHandHistoryOrThrow(string.Join("\n", PokerStarsHand));

			Assert.All(hand.Players, x => Assert.Null(x.AllinStreet));
		}

		[Fact]
		public void AmountWithOneZeroOrLeadingZerosAfterThePointIsRead()
		{
			Assert.Equal(2, new ZenreVex.ParseAndProcess.Parsers.StringReader("bets $2.0").ReadDouble());
			Assert.Equal(0.005, new ZenreVex.ParseAndProcess.Parsers.StringReader("bets $0.005 ").ReadDouble(), 9);
		}

		[Fact]
		public void NicknameBeginningAnotherGetsItsOwnLines()
		{
			var hand = Parse(new PokerStarsParser(), PokerStarsHand.Select(x => x.Replace("Carol", "Bob2")).ToArray());

			Assert.Equal("Alice Raise 0.06, Bob Fold, Bob2 Call 0.04", Actions(hand, Streets.Preflop));
		}

		[Fact]
		public void SundayMillionHandCountsItsTournamentAsAnMtt()
		{
			Hand hand = Hand.FromHandHistoryOrThrow(string.Join("\n",
				"PokerStars Hand #200000000002: Tournament #300000001, $200+$15 USD Hold'em No Limit - Level I (10/20) - 2020/01/19 20:00:00 ET",
				"Table '300000001 1' 9-max Seat #1 is the button",
				"Seat 1: Alice (10000 in chips)",
				"Seat 2: Bob (10000 in chips)",
				"Alice: posts small blind 10",
				"Bob: posts big blind 20",
				"*** HOLE CARDS ***",
				"Dealt to Alice [Ah Kd]",
				"Alice: folds",
				"Uncalled bet (10) returned to Bob",
				"Bob collected 20 from pot",
				"*** SUMMARY ***",
				"Total pot 20 | Rake 0",
				"Seat 1: Alice (button) (small blind) folded before Flop",
				"Seat 2: Bob (big blind) collected (20)"), iRegHelper: new ZenreVex.DataView.RegHelper_EveryoneFish());
			var tournaments = new ZenreVex.Database.TournamentInfoRepository();

			tournaments.OnHandImported(hand);

			Assert.True(tournaments.Get(300000001).IsMtt);
		}

		[Fact]
		public void TournamentKeepsItsInitialBigBlindAfterTheBlindsRise()
		{
			Func<string, string, int, Hand> hand = (number, level, bb) => Hand.FromHandHistoryOrThrow(string.Join("\n",
				$"PokerStars Hand #{number}: Tournament #300000002, $200+$15 USD Hold'em No Limit - {level} - 2020/01/19 20:00:00 ET",
				"Table '300000002 1' 9-max Seat #1 is the button",
				"Seat 1: Alice (10000 in chips)",
				"Seat 2: Bob (10000 in chips)",
				$"Alice: posts small blind {bb / 2}",
				$"Bob: posts big blind {bb}",
				"*** HOLE CARDS ***",
				"Dealt to Alice [Ah Kd]",
				"Alice: folds",
				$"Uncalled bet ({bb / 2}) returned to Bob",
				$"Bob collected {bb} from pot",
				"*** SUMMARY ***",
				$"Total pot {bb} | Rake 0",
				"Seat 1: Alice (button) (small blind) folded before Flop",
				$"Seat 2: Bob (big blind) collected ({bb})"), iRegHelper: new ZenreVex.DataView.RegHelper_EveryoneFish());
			var tournaments = new ZenreVex.Database.TournamentInfoRepository();

			tournaments.OnHandImported(hand("200000000003", "Level I (10/20)", 20));
			tournaments.OnHandImported(hand("200000000004", "Level II (15/30)", 30));

			Assert.Equal(20, tournaments.Get(300000002).InitialBbAmount);
		}

		[Fact]
		public void PokerStarsHandCutBeforeItsSummaryIsRefused()
		{
			var cut = PokerStarsHand.TakeWhile(x => !x.StartsWith("*** SUMMARY")).ToArray();

			var e = Assert.Throws<InvalidOperationException>(() => Parse(new PokerStarsParser(), cut));
			Assert.Contains("incomplete", e.Message);
		}

		internal static readonly string[] PacificHand =
		{
			"***** 888poker Hand History for Game 1234567890 *****",
			"$0.01/$0.02 Blinds No Limit Holdem - *** 15 01 2020 12:30:00",
			"Table Oslo 6 Max (Real Money)",
			"Seat 1 is the button",
			"Total number of players : 3",
			"Seat 1: Alice ( $2 )",
			"Seat 2: Bob ( $2.50 )",
			"Seat 3: Carol ( $1.80 )",
			"Bob posts small blind [$0.01]",
			"Carol posts big blind [$0.02]",
			"** Dealing down cards **",
			"Dealt to Alice [ Ah, Kd ]",
			"Alice raises [$0.06]",
			"Bob folds",
			"Carol calls [$0.04]",
			"** Dealing flop ** [ 2c, 7d, Jh ]",
			"Carol checks",
			"Alice bets [$0.08]",
			"Carol folds",
			"** Summary **",
			"Alice collected [ $0.13 ]",
		};

		[Fact]
		public void PacificHandIsParsed()
		{
			var hand = Parse(new PacificParser(), PacificHand);

			AssertTheHand(hand, Rooms.Pacific, 0.01, 0.02);
			Assert.Equal(1234567890, hand.GameNumber);
			Assert.Equal(new DateTime(2020, 1, 15, 12, 30, 0), hand.DatePlayed);
			Assert.Equal("Oslo", hand.TableName);
			Assert.Equal(6, hand.TableSize);
		}

		[Fact]
		public void PacificHandWithoutSmallBlindIsParsed()
		{
			var hand = Parse(new PacificParser(),
				"***** 888poker Hand History for Game 1234567891 *****",
				"$0.01/$0.02 Blinds No Limit Holdem - *** 15 01 2020 12:30:00",
				"Table Oslo 6 Max (Real Money)",
				"Seat 2 is the button",
				"Total number of players : 2",
				"Seat 2: Alice ( $2 )",
				"Seat 3: Bob ( $2.50 )",
				"Carol posts big blind [$0.02]",
				"** Dealing down cards **",
				"Dealt to Alice [ Ah, Kd ]",
				"Alice raises [$0.06]",
				"Bob folds",
				"Carol folds",
				"** Summary **",
				"Alice collected [ $0.04 ]");

			Assert.True(hand.GetPlayerData("Carol").PostedBigBlind);
			Assert.Equal(0.02, hand.BBAmount);
		}

		internal static readonly string[] PartyPokerHand =
		{
			"***** Hand History for Game 1234567890 *****",
			"$0.01/$0.02 USD NL Texas Hold'em - Wednesday, January 15, 12:30:00 ET 2020",
			"Table Rome (Real Money)",
			"Seat 1 is the button",
			"Total number of players : 3/6",
			"Seat 1: Alice ( $2 USD )",
			"Seat 2: Bob ( $2.50 USD )",
			"Seat 3: Carol ( $1.80 USD )",
			"Bob posts small blind [$0.01 USD].",
			"Carol posts big blind [$0.02 USD].",
			"** Dealing down cards **",
			"Dealt to Alice [  Ah Kd ]",
			"Alice raises [$0.06 USD]",
			"Bob folds",
			"Carol calls [$0.04 USD]",
			"** Dealing Flop ** [ 2c, 7d, Jh ]",
			"Carol checks",
			"Alice bets [$0.08 USD]",
			"Carol folds",
			"Alice does not show cards.",
			"Alice wins $0.13 USD",
		};

		[Fact]
		public void PartyPokerHandIsParsed()
		{
			var hand = Parse(new PartyPokerParser(false), PartyPokerHand);

			AssertTheHand(hand, Rooms.PartyPoker, 0.01, 0.02);
			Assert.Equal(1234567890, hand.GameNumber);
			Assert.Equal(new DateTime(2020, 1, 15, 12, 30, 0), hand.DatePlayed);
			Assert.Equal(Currencies.Dollar, hand.Currency);
			Assert.Equal("Rome", hand.TableName);
			Assert.Equal(6, hand.TableSize);
		}

		[Fact]
		public void PartyPokerHandWithoutWinnerIsRefusedUnlessReadWhilePlayed()
		{
			var playing = PartyPokerHand.Take(PartyPokerHand.Length - 2).ToArray();

			Assert.Throws<InvalidOperationException>(() => Parse(new PartyPokerParser(false), playing));
			var hand = Parse(new PartyPokerParser(true), playing);
			Assert.Equal("Carol Check, Alice Bet 0.08, Carol Fold", Actions(hand, Streets.Flop));
		}

		internal static readonly string[] WinamaxHand =
		{
			"Winamax Poker - CashGame - HandId: #1234567-89-1579091400 - Holdem no limit (0.01€/0.02€) - 2020/01/15 12:30:00 UTC",
			"Table: 'Nice 05' 6-max (real money) Seat #1 is the button",
			"Seat 1: Alice (2€)",
			"Seat 2: Bob (2.50€)",
			"Seat 3: Carol (1.80€)",
			"*** ANTE/BLINDS ***",
			"Bob posts small blind 0.01€",
			"Carol posts big blind 0.02€",
			"Dealt to Alice [Ah Kd]",
			"*** PRE-FLOP ***",
			"Alice raises 0.04€ to 0.06€",
			"Bob folds",
			"Carol calls 0.04€",
			"*** FLOP *** [2c 7d Jh]",
			"Carol checks",
			"Alice bets 0.08€",
			"Carol folds",
			"Alice collected 0.13€ from pot",
			"*** SUMMARY ***",
			"Total pot 0.13€ | Rake 0€",
			"Board: [2c 7d Jh]",
			"Seat 1: Alice (button) won 0.13€",
		};

		[Fact]
		public void WinamaxHandIsParsed()
		{
			var hand = Parse(new WinamaxParser(), WinamaxHand);

			AssertTheHand(hand, Rooms.Winamax, 0.01, 0.02);
			Assert.Equal(1579091400, hand.GameNumber);
			Assert.Equal(new DateTime(2020, 1, 15, 12, 30, 0), hand.DatePlayed);
			Assert.Equal(Currencies.Euro, hand.Currency);
			Assert.Equal("Nice 05", hand.TableName);
			Assert.Equal(6, hand.TableSize);
		}

		internal static readonly string[] WpnHand =
		{
			"Game started at: 2020/01/15 12:30:00",
			"Game ID: 123456789 0.01/0.02 Brazil (Hold'em)",
			"Seat 1 is the button",
			"Seat 1: Alice (2).",
			"Seat 2: Bob (2.50).",
			"Seat 3: Carol (1.80).",
			"Player Bob has small blind (0.01)",
			"Player Carol has big blind (0.02)",
			"Player Alice received card: [Ah]",
			"Player Alice received card: [Kd]",
			"Player Bob received a card.",
			"Player Bob received a card.",
			"Player Carol received a card.",
			"Player Carol received a card.",
			"Player Alice raises (0.06)",
			"Player Bob folds",
			"Player Carol calls (0.04)",
			"*** FLOP ***: [2c 7d Jh]",
			"Player Carol checks",
			"Player Alice bets (0.08)",
			"Player Carol folds",
			"Uncalled bet (0.08) returned to Alice",
			"------ Summary ------",
			"Pot: 0.13. Rake 0.00",
			"Board: [2c 7d Jh]",
			"Player Alice does not show cards.Bets: 0.06. Collects: 0.13. Wins: 0.07.",
			"Player Bob does not show cards.Bets: 0.01. Collects: 0. Loses: 0.01.",
			"Player Carol does not show cards.Bets: 0.06. Collects: 0. Loses: 0.06.",
			"Game ended at: 2020/01/15 12:31:00",
		};

		[Fact]
		public void WinningPokerNetworkHandIsParsed()
		{
			var hand = Parse(new WPNParser(), WpnHand);

			AssertTheHand(hand, Rooms.WinningPokerNetwork, 0.01, 0.02);
			Assert.Equal(123456789, hand.GameNumber);
			Assert.Equal(new DateTime(2020, 1, 15, 12, 30, 0), hand.DatePlayed);
			Assert.Equal(0.08, hand.GetPlayerData("Alice").ReturnedBet);
			Assert.Equal(0.07, hand.GetPlayerData("Alice").AmountWon);
			Assert.Equal(-0.06, hand.GetPlayerData("Carol").AmountWon);
		}

		/// <summary>An iPoker hand played in the period the custom options name (amount won excludes the returned bet)
		/// has its pot won taken without the returned bet; a hand before that period with it.</summary>
		[Fact]
		public void IPokerHandInThePeriodWhoseAmountWonExcludesTheReturnedBetIsTakenSo()
		{
			// one game with its session's general part in a root node, as HandsFromFilesProvider cuts it from the file
			string[] hand = new[] { "<root>" }.Concat(ManualImportTests.IPokerHand.Skip(1).Take(ManualImportTests.IPokerHand.Length - 2)).Concat(new[] { "</root>" }).ToArray();
			try
			{
				ConfigCustomOptions.I.IPokerAmountWonExcludesReturnedBetStartDate = new DateTime(2020, 1, 1);
				Assert.False(Parse(new IPokerParser(), hand).PotWonIncludesReturnedBet);

				ConfigCustomOptions.I.IPokerAmountWonExcludesReturnedBetStartDate = new DateTime(2020, 2, 1);
				Assert.True(Parse(new IPokerParser(), hand).PotWonIncludesReturnedBet);
			}
			finally
			{
				ConfigCustomOptions.I.IPokerAmountWonExcludesReturnedBetStartDate = null;
			}
		}
	}
}
