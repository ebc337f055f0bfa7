/*
 * Holds a row's title, tournament ids, win and place data and currency, and picks out a player's
 * hand records for those tournaments, optionally narrowed by a report filter.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class TournamentWinningsRow
    {
        public object Title { get; set; }
        public List<int> TounamentsIds { get; set; }
        public TournamentsWinData WinningsData { get; set; }
        public TournamentsPlacesData PlacesData { get; set; }
        public Currencies Currency { get; set; }

        /// <summary>
        /// Hand ids come from GetReportHandDatas, so they keep its filtering and its order.
        /// </summary>
        public IEnumerable<int> GetHandsIds(PlayerReportData playerReportData, ReportFilter filter)
        {
            return GetReportHandDatas(playerReportData, filter)
                .Select(x => x.HandId)
                .NotEqual(0);
        }

        /// <summary>
        /// Hands are yielded lazily, grouped by the order of TounamentsIds, and a null
        /// playerReportData yields nothing. A repeated id yields its hands again, because
        /// TourneysDatas is scanned once per id.
        /// </summary>
        public IEnumerable<ReportHandData> GetReportHandDatas(PlayerReportData playerReportData, ReportFilter filter)
        {
            if (playerReportData != null)
            {
                foreach (int tounamentsId in TounamentsIds)
                {
                    IEnumerable<ReportHandData> allHands = playerReportData.TourneysDatas
                        .Where(x => x.TournamentId == tounamentsId);

                    foreach (ReportHandData handData in allHands)
                    {
                        // With no filter or no ReportHandDataFilter every hand passes; otherwise a
                        // hand is yielded only when Hits returns true.
                        if (filter?.ReportHandDataFilter != null && !filter.ReportHandDataFilter.Hits(handData))
                            continue;

                        yield return handData;
                    }
                }
            }
        }
    }
}
