using Common;
using Common.CompositeEvents;
using ZenreVex.Config;

namespace ZenreVex.Model
{
    public partial class FilterCheckProxyProvider
    {
        /// <summary>
        /// Proxies of filters, dropped when a config they are built from changes.
        /// </summary>
        public FilterCheckProxyProvider()
            : base(new FilterCheckProxyConverter())
        {
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigStatsBuilding>>().Subscribe(OnPokerStatsBuildingConfigChanged);
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigBetSizing>>().Subscribe(OnConfigBetSizingChanged);
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigPostflopDiagram>>().Subscribe(OnPostflopDiagramChanged);
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigBoardGroups>>().Subscribe(OnConfigBoardGroupsChanged);
        }
    }
}
