using Xunit;
using ZenreVex.DataModel;

namespace ZenreVex.Tests.Model
{
	/// <summary>A player's stat over a game type and its subtypes (GameTypeStatDataCache combines their data).</summary>
	public class StatDataTests
	{
		private const ushort FilterShortId = 3;

		private static GameTypeStatData GameType(StatData stat)
		{
			var data = new GameTypeStatData();
			data.FiltersData.Add(FilterShortId, stat);
			return data;
		}

		[Fact]
		public void CombinedStatIsTheShareOfCasesInOpportunities()
		{
			// the first game type has opportunities but no case yet: its empty action profit must not spoil the sum
			GameTypeStatData combined = new GameTypeStatData()
				.CombineWith(GameType(new StatData { Opportunities = 1 }))
				.CombineWith(GameType(new StatData { Cases = 1, Opportunities = 3, ActionProfit = 6, ActionProfitAverage = 6 }));

			StatData stat = combined.FiltersData[FilterShortId];
			Assert.Equal("25", stat.StatValue.ValueString);
			Assert.Equal(6, stat.ActionProfitAverage);
			Assert.Equal(0, stat.ActionProfitDispersion);
		}

		[Fact]
		public void AStatWithoutOpportunitiesHasNoValue()
		{
			StatValue value = new StatData { Cases = 0, Opportunities = 0 }.StatValue;

			Assert.Null(value.Value);
			Assert.Equal("--", value.ValueString);
		}

		[Fact]
		public void ABetSizingSetWithoutEntriesHasNoValue()
		{
			// a stat's bet sizing set is made before its first entry and a stored empty one is read back without entries
			var set = new BetSizingDataSet();

			Assert.Null(set.GetStatValue(1).Value);
			Assert.Null(set.GetNexHerosAction(1));
		}
	}
}
