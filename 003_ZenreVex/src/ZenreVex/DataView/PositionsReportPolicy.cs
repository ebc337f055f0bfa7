/*
 * Reduces a hand's position to a coarser report group. With six or fewer starting players, MP1
 * becomes UTG and MP2 becomes MP. Every other position goes through the bitmask tests.
 */
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class PositionsReportPolicy : IReportGroupPolicy
    {
        public object GetGroup(ReportHandData data)
        {
            if (data.InitialPlayersCount <= 6)
            {
                if (data.Position == Positions.MP1)
                    return Positions.UTG;

                if (data.Position == Positions.MP2)
                    return Positions.MP;
            }

            // The 896 test runs before the 112 test, so a value that shares bits with both masks
            // groups as UTG.
            if (((int)data.Position & 896) > 0)
                return Positions.UTG;

            return ((int)data.Position & 112) > 0 ? Positions.MP : data.Position;
        }
    }
}
