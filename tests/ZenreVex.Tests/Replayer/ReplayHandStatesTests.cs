using System;
using System.Globalization;
using System.Linq;
using Xunit;
using ZenreVex.DataView;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer;

namespace ZenreVex.Tests.Replayer
{
	/// <summary>A hand history processed as the program processes it, then replayed step by step as ReplayerHandViewModel
	/// does: the pot and the stacks of each step.</summary>
	public class ReplayHandStatesTests
	{
		private static readonly string PokerStarsHand = string.Join("\n",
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
			"Seat 3: Carol (big blind) folded on the Flop");

		[Fact]
		public void EachStepOfAReplayedHandHasItsPotAndStacks()
		{
			Hand hand = Hand.FromHandHistoryOrThrow(PokerStarsHand, iRegHelper: new RegHelper_EveryoneFish());

			var steps = ReplayHandStatesHelper.GetStates(hand, "Alice").Select(s => string.Format(CultureInfo.InvariantCulture,
				"{0} | pot {1} | {2}", s.IsFirstState ? "start" : s.IsFinalState ? "end" : s.IsBoardDealingState ? "flop dealt" : s.LastActionInHand.ToString(),
				Math.Round(s.Pot, 2),
				string.Join(" ", new[] { "Alice", "Bob", "Carol" }.Select(x => Math.Round(s.GetSeatState(x).Stacksize, 2)))));

			// Bob's fold without a vpip is merged into the next step; the flop pot is less the approximated rake
			Assert.Equal(new[]
			{
				"start | pot 0.03 | 2 2.49 1.78",
				"Alice PF R 0.06 | pot 0.09 | 1.94 2.49 1.78",
				"Carol PF C 0.04 | pot 0.13 | 1.94 2.49 1.74",
				"flop dealt | pot 0.12 | 1.94 2.49 1.74",
				"Carol F X 0 | pot 0.12 | 1.94 2.49 1.74",
				"Alice F B 0.08 | pot 0.2 | 1.86 2.49 1.74",
				"Carol F F 0 | pot 0.2 | 1.86 2.49 1.74",
				"end | pot 0 | 1.94 2.49 1.74",
			}, steps);
		}
	}
}
