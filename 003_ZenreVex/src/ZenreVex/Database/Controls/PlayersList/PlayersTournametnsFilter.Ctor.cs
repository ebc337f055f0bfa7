using ZenreVex.Common;

namespace ZenreVex.Database
{
    public partial class PlayersTournametnsFilter
    {
        /// <summary>The filter that lets every tournament player through (IsDefault): any hands and tournaments
        /// count, VPIP and PFR from 0 to 100, any winnings and ROI. The players list starts with it and its Reset
        /// returns to it.</summary>
        public PlayersTournametnsFilter()
        {
            HandsRange = Range.ZeroToInf;
            VpipRange = Range.ZeroTo100;
            PfrRange = Range.ZeroTo100;
            TournamentsCountRange = Range.ZeroToInf;
            RoiRange = Range.InfToInf;
            WonRange = Range.InfToInf;
        }
    }
}
