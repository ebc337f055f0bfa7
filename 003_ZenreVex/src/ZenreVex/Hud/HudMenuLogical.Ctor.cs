using Common;
using ZenreVex.DataView;

namespace ZenreVex.Hud
{
    public partial class HudMenuLogical
    {
        /// <summary>
        /// The HUD's menu on the table; follows moves of the same table kind's menu on other tables.
        /// </summary>
        public HudMenuLogical(StatisticsViewContext context)
        {
            _context = context;
            Workflow.EventAggregator.GetEvent<HudMenuMoved>().Subscribe(HudOnOnHudMenuMoved);
        }
    }
}
