using System.Collections.Generic;

using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;

using static Common.Workflow;
using Common.CompositeEvents;

namespace ZenreVex.DataView
{
    public partial class HandsTabsViewModel
    {
        public HandsTabsViewModel(List<ReportHandData> reportHandDatas, IFocusedPlayerProvider focusedPlayerProvider)
            : this(reportHandDatas, focusedPlayerProvider, null, null)
        {
        }

        /// <param name="psd">the statistics the hands come from (not kept: the tabs need only the hands)</param>
        /// <param name="potPolicy">which hands are big wins and losses; by pot size when null</param>
        public HandsTabsViewModel(List<ReportHandData> reportHandDatas, IFocusedPlayerProvider focusedPlayerProvider, PlayersStatisticsData psd, IBigPotPolicy potPolicy)
        {
            this.focusedPlayerProvider = focusedPlayerProvider;
            this.potPolicy = potPolicy ?? new BitPotPolicyByPotSize();

            Background = ConfigHandView.I.BackgroundColor;
            Tabs = CreateTabs(reportHandDatas ?? new List<ReportHandData>());
            foreach (HandsTabViewModel tab in Tabs)
            {
                SubscribeToTabSelection(tab);
            }

            EventAggregator.GetEvent<SingletonChanged<ConfigHandView>>().Subscribe(ChangeBackground);
        }
    }
}
