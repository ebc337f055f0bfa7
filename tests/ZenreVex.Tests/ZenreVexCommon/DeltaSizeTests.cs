using Xunit;
using ZenreVex.Common;

namespace ZenreVex.Tests
{
	/// <summary>The resize delta of the editors: scaled with the zoom, and big enough to count as a move only past a threshold.</summary>
	public class DeltaSizeTests
	{
		[Fact]
		public void MultipliedDeltaScalesEveryComponent()
		{
			DeltaSize delta = new DeltaSize(2, -3, -2, 4).GetMultiplied(1.5);

			Assert.Equal(new[] { 3, -4.5, -3, 6 }, new[] { delta.X, delta.Y, delta.Width, delta.Height });
		}

		[Theory]
		[InlineData(0, 0, -5, 0, true)]
		[InlineData(1, -1, 1, -1, false)]
		public void DeltaIsBiggerWhenAnyComponentReachesTheThreshold(double x, double y, double width, double height, bool bigger)
		{
			Assert.Equal(bigger, new DeltaSize(x, y, width, height).IsBiggerThan(5));
		}
	}
}
