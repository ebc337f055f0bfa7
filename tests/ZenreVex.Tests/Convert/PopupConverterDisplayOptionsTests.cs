using System.Collections.Generic;
using ConvertFrom2_0Lib;
using Xunit;
using ZenreVex.Poker;
using Old = ConvertFrom2_0Lib.Old;

namespace ZenreVex.Tests.Convert
{
	/// <summary>A 2.0 cell's display conditions as the popup converter takes them: the ones that show the cell to
	/// everyone are dropped, the others kept, the options 2.0 had not yet getting the current defaults.</summary>
	public class PopupConverterDisplayOptionsTests
	{
		private static Old.DisplayOptions ShownToEveryone() => new Old.DisplayOptions
		{
			PlayersRange = new Old.Range(2, 10), PlayersLeftRange = new Old.Range(2, 10),
			BBRange = new Old.Range(0, -1), StacksizeInMRange = new Old.Range(0, -1), EffStacksizeInMRange = new Old.Range(0, -1),
			StacksizeInBBRange = new Old.Range(0, -1), EffStacksizeInBBRange = new Old.Range(0, -1), HandsRange = new Old.Range(0, -1),
			HerosStacksizeInBBRange = new Old.Range(0, -1), HerosStacksizeInMRange = new Old.Range(0, -1), Ante = new Old.Range(0, -1),
			EffStackVsHeroInBB = new Old.Range(0, -1), EffStackVsHeroInM = new Old.Range(0, -1), Chipsum = new Old.Range(0, -1),
			EstimatedPosition = Positions.All, EstimatedPositionOfHero = Positions.All,
			ShowOnPreflop = true, ShowOnFlop = true, ShowOnTurn = true, ShowOnRiver = true,
			FiltersToHit = new List<int>(), ExcludingFilters = new List<int>(),
		};

		[Fact]
		public void OptionsShowingTheCellToEveryoneAreDroppedOthersKept()
		{
			var converter = new PopupConverter();
			Assert.Null(converter.ConvertDisplayOptions(ShownToEveryone()));

			var fishOnly = ShownToEveryone();
			fishOnly.IsFish = true;
			var converted = converter.ConvertDisplayOptions(fishOnly);
			Assert.True(converted.IsFish);
			Assert.True(converted.Opportunities.IsZeroToInf);
			Assert.True(converted.CanHitOnHandStart());
		}
	}
}
