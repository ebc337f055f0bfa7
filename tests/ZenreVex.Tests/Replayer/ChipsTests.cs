using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZenreVex.Replayer;
using ZenreVex.Replayer.Chips;

namespace ZenreVex.Tests.Replayer
{
	public class ChipsTests
	{
		private static readonly List<ReplayerChip> Denominations = new List<ReplayerChip>
		{
			new ReplayerChip { Value = 25, FileName = "25.png" },
			new ReplayerChip { Value = 10, FileName = "10.png" },
			new ReplayerChip { Value = 1, FileName = "1.png" },
			new ReplayerChip { Value = 0.5, FileName = "05.png" },
		};

		[Fact]
		public void AnAmountIsPaidWithTheLargestChipsFirst()
		{
			List<ReplayerChip> chips = ChipHelper.GetChips(37.504, Denominations);

			Assert.Equal(new[] { 25d, 10, 1, 1, 0.5 }, chips.Select(x => x.Value));
		}

		[Fact]
		public void ChipsBeyondTheHeapCountGoOnTheLastHeap()
		{
			List<ReplayerChip> chips = ChipHelper.GetChips(62.5, Denominations);

			List<List<ReplayerChip>> heaps = ChipHelper.GetChipHeaps(chips, 2, 3);

			Assert.Equal(2, heaps.Count);
			Assert.Equal(new[] { 25d, 25 }, heaps[0].Select(x => x.Value));
			Assert.Equal(new[] { 10d, 1, 1 }, heaps[1].Select(x => x.Value));
		}

		[Fact]
		public void PotOddsAreReducedToOneAgainstN()
		{
			PotOdds odds = new PotOdds(25, 100);

			Assert.Equal(25, odds.ValueInPercents, 6);
			odds.ReduceFraction();
			Assert.Equal(1, odds.Numerator);
			Assert.Equal(4, odds.Denominator, 6);
		}
	}
}
