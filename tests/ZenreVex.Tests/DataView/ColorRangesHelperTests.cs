using System.Collections.Generic;
using ZenreVex.DataView;
using ZenreVex.Model;
using Xunit;

namespace ZenreVex.Tests.DataView
{
	public class ColorRangesHelperTests
	{
		private static readonly List<ColorRange> Ranges = new List<ColorRange>
		{
			new ColorRange(0, 15, "Red"),
			new ColorRange(15, 30, "Green"),
		};

		[Fact]
		public void AStatTakesTheColourOfTheFirstRangeHoldingIt()
		{
			Assert.Equal("Red", ColorRangesHelper.GetColor(Ranges, 7.5));
			Assert.Equal("Red", ColorRangesHelper.GetColor(Ranges, 15));
			Assert.Equal("Green", ColorRangesHelper.GetColor(Ranges, 22));
		}

		[Fact]
		public void AMissingStatOrOneOutsideEveryRangeHasNoColour()
		{
			Assert.Null(ColorRangesHelper.GetColor(Ranges, null));
			Assert.Null(ColorRangesHelper.GetColor(Ranges, 45));
		}
	}
}
