using ZenreVex.DataView;
using static Common.Workflow;

namespace ZenreVex.Hud.Controls
{
    public partial class ShowdownHudBoardViewLogical
    {
        /// <summary>
        /// The board of the last showdown; follows moves of the board view on other tables.
        /// </summary>
        public ShowdownHudBoardViewLogical(string board, StatisticsViewContext viewContext, HudDeltaParams hudDeltaParams)
        {
            _board = board;
            _viewContext = viewContext;
            _hudDeltaParams = hudDeltaParams;
            EventAggregator.GetEvent<ShowdownBoardViewMoved>().Subscribe(Logical_HudBoardViewMoved);
        }
    }
}
