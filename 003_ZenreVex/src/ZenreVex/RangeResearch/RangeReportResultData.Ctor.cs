using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
  public partial class RangeReportResultData
  {
    /// <summary>A result being built (RangeReportBuilder adds the players it finds) or read back (an empty list is saved as none).</summary>
    public RangeReportResultData()
    {
      FoundPlayers = new List<NicknameRoom>();
    }
  }
}
