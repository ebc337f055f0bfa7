using ZenreVex.DataView;
using ZenreVex.Hud.Entities;
using static Common.Workflow;

namespace ZenreVex.Hud.Controls
{
    public partial class ShowdownHudSeatViewLogical
    {
        /// <summary>
        /// The cards shown down at the seat; follows moves of the same seat's view on other tables.
        /// </summary>
        public ShowdownHudSeatViewLogical(int seatNmb, StatisticsViewContext context, HudDeltaParams hudDeltaParams, ShowdownSeatHudInfo showdownSeatHudInfo)
        {
            this.seatNmb = seatNmb;
            this.context = context;
            HudDeltaParams = hudDeltaParams;
            this.showdownSeatHudInfo = showdownSeatHudInfo;
            EventAggregator.GetEvent<ShowdownSeatViewMoved>().Subscribe(OnControlMovedHandler);
        }
    }
}
