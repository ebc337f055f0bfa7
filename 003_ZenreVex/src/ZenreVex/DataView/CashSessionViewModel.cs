/*
 * Holds the view state for one cash session: start and end times, duration, winnings, a win graph
 * and a tabbed hand list, each raising a change notification when set. Init copies these from the
 * session. Refresh rebuilds them and then loads the graph asynchronously, but only while
 * IsRefreshRequired is set, which CanRefresh also reports for the command.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView.HandList;

namespace ZenreVex.DataView
{
    public partial class CashSessionViewModel : ObservableObject
    {
        private IPlayersProvider _players;
        public IPlayersProvider Players
        {
            get => _players;
            private set => _players = value;
        }

        private CashSession m_oCashSession;
        public CashSession CashSession
        {
            get => m_oCashSession;
            private set => m_oCashSession = value;
        }

        /// <summary>
        /// Replaces Graph and Hands with new instances rather than updating them, so bindings are
        /// notified through the setters. CashSession has a plain setter with no notification.
        /// </summary>
        private void Init(CashSession cashSession, IPlayersProvider players)
        {
            CashSession = cashSession;
            Graph = new WinGraphReportViewModel(cashSession.HandDatas, false);
            DateStarts = cashSession.DateStarts;
            DateEnds = cashSession.DateEnds;
            WinningsData = cashSession.WinningsData;
            // Length is derived: a session from 10:00 to 12:30 gives 2 h 30 min. It is not
            // recomputed if DateStarts or DateEnds are later set on their own.
            Length = cashSession.DateEnds - cashSession.DateStarts;
            // The hand list is built from HandDatasCloned, while the graph receives HandDatas
            // directly.
            Hands = new HandsTabsViewModel(cashSession.HandDatasCloned(), new FirstHitePlayerProvider(Players));
        }

        private DateTime m_oStartsAt;
        public DateTime DateStarts
        {
            get => m_oStartsAt;
            set
            {
                m_oStartsAt = value;
                RaisePropertyChanged("DateStarts");
            }
        }

        private DateTime m_oEndsAt;
        public DateTime DateEnds
        {
            get => m_oEndsAt;
            set
            {
                m_oEndsAt = value;
                RaisePropertyChanged("DateEnds");
            }
        }

        private TimeSpan m_oLength;
        public TimeSpan Length
        {
            get => m_oLength;
            set
            {
                m_oLength = value;
                RaisePropertyChanged("Length");
            }
        }

        private WinningsData winningsData;
        public WinningsData WinningsData
        {
            get => winningsData;
            set
            {
                winningsData = value;
                RaisePropertyChanged("WinningsData");
            }
        }

        private WinGraphReportViewModel m_oGraph;
        public WinGraphReportViewModel Graph
        {
            get => m_oGraph;
            set
            {
                m_oGraph = value;
                RaisePropertyChanged("Graph");
            }
        }

        private HandsTabsViewModel m_oHands;
        public HandsTabsViewModel Hands
        {
            get => m_oHands;
            set
            {
                m_oHands = value;
                RaisePropertyChanged("Hands");
            }
        }

        private bool isRefreshRequired;
        public bool IsRefreshRequired
        {
            get => isRefreshRequired;
            set
            {
                isRefreshRequired = value;
                RaisePropertyChanged("IsRefreshRequired");
            }
        }
        public ICommand RefreshCommand { get; set; }

        private async void Refresh()
        {
            if (!IsRefreshRequired)
                return;

            // The flag is cleared before rebuilding, so a second call arriving during the await
            // returns early instead of running Init again.
            IsRefreshRequired = false;

            Init(CashSession, Players);
            // Runs after Init because it must load the Graph instance that Init just created.
            // Being async void, Refresh cannot be awaited by its caller.
            await Graph.LoadAsync();
        }

        private bool CanRefresh() => IsRefreshRequired;
    }
}
