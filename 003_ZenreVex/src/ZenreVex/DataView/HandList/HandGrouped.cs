/*
 * A plain data holder that pairs a parsed hand with the filter group it falls into.
 */
using ZenreVex.Model;

namespace ZenreVex.DataView.HandList
{
    public partial class HandGrouped
    {
        public ZenreVex.ParseAndProcess.Hand Hand;
        public FilterGroup Group;
    }
}
