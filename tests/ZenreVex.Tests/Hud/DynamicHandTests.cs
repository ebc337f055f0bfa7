using System.Linq;
using Common;
using Xunit;
using ZenreVex.Database;
using ZenreVex.Hud;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Hud
{
	/// <summary>A table's hand made from a side program's messages as TableHudManager.HandleDynamicMsg makes it: each
	/// message's sequence through the room's HandFromMessageManager, then processed.</summary>
	public class DynamicHandTests
	{
		private static string Fields(char separator, params object[] fields) => string.Join(separator, fields);

		private static string Seat(int seat, string nickname, int stackInCents, int position) => Fields((char)29, seat, nickname, stackInCents, position, 1);

		[Fact]
		public void StartActionsAndDealGiveTheProcessedHandWithItsPlayersActionsOnTheirStreetsAndBoard()
		{
			Workflow.RegisterInstance(new ZoomTablesProvider()); // as HudModule does before any HUD
			const SideSoftware side = SideSoftware.PacificCaption2;
			Rooms room = side.ToRoom();
			var manager = new HandFromMessageManager(room, side, HeronameProviderFactory.GetHeronameProvider(room),
				TableTitleDataHelperFactory.GeTableTitleDataHelper(room), VerifyTableTitleFactory.GetVerifyTableTitle(room));

			// 888's caption sends amounts in cents and names the hero; no table window here (handle 0): its title reads
			// empty, which 888's title reader takes for a cash hold'em table
			Hand hand = null;
			foreach (string msg in new[]
			{
				Fields((char)31, "StartHand", 44001, "0", 1, 2, 0, 6, "Bob", Fields((char)30, Seat(0, "Ann", 200, 1), Seat(1, "Cid", 150, 0), Seat(2, "Bob", 250, 2))),
				Fields((char)31, "Action", 44001, "Bob", 4, 6),
				Fields((char)31, "Action", 44001, "Ann", 2, 6),
				Fields((char)31, "Action", 44001, "Cid", 1, ""),
				Fields((char)31, "Deal", 44001, 1, "Ah", "Kd", "2c"),
				Fields((char)31, "Action", 44001, "Ann", 16, 8),
			})
			{
				hand = manager.GetHand(new DynamicMessagesSequence(DynamicMessageParser.Parse(msg, side), null, side));
				hand.Process(Workflow.Get<IRegHelper>());
			}

			Assert.Equal(new[] { "Ann", "Cid", "Bob" }, hand.Players.Select(x => x.Nickname));
			Assert.Equal("Bob", hand.HeroPlayer.Nickname);
			Assert.Equal(new[] { ("Bob", ActionTypes.Raise, Streets.Preflop), ("Ann", ActionTypes.Call, Streets.Preflop), ("Cid", ActionTypes.Fold, Streets.Preflop), ("Ann", ActionTypes.Bet, Streets.Flop) },
				hand.GetAllActions().Select(x => (x.Nickname, x.Type, x.Street)));
			Assert.Equal(("AhKd2c", Streets.Flop), (hand.Board, hand.LastStreet));
			Assert.True(hand.GetPlayer("Ann").DidVpip && hand.GetPlayer("Ann").SawFlop);
		}
	}
}
