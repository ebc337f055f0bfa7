/*
 * Groups report hands by their big-blind amount, so each distinct BbAmountInDollarsOrChips value
 * becomes its own report group.
 */
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class BbAmountReportPolicy : IReportGroupPolicy
    {
        public object GetGroup(ReportHandData reportHandData)
        {
            return reportHandData.BbAmountInDollarsOrChips;
        }
    }
}
