using System.Collections.Generic;
using Xunit;
using ZenreVex.DataModel;
using ZenreVex.DataView.Services;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Tests.DataView
{
	/// <summary>A preflop range exported for a solver as PreflopDiagramExportHelper exports a diagram's cells (its
	/// colour ranges come from ConfigPreflopDiagram, whose static part needs WPF: here they are given).</summary>
	public class PreflopRangeExportTests
	{
		[Fact]
		public void CellsAreWeightedAgainstTheTopColourGroupInTheSolverFormat()
		{
			// hands seen: AA 12 of 6 combos, AKs 8 of 4, KK 3 of 6: weighted 2, 2 and 0.5 against an average of 1.5
			var range = new PreflopRangeHandsCountInfo(new List<PreflopCellHandsCountInfo>
			{
				new PreflopCellHandsCountInfo(12, 0), new PreflopCellHandsCountInfo(8, 1), new PreflopCellHandsCountInfo(3, 14)
			});
			var colourRanges = new List<Range> { new Range(0.75, 2), new Range(0.3, 0.75), new Range(0, 0.3) };

			string exported = PreflopDiagramExportHelper.ExportOneColorOneWeight(range, new PreflopRangeWeighter(colourRanges),
				new StandartSolverExporter()).ToString();

			Assert.Equal("[100.00]AsAc, AsAh, AsAd, AcAh, AcAd, AhAd[/100.00], [100.00]AsKs, AcKc, AhKh, AdKd[/100.00], " +
				"[25.00]KsKc, KsKh, KsKd, KcKh, KcKd, KhKd[/25.00]", exported);
		}

		[Fact]
		public void ACellAboveTheTopColourRangeIsWeightedInTheTopGroup()
		{
			// AA 2 hands of 6 combos, KK 1 of 6: weighted 1/3 and 1/6 against an average of 1/4 (ratios 1.33 and 0.67)
			var range = new PreflopRangeHandsCountInfo(new List<PreflopCellHandsCountInfo>
			{
				new PreflopCellHandsCountInfo(2, 0), new PreflopCellHandsCountInfo(1, 14)
			});
			var colourRanges = new List<Range> { new Range(0.75, 1.2), new Range(0.3, 0.75), new Range(0, 0.3) };

			string exported = PreflopDiagramExportHelper.ExportOneColorOneWeight(range, new PreflopRangeWeighter(colourRanges),
				new StandartSolverExporter()).ToString();

			Assert.Equal("[100.00]AsAc, AsAh, AsAd, AcAh, AcAd, AhAd[/100.00], " +
				"[50.00]KsKc, KsKh, KsKd, KcKh, KcKd, KhKd[/50.00]", exported);
		}
	}
}
