using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Tests.Database;
using ZenreVex.Tests.Import;

namespace ZenreVex.Tests.FilterEditor
{
	/// <summary>
	/// A filter made in the filter editor's hand details (big blind of at least $0.05), converted and checked against
	/// hands as the filter test does. The editor's tabs of actions and hand strength need WPF at run time; the hand
	/// details don't.
	/// </summary>
	public class FilterCheckTests
	{
		private static string PokerStarsHand(long gameNumber, string sb, string bb) => string.Join("\n",
			$"PokerStars Hand #{gameNumber}:  Hold'em No Limit (${sb}/${bb} USD) - 2020/01/15 12:30:00 ET",
			"Table 'Alpha II' 6-max Seat #1 is the button",
			"Seat 1: Alice ($2 in chips)",
			"Seat 2: Bob ($2.50 in chips)",
			"Seat 3: Carol ($1.80 in chips)",
			$"Bob: posts small blind ${sb}",
			$"Carol: posts big blind ${bb}",
			"*** HOLE CARDS ***",
			"Dealt to Alice [Ah Kd]",
			"Alice: folds",
			"Bob: folds",
			$"Uncalled bet (${sb}) returned to Carol",
			$"Carol collected ${sb} from pot",
			"*** SUMMARY ***",
			$"Total pot ${sb} | Rake $0",
			$"Seat 3: Carol (big blind) collected (${sb})");

		private static readonly string Micro = PokerStarsHand(200000000001, "0.01", "0.02");
		private static readonly string Small = PokerStarsHand(200000000002, "0.05", "0.10");

		private static FilterCheckProxy BigBlindFromFiveCents()
		{
			var filter = new Filter();
			var handDetails = new HandDetailsViewModel(filter.HandOptions);
			handDetails.BigBlindSizeRange.Left = 0.05;
			filter.HandOptions = handDetails.GetModel();
			return new FilterCheckProxyConverter().Convert(filter);
		}

		[Fact]
		public void FilterHitsTheHandItDescribesOnly()
		{
			FilterCheckProxy filter = BigBlindFromFiveCents();

			Assert.Null(FilterCheckHelper.CheckFilter(filter, Hand.FromHandHistoryOrThrow(Micro), null));
			Dictionary<string, HitCaseOpp> hits = FilterCheckHelper.CheckFilter(filter, Hand.FromHandHistoryOrThrow(Small), null);
			Assert.Equal(new[] { "Alice", "Bob", "Carol" }, hits.Where(x => x.Value.Case).Select(x => x.Key).OrderBy(x => x));
		}

		private class Found : IFilterCheckObserver
		{
			public readonly List<string> Cases = new List<string>();
			public int Processed;

			public void OnHandProcessed(Hand hand) => Interlocked.Increment(ref Processed);

			public void OnCaseFound(Hand hand, string hitedPlayer)
			{
				lock (Cases)
					Cases.Add(hand.GameNumber + " " + hitedPlayer);
			}

			public void OnOpportunitiyFound(Hand hand, string hitedPlayer)
			{
			}
		}

		[Fact]
		public void FilterTestFindsTheCasesAmongTheHandsOfTheDatabase()
		{
			ConfigDbServer config = TestDatabase.Create();
			try
			{
				using (var save = new SaveHandLightServiceCopyIn(1))
					foreach (string text in new[] { Micro, Small })
					{
						var hh = new StringBuilder(text);
						save.Write(new PokerStarsParser().LightParse(hh, hh.GetStrokes()));
					}

				var found = new Found();
				FilterCheckHelper.CheckHands(BigBlindFromFiveCents(), DatabaseService.GetHandsWithIdGreaterThan(0), found,
					CancellationToken.None, Workflow.Get<IRegHelper>(), null);

				Assert.Equal(2, found.Processed);
				Assert.Equal(new[] { "200000000002 Alice", "200000000002 Bob", "200000000002 Carol" }, found.Cases.OrderBy(x => x));
			}
			finally
			{
				TestDatabase.Drop(config);
			}
		}

		/// <summary>The stats build sorts a postflop bet by a fresh install's bet sizings (ConfigBetSizing.Default): Alice's
		/// flop bet of $0.08 into $0.13 is the "0.6-0.8 pot" bet and no other.</summary>
		[Fact]
		public void DefaultBetSizingsSortAFlopBetByThePot()
		{
			Hand hand = Hand.FromHandHistoryOrThrow(string.Join("\n", HandParsersTests.PokerStarsHand), iRegHelper: new ZenreVex.DataView.RegHelper_EveryoneFish());
			ActionInHand bet = hand.GetPlayersLastActionOnStreet("Alice", Streets.Flop);

			var hits = new ConfigBetSizing().Default().GetOptions(ActionTypes.Bet, HandStage.Postflop)
				.Where(x => BetSizingHelper.ActionHitCase(bet, x, hand.GetPlayer("Alice")));

			Assert.Equal(new[] { "0.6-0.8 pot" }, hits.Select(x => x.Description));
		}
	}
}
