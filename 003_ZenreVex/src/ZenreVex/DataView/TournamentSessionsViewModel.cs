/*
 * Builds tournament sessions from a player's tournament summaries that fall within the report date
 * range, pairing each with its tournament info and ordering them newest first. GetSessions holds
 * LockObject, waits for the tournament info repository to finish loading, and copies the sorted
 * summaries under psd's own lock before processing them. HandleNewHand sets IsRefreshRequired when
 * an incoming tournament hand within the range involves a tracked player, and HandleHandUpdated
 * clears that flag and reloads.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    public partial class TournamentSessionsViewModel : SessionsViewModel<TournamentSessionViewModel, TournamentSessionsSummary>
    {
        public IPlayersProvider Players;

        private bool isRefreshRequired;

        private ICommand refreshCommand;

        private TournamentInfoRepository tournamentInfoRepository;

        public bool IsRefreshRequired
        {
            get
            {
                return isRefreshRequired;
            }

            set
            {
                isRefreshRequired = value;
                RaisePropertyChanged(nameof(IsRefreshRequired));
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand;
            }

            set
            {
                refreshCommand = value;
            }
        }

        /// <summary>
        /// Load only calls this with a non-null Psd, so the null check guards other callers.
        /// </summary>
        protected override IEnumerable<TournamentSessionViewModel> GetSessions(PlayersStatisticsData psd, out TournamentSessionsSummary summary)
        {
            if (psd == null)
            {
                throw new ArgumentNullException(nameof(psd));
            }

            lock (LockObject)
            {
                tournamentInfoRepository.WaitUntilLoaded();

                List<PlayerTournamentSummary> tournamentSummaries = null;

                // Held only while reading the summaries; the filtering and wrapping below run
                // outside it.
                lock (psd)
                {
                    // No summaries gives a null summary and an empty list, which makes Load set
                    // IsEmpty.
                    if (psd.TournamentSummaries?.Summaries == null)
                    {
                        summary = null;
                        return new List<TournamentSessionViewModel>();
                    }

                    tournamentSummaries = psd.TournamentSummaries.GetAllSummariesSorted();
                }

                // Summaries overlapping the date range are paired with their TournamentInfo by id
                // and grouped by SessionsHelper, which also yields the summary; the sort key is
                // negated start ticks, so ticks 200 and 100 become -200 and -100 and the 200
                // session comes first.
                return SessionsHelper.GetTournamentSessions(tournamentSummaries
                    .Where(_ => ReportDateRange.Intersects(_.DateStart, _.DateEnd))
                    .Select(_ => new Tuple<PlayerTournamentSummary, TournamentInfo>(_, tournamentInfoRepository.Get(_.TournamentId))).ToList(), out summary)
                    .Select(_ => new TournamentSessionViewModel(_, Psd, Players)).ToList().SortBy(x => (IComparable)(-x.DateStarts.Ticks));
            }
        }

        private void HandleNewHand(Hand hand)
        {
            lock (LockObject)
            {
                if (!hand.IsTourney)
                {
                    return;
                }

                if (!ReportDateRange.Hits(hand.DatePlayed))
                {
                    return;
                }

                // A default NicknameRoom means no tracked player's nickname was found in the hand.
                if (Equals(Players.GetPlayers().FirstOrDefault(x => hand.GetPlayer(x.Nickname) != null), default(NicknameRoom)))
                {
                    return;
                }

                IsRefreshRequired = true;
            }
        }

        private async void HandleHandUpdated()
        {
            // Cleared before the reload, so a hand arriving during the load can set it again.
            IsRefreshRequired = false;
            await Load();
        }
    }
}
