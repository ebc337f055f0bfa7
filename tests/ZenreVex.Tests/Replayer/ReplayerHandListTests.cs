using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZenreVex.DataView;
using ZenreVex.DataView.HandList;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer;
using ZenreVex.Tests.Import;

namespace ZenreVex.Tests.Replayer
{
	/// <summary>A hand clicked in a hand list opens the replayer with the context its list provider gives (HandView's
	/// click -> ReplayerViewContext(provider, hand)): the list's hands, from which the replayer moves to the next and
	/// previous hands.</summary>
	public class ReplayerHandListTests
	{
		private static Hand ParseHand() =>
			Hand.FromHandHistoryOrThrow(string.Join("\n", HandParsersTests.PokerStarsHand), iRegHelper: new RegHelper_EveryoneFish());

		[Fact]
		public void TheReplayerOfAListsHandHasTheListsNextAndPreviousHands()
		{
			// a list of hand ids whose hands are shown (loaded) as HandViewsLazyCollection loads them (its log given: the
			// program's log sessions start the telemetry, which needs WPF)
			List<HandIdViewProps> ids = HandIdViewProps.FromHandIds(new[] { 11, 12, 13 }, x => x.Player("Alice"));
			List<HandViewProps> shown = ids.Select(x => x.ToHandViewInfo(ParseHand())).ToList();
			var list = new HandViewsLazyCollection(ids, shown, global::Common.Logger.Main);

			HandViewProps clicked = shown[1];
			var context = new ReplayerViewContext(clicked.Context.ReplayerHandListProvider, clicked);

			int index = context.LoadedHands.IndexOf(clicked);
			Assert.Equal(1, index);
			Assert.Equal(new[] { 11, 12, 13 }, context.Hands.Select(x => x.HandId));
			Assert.Equal(13, context.Hands[index + 1].HandId);
			Assert.Equal(11, context.Hands[index - 1].HandId);
			Assert.Same(list, context.Hands[index + 1].Context.ReplayerHandListProvider);
		}
	}
}
