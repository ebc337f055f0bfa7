using System.Collections.Generic;

namespace ZenreVex.Model
{
    public partial class StatsTable
    {
        /// <summary>The table's cells with their stats, as the editor's cells are updated from them.</summary>
        public IReadOnlyList<StatsTableCell> GetStatsData()
        {
            return Cells;
        }
    }
}
