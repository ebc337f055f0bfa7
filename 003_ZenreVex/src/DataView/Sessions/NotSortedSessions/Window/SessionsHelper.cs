/*
 * Groups a player's hands into cash sessions and tournament results into tournament sessions,
 * starting a new session when the gap to the previous item reaches MaxInactiveIntervalInSession
 * (30 minutes). The batch methods also total session lengths and winnings into a summary. A
 * CashSession can also grow one hand at a time: OverlapsHand tests membership, and Add extends it
 * under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Common;

using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class CashSession
    {
        /// <summary>
        /// A single repository shared by every CashSession and used when converting hands in Add.
        /// </summary>
        private static PlayersBaseStatsRepository _repository = Workflow.Get<PlayersBaseStatsRepository>();

        private DateTime _dateStarts;
        private DateTime _dateEnds;
        private WinningsData _winningsData;

        public DateTime DateStarts { get => _dateStarts; set => _dateStarts = value; }

        public DateTime DateEnds { get => _dateEnds; set => _dateEnds = value; }

        public TimeSpan Length => DateEnds - DateStarts;

        public List<ReportHandData> HandDatas;

        public WinningsData WinningsData { get => _winningsData; set => _winningsData = value; }

        /// <summary>
        /// A hand belongs if it lies inside the session or within the inactivity limit of either
        /// end; for a 10:00–11:00 session, a hand at 11:20 (gap 20 minutes) belongs, one at 11:40
        /// (gap 40 minutes) does not.
        /// </summary>
        public bool OverlapsHand(Hand hand)
        {
            if (hand.DatePlayed > DateEnds)
            {
                if (hand.DatePlayed - DateEnds < SessionsHelper.MaxInactiveIntervalInSession)
                    return true;
            }
            else if (hand.DatePlayed < DateStarts)
            {
                return DateStarts - hand.DatePlayed < SessionsHelper.MaxInactiveIntervalInSession;
            }
            else
            {
                if (new DateRange(DateStarts, DateEnds).Contains(hand.DatePlayed))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Guards HandDatas, WinningsData and the date bounds, which Add changes together.
        /// </summary>
        private object _sync = new object();

        public void Add(Hand hand, NicknameRoom player)
        {
            lock (_sync)
            {
                DateStarts = DateTimeHelper.Min(hand.DatePlayed, DateStarts);
                DateEnds = DateTimeHelper.Max(hand.DatePlayed, DateEnds);

                // The hand is converted from the given player's point of view before it is added
                // to both the list and the running winnings.
                ReportHandData reportPlayerHandData = ReportHandData.FromHand(hand, hand.GetPlayer(player.Nickname), hand.IdInDatabase, _repository);
                HandDatas.Add(reportPlayerHandData);
                WinningsData.Add(reportPlayerHandData);
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while other threads
        /// call Add.
        /// </summary>
        public List<ReportHandData> HandDatasCloned()
        {
            lock (_sync)
            {
                return HandDatas.ToList();
            }
        }
    }

    public class SessionsHelper
    {
        public static TimeSpan MaxInactiveIntervalInSession;

        /// <summary>
        /// Compares each hand only with the one before it, so the input must be in time order;
        /// hands at 10:00, 10:20 and 11:00 give two sessions, because the 40-minute gap closes the
        /// first.
        /// </summary>
        public static List<CashSession> GetSessions(IEnumerable<ReportHandData> reportHandDatas, out SessionsSummary summary)
        {
            if (reportHandDatas == null)
                throw new ArgumentNullException(nameof(reportHandDatas));

            // With no hands the summary is null, not an empty object, so callers must check it.
            if (!reportHandDatas.Any())
            {
                summary = null;
                return new List<CashSession>();
            }

            List<CashSession> sessions = new List<CashSession>();
            
            ReportHandData previousHandData = reportHandDatas.First();
            CashSession current_session = new CashSession(previousHandData);
            sessions.Add(current_session);

            summary = new SessionsSummary()
            {
                DateStarts = current_session.DateStarts
            };

            foreach (ReportHandData handData in reportHandDatas.Skip(1))
            {
                //If hand.DatePlayed is too far from the session, we create new one
                if (handData.Date - previousHandData.Date < SessionsHelper.MaxInactiveIntervalInSession)
                {
                    // Relies on time order: the latest hand becomes the session end.
                    current_session.DateEnds = handData.Date;
                    current_session.WinningsData.Add(handData);
                    current_session.HandDatas.Add(handData);
                }
                else
                {
                    // A session's length and winnings are added to the summary only when it
                    // closes.
                    summary.TotalLength += current_session.Length;
                    summary.WinningsData.Add(current_session.WinningsData);

                    current_session = new CashSession(handData);
                    sessions.Add(current_session);
                }

                previousHandData = handData;
            }

            // The last session never closes inside the loop, so it is totalled here.
            summary.TotalLength += current_session.Length;
            summary.WinningsData.Add(current_session.WinningsData);

            return sessions;
        }

        /// <summary>
        /// A tournament joins the current session if its time span intersects the session's or it
        /// starts less than the inactivity limit after the session ends; otherwise it opens a new
        /// session. Every tournament, including the first, is added to the total in dollars.
        /// </summary>
        public static List<TournamentSession> GetTournamentSessions(List<Tuple<PlayerTournamentSummary, TournamentInfo>> datas, out TournamentSessionsSummary totalSummary)
        {
            if (datas == null)
                throw new ArgumentNullException(nameof(datas));

            if (datas.Count == 0)
            {
                totalSummary = null;
                return new List<TournamentSession>();
            }

            var tournamentSessions = new List<TournamentSession>();
            totalSummary = new TournamentSessionsSummary();

            TournamentSession session = new TournamentSession(datas.First().Item1, datas.First().Item2, Currencies.Dollar);
            tournamentSessions.Add(session);
            totalSummary.Add(datas.First().Item1, datas.First().Item2, Currencies.Dollar);

            foreach(var data in datas.Skip(1))
            {
                PlayerTournamentSummary summary = data.Item1;
                TournamentInfo tournament = data.Item2;

                // For a session ending at 19:30, a tournament starting at 19:50 is 20 minutes
                // later and joins it.
                if (new DateRange(session.DateStarts, session.DateEnds).Intersects(summary.DateStart, summary.DateEnd) ||
                    summary.DateStart - session.DateEnds < MaxInactiveIntervalInSession)
                {
                    session.Add(summary, tournament);
                }
                else
                    tournamentSessions.Add(session = new TournamentSession(summary, tournament, Currencies.Dollar));

                totalSummary.Add(summary, tournament, Currencies.Dollar);
            }

            return tournamentSessions;
        }

        static SessionsHelper()
        {
            // Shared by OverlapsHand and both grouping methods.
            MaxInactiveIntervalInSession = TimeSpan.FromMinutes(30);
        }
    }

    public partial class SessionsSummary
    {
        DateTime _dateStarts;
        WinningsData _winningsData;
        TimeSpan _totalLength;

        public DateTime DateStarts { get => _dateStarts; set => _dateStarts = value; }

        public WinningsData WinningsData { get => _winningsData; set => _winningsData = value; }

        public TimeSpan TotalLength { get => _totalLength; set => _totalLength = value; }
    }
}
