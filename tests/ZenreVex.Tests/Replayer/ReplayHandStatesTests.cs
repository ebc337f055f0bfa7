using System;
using System.Globalization;
using System.Linq;
using Xunit;
using ZenreVex.DataView;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer;
using ZenreVex.Tests.Import;

namespace ZenreVex.Tests.Replayer
{
	/// <summary>A hand history processed as the program processes it, then replayed step by step as ReplayerHandViewModel
	/// does: the pot and the stacks of each step.</summary>
	public class ReplayHandStatesTests
	{
		[Fact]
		public void EachStepOfAReplayedHandHasItsPotAndStacks()
		{
			Hand hand = Hand.FromHandHistoryOrThrow(string.Join("\n", HandParsersTests.PokerStarsHand), iRegHelper: new RegHelper_EveryoneFish());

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

		[Fact]
		public void TheLastStepShowsTheFinalPotInMoney()
		{
			Hand hand = Hand.FromHandHistoryOrThrow(string.Join("\n", HandParsersTests.PokerStarsHand), iRegHelper: new RegHelper_EveryoneFish());

			ReplayerHandState end = ReplayHandStatesHelper.GetStates(hand, "Alice").Last();

			Assert.True(end.IsFinalState);
			// Alice collects $0.13 at $0.01/$0.02: 6.5 big blinds
			Assert.Equal(0.13, Math.Round(end.InitialPot, 2));
			Assert.Equal(6.5, Math.Round(end.InitialPotInBB, 2));
		}
	}
}
