using System.Collections.Generic;
using Xunit;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Database
{
	/// <summary>The players list's cash filter (PlayersCashFilterViewModel, as PlayersListViewModel makes it for a
	/// fresh ConfigPlayersList): each range the user sets hands the list a filter, which PlayerInListViewModel applies.</summary>
	public class PlayersListFilterTests
	{
		[Fact]
		public void VpipRangeSetByTheUserFiltersTheListAndResetLetsAllThrough()
		{
			var tight = Player("tight", vpipCases: 15);
			var loose = Player("loose", vpipCases: 60);
			var filter = new PlayersCashFilterViewModel(new PlayersCashFilter());
			var handed = new List<PlayersCashFilter>();
			filter.FilterChanged += handed.Add;

			Assert.True(filter.GetModel().IsDefault());
			Assert.True(loose.HitsFilter(filter.GetModel()));

			filter.VpipRange.Right = 30;

			PlayersCashFilter narrowed = handed[handed.Count - 1];
			Assert.False(narrowed.IsDefault());
			Assert.True(tight.HitsFilter(narrowed));
			Assert.False(loose.HitsFilter(narrowed));

			filter.ResetExecute();
			Assert.True(handed[handed.Count - 1].IsDefault());
			Assert.True(loose.HitsFilter(handed[handed.Count - 1]));
		}

		private static PlayerInListViewModel Player(string nickname, int vpipCases)
		{
			var handsData = new PlayerHandsData { Player = new NicknameRoom(nickname, Rooms.PokerStars) };
			return new PlayerInListViewModel(handsData, new BaseStats { VpipCases = vpipCases, VpipOpps = 100 }, false);
		}
	}
}
