using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class MainPopupLogical
    {
        /// <summary>The main popup of a player; it is drawn again when a hand of the player is auto-imported.</summary>
        public MainPopupLogical(StatisticsViewData data, StatisticsViewContext context, PopupProfile popupProfile)
            : base(popupProfile.Popup, data, context)
        {
            _data = data;
            _context = context;
            global::Common.Workflow.EventAggregator.GetEvent<ZenreVex.Import.HandAutoImported>().Subscribe(ResetAnimationTicksOnNewHand);
        }
    }
}
