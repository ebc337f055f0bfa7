using System.Collections.Generic;
using System.IO;
using Common;
using Microsoft.Practices.Prism.Events;
using Xunit;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Database
{
	public class BadgesCacheTests
	{
		/// <summary>
		/// The badges cache DatabaseModule registers hears the statistics import publishes for a player: a badge shown
		/// for him turns active (PlayerBadgeActivated) once his stats reach the badge's expression.
		/// </summary>
		[Fact]
		public void BadgeShownForAPlayerTurnsActiveWhenHisStatsReachIt()
		{
			Workflow.RegisterInstance<FilterIdRepository>(new FilterIdRepositoryForTests());
			var badges = new Repository<Badge>(new SaveLoadObjectProto(), Path.GetTempPath(), ".badge", Path.GetTempPath());
			badges.AddObject(new Badge { Id = 5, Name = "nit", StatisticalExpression = new StatisticalExpression("value(7) < 20", new[] { 7 }) });
			Workflow.RegisterInstance(badges);

			var cache = new BadgesCache();
			var player = new NicknameRoom("nit", Rooms.PokerStars);
			var gameType = new GameTypeOption { Id = 3 };
			cache.AddToCache(new PlayerGameTypeId(player, gameType.Id), new List<int>());
			var activated = new List<PlayersBadgeEventArgs>();
			Workflow.EventAggregator.GetEvent<PlayerBadgeActivated>().Subscribe(activated.Add, ThreadOption.PublisherThread, true, null);

			var psd = new PlayersStatisticsData { Player = player };
			var stats = new GameTypeStatData();
			stats.AddStatData(7, new StatData { Cases = 1, Opportunities = 10 });
			psd.GameTypeStatDataCache.AddToCache(gameType.Id, stats);
			Workflow.EventAggregator.GetEvent<PsdChanged>().Publish(new PsdChangedEventArgs
			{
				Player = player, GameTypeOption = gameType, ChangedFiltersIds = new List<int> { 7 }, Psd = psd
			});

			Assert.True(cache.IsBadgeActive(5, player, gameType.Id));
			Assert.Contains(activated, x => x.BadgeId == 5 && x.Player.Equals(player));
		}
	}
}
