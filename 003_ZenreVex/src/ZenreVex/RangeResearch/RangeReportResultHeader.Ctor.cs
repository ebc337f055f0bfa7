namespace ZenreVex.RangeResearch
{
  public partial class RangeReportResultHeader
  {
    public RangeReportResultHeader()
    {
    }

    /// <summary>The header of a report just built: how many players were found, looked through and loaded.</summary>
    public RangeReportResultHeader(RangeReport report, int playersFound, int playersProcessed, int playersLoaded)
    {
      Report = report;
      PlayersFound = playersFound;
      PlayersProcessed = playersProcessed;
      PlayersLoaded = playersLoaded;
    }
  }
}
