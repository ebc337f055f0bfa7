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
        /// or the game types change, and when a profile is created (a set prepared while no profile existed stands
        /// for the empty profile, which nothing saves: the first profile created now takes its place).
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
            events.GetEvent<MultiEntityCreated<HudProfile>>().Subscribe(x => Clear());
            events.GetEvent<MultiEntityCreated<PopupProfile>>().Subscribe(x => Clear());
        }
    }
}
