/*
 * Assigns each report hand to a stack-depth group, measured in big blinds, by finding the first
 * range that holds its depth in a list given at construction; the static constructor builds two
 * preset lists, one for cash reports and one for tournament reports.
 */
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView.Reports.Policies
{
    public class StackSizesReportPolicy : IReportGroupPolicy
    {
        public List<Range> StacksizeRanges;

        public static List<Range> CashReportStacksizes;
        public static List<Range> TourneysReportStacksizes;

        public StackSizesReportPolicy(List<Range> stacksizeRanges)
        {
            StacksizeRanges = stacksizeRanges;
        }

        public object GetGroup(ReportHandData reportHandData)
        {
            // Depth is the initial stack divided by the big blind, both cast to double, so 5000 /
            // 100 gives 50, which falls in Range(40, 80) of the cash list. The first matching
            // range wins, and the result is null if none matches.
            return StacksizeRanges.FirstOrDefault(x => x.Contains((double) reportHandData.InitialStackSize / (double) reportHandData.BBAmount));
        }

        static StackSizesReportPolicy()
        {
            // Neighbouring ranges share their bounds, so which group a boundary value such as 40
            // lands in depends on Range.Contains; the top range is open-ended at PositiveInfinity.
            CashReportStacksizes = new List<Range>
            {
                new Range(0, 20),
                new Range(20, 40),
                new Range(40, 80),
                new Range(80, 120),
                new Range(120, 200),
                new Range(200, 300),
                new Range(300, double.PositiveInfinity),
            };

            TourneysReportStacksizes = new List<Range>
            {
                new Range(0, 10),
                new Range(10, 15),
                new Range(15, 25),
                new Range(25, 40),
                new Range(40, 70),
                new Range(70, 100),
                new Range(100, double.PositiveInfinity),
            };
        }
    }
}
