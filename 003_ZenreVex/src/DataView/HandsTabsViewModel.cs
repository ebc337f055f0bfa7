/*
 * Builds and tracks the hand-list tabs. CreateTabs uses the injected IBigPotPolicy to split the
 * reported hands into all, big-loss and big-win lists, and wraps each list in a HandsTabViewModel
 * with its own starting sort. Once SubscribeToTabSelection has hooked a tab, its Selected event is
 * routed to SelectedTab through Tab_Selected. ChangeBackground copies the configured background
 * colour into Background for binding.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Properties;

using Common;
using static Common.Workflow;
using Common.CompositeEvents;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public partial class HandsTabsViewModel : ObservableObject
    {
        private readonly IFocusedPlayerProvider focusedPlayerProvider;
        private readonly IBigPotPolicy potPolicy;

        /// <summary>
        /// Replaced as a whole; the setter notifies bindings of the new collection.
        /// </summary>
        private ObservableCollection<HandsTabViewModel> tabs;

        /// <summary>
        /// Таб со списком рук.
        /// </summary>
        public ObservableCollection<HandsTabViewModel> Tabs
        {
            get
            {
                return tabs;
            }

            set
            {
                tabs = value;
                RaisePropertyChanged("Tabs");
            }
        }

        private HandsTabViewModel selectedTab;
        public HandsTabViewModel SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;
                RaisePropertyChanged("SelectedTab");
            }
        }

        private string background;
        public string Background
        {
            get
            {
                return background;
            }

            set
            {
                background = value;
                RaisePropertyChanged("Background");
            }
        }

        private ObservableCollection<HandsTabViewModel> CreateTabs(List<ReportHandData> reportHandDatas)
        {
            List<ReportHandData> allHands = new List<ReportHandData>();
            List<ReportHandData> wonHands = new List<ReportHandData>();
            List<ReportHandData> lostHands = new List<ReportHandData>();

            // Every hand goes to the all list. A hand the policy calls a big win is not also
            // tested for a big loss, so it lands in at most one of the other two lists.
            foreach (ReportHandData hand in reportHandDatas)
            {
                allHands.Add(hand);

                if (potPolicy.IsBigWin(hand))
                {
                    wonHands.Add(hand);
                }
                else if (potPolicy.IsBigLoss(hand))
                {
                    lostHands.Add(hand);
                }
            }

            // Tab order is all, losses, wins. Setting a sort property in each initializer runs
            // Sort and so builds Hands. Losses sort by net won ascending, so the largest (most
            // negative) loss is first; wins sort descending, so the largest win is first.
            return new ObservableCollection<HandsTabViewModel>
                {
                    new HandsTabViewModel(Poker.AllHands, allHands, focusedPlayerProvider) { DatePlayerSortDirection =  System.ComponentModel.ListSortDirection.Descending },
                    new HandsTabViewModel(Poker.BiggetstLosses, lostHands, focusedPlayerProvider) { NetWonSortDirection = System.ComponentModel.ListSortDirection.Ascending },
                    new HandsTabViewModel(Poker.BiggestWins, wonHands, focusedPlayerProvider) { NetWonSortDirection = System.ComponentModel.ListSortDirection.Descending }
                };
        }

        private void SubscribeToTabSelection(HandsTabViewModel tab)
        {
            tab.Selected += Tab_Selected;
        }

        /// <summary>
        /// Reached from a tab's IsSelected setter when it changes to true.
        /// </summary>
        private void Tab_Selected(HandsTabViewModel viewModel)
        {
            SelectedTab = viewModel;
        }

        private void ChangeBackground(ConfigHandView config)
        {
            Background = config.BackgroundColor;
        }
    }
}
