using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Import
{
    public partial class HandsCounterDataProvider
    {
        /// <summary>
        /// Counts the auto-imported hands that pass the hands counters' filters of the HUD and popup profiles;
        /// the counters' filters are read again when a profile is saved.
        /// </summary>
        public HandsCounterDataProvider()
        {
            filterProvider = Workflow.Get<FilterCheckProxyProvider>();
            UpdateFilters();

            var events = Workflow.EventAggregator;
            events.GetEvent<HandAutoImported>().Subscribe(OnNewHand);
            events.GetEvent<MultiEntitySaved<HudProfile>>().Subscribe(OnHudProfileChanged);
            events.GetEvent<MultiEntitySaved<PopupProfile>>().Subscribe(OnPopupProfileChanged);
        }
    }
}
