using ZenreVex.Model;

namespace ZenreVex.RangeResearch
{
  public partial class RangeReport
  {
    /// <summary>A new report (the reports tree's create command makes it): base stats that take every player and no expression, as IsDefault() reads them.</summary>
    public RangeReport()
    {
      BaseStatsRange = new BaseStatsRange();
      Expression = new StatisticalExpression();
    }
  }
}
