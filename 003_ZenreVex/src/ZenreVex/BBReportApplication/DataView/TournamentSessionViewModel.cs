/*
 * Holds one tournament session and exposes it to a WPF view. TournamentSession collects
 * tournaments through Add, which widens its start and end dates and sums winnings and rebuys, and
 * OverlapsHand decides whether a hand falls inside or near that span. The view model copies a
 * session's values into properties that raise change notifications, builds a graph view model and
 * a collection view over the tournaments, and rebuilds the hands view model when a tournament is
 * selected. TournamentSessionsSummary sums durations and winnings across many summaries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Window = System.Windows.Window;

namespace ZenreVex.DataView
{
    public partial class TournamentSessionViewModel : ObservableObject
    {
        /// <summary>
        /// Session, Psd and Players are plain fields without change notification; Load and Refresh
        /// read them, and SelectedTournament uses Psd and Players to build Hands.
        /// </summary>
        private TournamentSession session;
        public TournamentSession Session
        {
            get { return session; }
            set { session = value; }
        }
        private PlayersStatisticsData psd;
        public PlayersStatisticsData Psd
        {
            get { return psd; }
            set { psd = value; }
        }
        private IPlayersProvider players;
        public IPlayersProvider Players
        {
            get { return players; }
            set { players = value; }
        }

        /// <summary>
        /// Order matters here: TournamentsView wraps the Tournaments collection and
        /// TournamentsCount reads it, so both must follow its assignment. Tournaments is a new
        /// ObservableCollection filled from the session list, so later Add calls on the session do
        /// not show here until Load runs again.
        /// </summary>
        private void Load(TournamentSession session, PlayersStatisticsData psd, IPlayersProvider players)
        {
            Session = session;
            Psd = psd;
            Players = players;

            DateStarts = session.DateStarts;
            DateEnds = session.DateEnds;
            WinningsData = session.WinData;
            // Length is computed once here from the session dates; setting DateStarts or DateEnds
            // afterwards does not recompute it.
            Length = session.DateEnds - session.DateStarts;
            // The graph gets one summary per tournament row plus the session currency; its data is
            // loaded separately through LoadAsync, as Refresh does.
            Graph = new TournamentsWinGraphReportViewModel(session.Tournaments.Select(x => x.Summary).ToList(), session.Currency);
            Tournaments = new ObservableCollection<LastTournamentsReportRow>(session.Tournaments);
            TournamentsView = new ListCollectionView(Tournaments);
            TournamentsCount = Tournaments.Count;
            Summary = session.WinData;
            TotalRebuysCount = session.RebuysCount;
            Currency = session.Currency;
        }

        private DateTime dateStarts;
        public DateTime DateStarts
        {
            get { return dateStarts; }
            set
            {
                dateStarts = value;
                RaisePropertyChanged("DateStarts");
            }
        }
        
        private DateTime dateEnds;
        public DateTime DateEnds
        {
            get { return dateEnds; }
            set
            {
                dateEnds = value;
                RaisePropertyChanged("DateEnds");
            }
        }

        private TimeSpan length;
        public TimeSpan Length
        {
            get { return length; }
            set
            {
                length = value;
                RaisePropertyChanged("Length");
            }
        }
        
        private TournamentsWinData winningsData;
        public TournamentsWinData WinningsData
        {
            get { return winningsData; }
            set
            {
                winningsData = value;
                RaisePropertyChanged("WinningsData");
            }
        }
        
        private Currencies currency;
        public Currencies Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                RaisePropertyChanged("Currency");
            }
        }

        private ObservableCollection<LastTournamentsReportRow> tournaments;
        public ObservableCollection<LastTournamentsReportRow> Tournaments
        {
            get { return tournaments; }
            set
            {
                tournaments = value;
                RaisePropertyChanged("Tournaments");
            }
        }
        
        private ListCollectionView tournamentsView;
        public ListCollectionView TournamentsView
        {
            get { return tournamentsView; }
            set
            {
                tournamentsView = value;
                RaisePropertyChanged("TournamentsView");
            }
        }

        private TournamentsWinData summary;
        public TournamentsWinData Summary
        {
            get { return summary; }
            set
            {
                summary = value;
                RaisePropertyChanged("Summary");
            }
        }

        private int totalRebuysCount;
        public int TotalRebuysCount
        {
            get { return totalRebuysCount; }
            set
            {
                totalRebuysCount = value;
                RaisePropertyChanged("TotalRebuysCount");
            }
        }

        private int tournamentsCount;
        public int TournamentsCount
        {
            get { return tournamentsCount; }
            set
            {
                tournamentsCount = value;
                RaisePropertyChanged("TournamentsCount");
            }
        }
        
        private TournamentsWinGraphReportViewModel graph;
        public TournamentsWinGraphReportViewModel Graph
        {
            get { return graph; }
            set
            {
                graph = value;
                RaisePropertyChanged("Graph");
            }
        }

        private HandsTabsViewModel hands;
        public HandsTabsViewModel Hands
        {
            get { return hands; }
            set
            {
                hands = value;
                RaisePropertyChanged("Hands");
            }
        }
        
        private LastTournamentsReportRow selectedTournament;
        public LastTournamentsReportRow SelectedTournament
        {
            get { return selectedTournament; }
            // A null selection only clears the field, and the previous Hands view model stays. For
            // a non-null row, Hands is built from the report's tourney records whose TournamentId
            // equals the row's tournament Id; if Psd.ReportData is null, the list passed is null.
            set
            {
                var summary = value;
                selectedTournament = summary;
                RaisePropertyChanged("SelectedTournament");

                if (summary != null)
                {
                    Hands = new HandsTabsViewModel(
                        Psd.ReportData?.TourneysDatas.Where(x => x.TournamentId == summary.TournamentInfo.Id).ToList(),
                        new HandList.FirstHitePlayerProvider(Players),
                        Psd,
                        new BigPotPolicyTournaments());
                }
            }
        }

        private bool isRefreshRequired;
        public bool IsRefreshRequired
        {
            get { return isRefreshRequired; }
            set
            {
                isRefreshRequired = value;
                RaisePropertyChanged("IsRefreshRequired");
            }
        }

        /// <summary>
        /// Clears the flag before reloading so that CanRefresh reports false while the reload and
        /// the graph load run. Load is rerun on the same Session, Psd and Players, so it picks up
        /// whatever the session holds at that moment.
        /// </summary>
        private async void Refresh()
        {
            IsRefreshRequired = false;
            
            Load(Session, Psd, Players);
            if (Graph != null)
                await Graph.LoadAsync();
        }

        private bool CanRefresh()
        {
            return IsRefreshRequired;
        }

        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get { return refreshCommand; }
            set { refreshCommand = value; }
        }
    }

    public partial class TournamentSession
    {
        private DateTime dateStarts;
        public DateTime DateStarts
        {
            get { return dateStarts; }
            set { dateStarts = value; }
        }
        
        private DateTime dateEnds;
        public DateTime DateEnds
        {
            get { return dateEnds; }
            set { dateEnds = value; }
        }
        
        /// <summary>
        /// Computed on every read from the current dates, unlike the view model's stored Length.
        /// </summary>
        public TimeSpan Length { get { return DateEnds-DateStarts; } }
        
        private List<LastTournamentsReportRow> tournaments;
        public List<LastTournamentsReportRow> Tournaments
        {
            get { return tournaments; }
            set { tournaments = value; }
        }

        private TournamentsWinData winData;
        public TournamentsWinData WinData
        {
            get { return winData; }
            set { winData = value; }
        }

        private Currencies currency;
        public Currencies Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        private int rebuysCount;
        public int RebuysCount
        {
            get { return rebuysCount; }
            set { rebuysCount = value; }
        }

        /// <summary>
        /// Widens the session's span to cover the tournament: a session of 10:00–11:00 plus a
        /// tournament of 10:30–12:00 gives 10:00–12:00. Tournaments and WinData must already be
        /// set, and both the new row and the win data use the session's Currency.
        /// </summary>
        public void Add(PlayerTournamentSummary summary, TournamentInfo info)
        {
            DateEnds = DateTimeHelper.Max(summary.DateEnd, DateEnds);
            DateStarts = DateTimeHelper.Min(summary.DateStart, DateStarts);
            
            Tournaments.Add(new LastTournamentsReportRow(summary, info, Currency));
            WinData.Add(summary, info, Currency);
            RebuysCount += summary.RebuysCount;
        }
        
        /// <summary>
        /// A hand belongs to the session when it falls inside the span, or lies outside it by a gap
        /// shorter than SessionsHelper.MaxInactiveIntervalInSession. For example, when the session
        /// ends at 12:00, a hand at 12:20 matches only if that limit is longer than 20 minutes.
        /// </summary>
        public bool OverlapsHand(Hand hand)
        {
            //если по дате новой руки попадает в диапазон дат раздач 
            if (new DateRange(DateStarts, DateEnds).Contains(hand.DatePlayed))
            {
                return true;
            }

            //если хронологически после конца, проверяем разницу с концом сессии
            if (hand.DatePlayed > DateEnds)
            {
                // The comparison is strict, so a gap exactly equal to the limit does not join the
                // hand to the session.
                return hand.DatePlayed - DateEnds < SessionsHelper.MaxInactiveIntervalInSession;
            }
            //если хронологически до начала, проверяем разницу с началом сессии
            if (hand.DatePlayed < DateStarts)
            {
                return DateStarts - hand.DatePlayed < SessionsHelper.MaxInactiveIntervalInSession;
            }

            return false;
        }
    }

    public partial class TournamentSessionsSummary
    {
        private TimeSpan duration;
        public TimeSpan Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        private TournamentsWinData winData;
        public TournamentsWinData WinData
        {
            get { return winData; }
            set { winData = value; }
        }

        /// <summary>
        /// Adds one tournament's duration and winnings in place and returns the same instance, so
        /// calls can be chained or used as an accumulator. WinData must already be set before the
        /// first call.
        /// </summary>
        public TournamentSessionsSummary Add(PlayerTournamentSummary summary, TournamentInfo info, Currencies currency)
        {
            Duration += summary.Duration;
            WinData.Add(summary, info, currency);
            return this;
        }
    }
}
