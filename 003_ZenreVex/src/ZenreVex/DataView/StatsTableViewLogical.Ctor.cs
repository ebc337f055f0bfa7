using System.Collections.Generic;
using ZenreVex.Hud;

namespace ZenreVex.DataView
{
    public partial class StatsTableViewLogical
    {
        /// <summary>
        /// The table's grid with the cells that hit their display options now; the others wait in NotShownCells
        /// until the hand's dynamic data lets them in.
        /// </summary>
        public StatsTableViewLogical(Model.StatsTable statTable, StatisticsViewData data, StatisticsViewContext context)
        {
            m_statTable = statTable;
            m_data = data;
            m_context = context;
            ShownCells = new Dictionary<Model.StatsTableCell, FrameworkElementLogical>();
            NotShownCells = new List<Model.StatsTableCell>();

            AddColumns(statTable.ColumnCount);
            AddRows(statTable.RowCount);

            var cellsToShow = new List<Model.StatsTableCell>();
            foreach (var cell in statTable.Cells ?? new List<Model.StatsTableCell>())
            {
                if (HitsDisplayOptions(cell))
                    cellsToShow.Add(cell);
                else
                    NotShownCells.Add(cell);
            }

            ProcessCellsToShow(cellsToShow, statTable, AddCell, NotShownCells.Add);
        }

        private bool HitsDisplayOptions(Model.StatsTableCell cell)
        {
            if (cell.DisplayOptions == null || m_data.CurrentHand == null || m_data.PlayerInHand == null)
                return true;

            if (m_data.PlayerDynamicDisplayData != null && !DisplayOptionsHelper.HitsDynamicOptions(cell.DisplayOptions, m_data.PlayerDynamicDisplayData))
                return false;

            return DisplayOptionsHelper.HitsInitialOptions(m_data.CurrentHand, m_data.PlayerInHand, m_data.CurrentHand.HeroPlayer, cell.DisplayOptions,
                m_data.HandsCount, !m_data.IsReg, m_data.GameTypeStatData, cell.ContentFilterId ?? 0);
        }
    }
}
