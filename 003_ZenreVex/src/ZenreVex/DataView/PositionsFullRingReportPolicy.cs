/*
 * Groups report hands by their exact Position and merges no positions together.
 */
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class PositionsFullRingReportPolicy : IReportGroupPolicy
    {
        public object GetGroup(ReportHandData reportHandData)
        {
            return reportHandData.Position;
        }
    }
}
