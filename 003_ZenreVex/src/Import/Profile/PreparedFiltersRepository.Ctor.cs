using System.Collections.Generic;
using Common;
using Common.CompositeEvents;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Import
{
    public partial class PreparedFiltersRepository
    {
        /// <summary>
        /// The filters and filter groups to import per game type, dropped when a profile they come from is saved
        /// or the game types change.
        /// </summary>
        public PreparedFiltersRepository()
        {
            profileProvider = Workflow.Get<IProfileForGametypeProvider>();
            filterCheckProxyProvider = Workflow.Get<FilterCheckProxyProvider>();
            filterGroupProxyProvider = Workflow.Get<FilterGroupProxyProvider>();
            preparedFilters = new List<PreparedFilterSet>();
            preparedFilterGroups = new List<PreparedFilterGroupSet>();

            var events = Workflow.EventAggregator;
            events.GetEvent<MultiEntitySaved<HudProfile>>().Subscribe(OnHudProfileChanged);
            events.GetEvent<MultiEntitySaved<PopupProfile>>().Subscribe(OnPopupProfileChanged);
            events.GetEvent<SingletonChanged<ConfigGameTypes>>().Subscribe(OnGameTypesChanged);
        }
    }
}
