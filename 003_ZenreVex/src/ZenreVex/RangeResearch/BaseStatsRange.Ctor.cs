using Range = ZenreVex.Common.Range;

namespace ZenreVex.RangeResearch
{
  public partial class BaseStatsRange
  {
    /// <summary>The ranges of a new report, which IsDefault() reads as any stats: 0-100 for the percentages, 0-inf hands.</summary>
    public BaseStatsRange()
    {
      VpipRange = Range.ZeroTo100;
      PfrRange = Range.ZeroTo100;
      VpipPfrDifference = Range.ZeroTo100;
      LimpRange = Range.ZeroTo100;
      HandsRange = Range.ZeroToInf;
    }
  }
}
