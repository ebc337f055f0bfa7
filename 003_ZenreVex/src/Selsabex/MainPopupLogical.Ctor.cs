using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class MainPopupLogical
    {
        public MainPopupLogical(StatisticsViewData data, StatisticsViewContext context, PopupProfile popupProfile)
            : base(popupProfile.Popup, data, context)
        {
            _data = data;
            _context = context;
        }
    }
}
