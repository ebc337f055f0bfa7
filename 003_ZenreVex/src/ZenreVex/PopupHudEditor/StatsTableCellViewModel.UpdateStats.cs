using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatsTableCellViewModel
    {
        /// <summary>Takes this cell's content again from the table's cell at the same place.</summary>
        public void UpdateStats(IReadOnlyList<StatsTableCell> statsData, Reason reason)
        {
            var cell = statsData?.FirstOrDefault(x => x.Column == Column && x.Row == Row);
            if (cell != null)
                SetModel(cell);
        }
    }
}
