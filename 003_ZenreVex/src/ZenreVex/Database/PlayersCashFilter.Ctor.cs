using ZenreVex.Common;

namespace ZenreVex.Database
{
    public partial class PlayersCashFilter
    {
        /// <summary>The filter that lets every cash player through (IsDefault): any hands count, VPIP and PFR from 0
        /// to 100, any winnings and win rates. The players list starts with it and its Reset returns to it.</summary>
        public PlayersCashFilter()
        {
            HandsRange = Range.ZeroToInf;
            VpipRange = Range.ZeroTo100;
            PfrRange = Range.ZeroTo100;
            WonRange = Range.InfToInf;
            WonEvRange = Range.InfToInf;
            WinRateRange = Range.InfToInf;
            EvWinRateRange = Range.InfToInf;
            WonFromHeroRange = Range.InfToInf;
        }
    }
}
