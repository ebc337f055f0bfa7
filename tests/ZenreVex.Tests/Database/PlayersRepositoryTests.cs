using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Database
{
	/// <summary>The players repository follows the hands the auto-import publishes.</summary>
	public class PlayersRepositoryTests
	{
		[Fact]
		public void AHandAutoImportedAddsItsPlayers()
		{
			var repository = new PlayersRepository();
			Hand hand = Hand.FromHandHistoryOrThrow(string.Join("\n",
				"PokerStars Hand #200000000002:  Hold'em No Limit ($0.01/$0.02 USD) - 2020/01/15 12:31:00 ET",
				"Table 'Alpha II' 6-max Seat #1 is the button",
				"Seat 1: Dora ($2 in chips)",
				"Seat 2: Emil ($2 in chips)",
				"Emil: posts small blind $0.01",
				"Dora: posts big blind $0.02",
				"*** HOLE CARDS ***",
				"Emil: folds",
				"Uncalled bet ($0.01) returned to Dora",
				"Dora collected $0.02 from pot",
				"*** SUMMARY ***",
				"Total pot $0.02 | Rake $0",
				"Seat 1: Dora (button) (big blind) collected ($0.02)",
				"Seat 2: Emil (small blind) folded before Flop"), iRegHelper: new RegHelper_EveryoneFish());

			Workflow.EventAggregator.GetEvent<HandAutoImported>().Publish(hand);

			Assert.Equal(2, repository.PlayersCount);
			Assert.NotNull(repository.GetPlayer("Dora".ToNicknameRoom(hand.Room)));
		}
	}
}
