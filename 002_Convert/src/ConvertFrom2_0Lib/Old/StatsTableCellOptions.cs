/*
 * Plain per-cell options: a hover content id, colour ranges and a stat dependancy id.
 */
using System.Collections.Generic;

namespace ConvertFrom2_0Lib.Old
{
    public class StatsTableCellOptions
    {
        public int OnHoverContentId;
        public List<ColorRange> ColorRanges;
        public int StatDependancyId;
    }
}
