/*
 * Pairs a StatData with its filter short id and computes the stat's value as a percentage of cases
 * over opportunities.
 */
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public struct FilterStatData
    {
        public ushort FilterShortId;
        public StatData StatData;

        public FilterStatData(ushort filterShortId, StatData statData)
        {
            StatData = statData;
            FilterShortId = filterShortId;
        }
    }

    public static class FilterStatDataExt
    {
        public static double StatValue(this FilterStatData statData)
        {
            // Returning early on zero cases avoids dividing when nothing was counted.
            if (statData.StatData.Cases == 0)
                return 0;

            // The result is rounded to a whole percent: 3 cases of 8 opportunities is 37.5, which
            // Math.Round takes to 38.
            return System.Math.Round((statData.StatData.Cases / (double)statData.StatData.Opportunities) * 100);
        }

        public static FilterStatData ToFsd(this StatData statData, ushort filterShortId)
        {
            return new FilterStatData(filterShortId, statData);
        }
    }
}
