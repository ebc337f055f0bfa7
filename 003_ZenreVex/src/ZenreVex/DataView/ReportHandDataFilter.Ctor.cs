using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    public partial class ReportHandDataFilter
    {
        /// <summary>
        /// Ranges wide enough for every hand (players and table size 2-10, the fish's VPIP 0-100, the fish count finite as
        /// its editor keeps it) and no action condition: the default HitsAllHands compares a filter with.
        /// </summary>
        public ReportHandDataFilter()
        {
            FishCount = new Range(0, 9);
            BbAmount = Range.ZeroToInf;
            PlayersInHand = new Range(2, 10);
            TableSize = new Range(2, 10);
            InitialStacksize = Range.ZeroToInf;
            MaxFishVpip = Range.ZeroTo100;
            CurrentSessionLengthMinutes = Range.ZeroToInf;
            ActionFilter = new ReportHandDataActionFilter();
        }
    }
}
