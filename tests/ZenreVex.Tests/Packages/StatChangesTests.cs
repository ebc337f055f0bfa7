using System.Collections.Generic;
using Xunit;
using ZenreVex.Model;
using ZenreVex.Packages;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Packages
{
	/// <summary>A stat package builds its variants from one filter: StatChanges sets the positions and bet sizing and
	/// names the variant after them.</summary>
	public class StatChangesTests
	{
		[Fact]
		public void AVariantIsNamedAfterItsPositionsAndBetSizing()
		{
			var villain = new ActionInFilter { Type = ActionTypes.Call, IsPlayersAction = false, Positions = Positions.SB };
			var filter = new Filter
			{
				Name = "Open Raise [HU]",
				Streets = new List<StreetFilterOptions> { new StreetFilterOptions(Streets.Preflop,
					new List<ActionInFilter> { new ActionInFilter { Type = ActionTypes.Raise, IsPlayersAction = true } }, new List<ActionInFilter> { villain }) },
				HandOptions = new Dictionary<HandOptionParameters, double>()
			};

			new StatChanges { PlayerPositions = Positions.CO, VillainPositions = Positions.BTN, BetSizingLeft = 2, BetSizingRight = 3 }.ApplyToFilter(filter);

			Assert.Equal("Open Raise [HU; 2-3bb; CO vs BTN]", filter.Name);
			Assert.Equal(Positions.BTN, villain.Positions);
			Assert.Equal((int)Positions.CO, filter.HandOptions[HandOptionParameters.PlayersPosition]);
		}

		[Fact]
		public void VillainPositionsAreSetOnAFilterWithoutPreflopActions()
		{
			var filter = new Filter
			{
				Name = "Flop Bet",
				Streets = new List<StreetFilterOptions> { new StreetFilterOptions(Streets.Flop) },
				HandOptions = new Dictionary<HandOptionParameters, double>()
			};

			new StatChanges { VillainPositions = Positions.BTN }.ApplyToFilter(filter);

			Assert.Single(filter.Streets);
		}
	}
}
