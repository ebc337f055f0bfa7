/*
 * Supplies each hand's fish count as the key for grouping report data.
 */
namespace ZenreVex.DataView
{
    public class FishCountReportPolicy : IReportGroupPolicy
    {
        public object GetGroup(ZenreVex.DataModel.ReportHandData reportHandData)
        {
            return reportHandData.FishCount;
        }
    }
}
