/*
 * Builds the SQL that reads hand-history text from three kinds of side-tracker database, each with
 * its own table layout, by overriding members of SideTrackerServiceBase. HM1Service and HM2Service
 * select from handhistories by id range or by date. They differ in which id column they use and in
 * whether the date filter needs a join. PT4Service keeps separate cash and tournament id
 * watermarks and overrides GetNewHands itself, so its single-id members throw
 * NotSupportedException. Ids and invariant-formatted timestamps are interpolated straight into the
 * query text.
 */
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace ZenreVex.Database
{
    public class HM1Service : SideTrackerServiceBase
    {
        public HM1Service(string databaseName, ServerConnection serverConnection) : base(databaseName, serverConnection)
        { 
        }

        public override string UniqueTable => "holecards";

        public override int GetLastHandIdInDatabase()
        {
            // Reads the newest id by sorting pokerhand_id in descending order and taking one row.
            return "select pokerhand_id from handhistories order by pokerhand_id desc limit 1".ExecuteInt(GetConnection());
        }

        protected override string GetNewHandsQuery(int lastImportedHandId, int lastHandIdInDatabase)
        {
            // The lower bound is exclusive and the upper bound inclusive, so consecutive calls
            // never overlap. For example, last imported 100 and database max 105 selects ids 101
            // to 105.
            return $@"select handhistory from handhistories where {lastImportedHandId} < pokerhand_id  and pokerhand_id <= {lastHandIdInDatabase}";
        }

        protected override string GetAllHandsQuery()
        {
            return "select handhistory from handhistories";
        }

        protected override string GetAllHandsQuery(DateTime minDatePlayed)
        {
            // The timestamp lives in pokerhands, so the query joins on pokerhand_id. Formatting
            // with the invariant culture keeps the timestamp literal independent of the machine
            // locale.
            return $@"SELECT 
                                      handhistories.handhistory
                                    FROM 
                                      public.handhistories, 
                                      public.pokerhands
                                    WHERE 
                                      handhistories.pokerhand_id = pokerhands.pokerhand_id AND
                                      pokerhands.handtimestamp >= timestamp '{minDatePlayed.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss, System.Globalization.CultureInfo.InvariantCulture)}';";
        }
    }

    public class HM2Service : SideTrackerServiceBase
    {

        public HM2Service(string databaseName, ServerConnection serverConnection) : base(databaseName, serverConnection)
        {
        }

        public override string UniqueTable => "tooltips";

        public override int GetLastHandIdInDatabase()
        {
            // HM2 keys hands by handhistory_id rather than pokerhand_id.
            return "select handhistory_id from handhistories order by handhistory_id desc limit 1".ExecuteInt(GetConnection());
        }

        protected override string GetNewHandsQuery(int lastImportedHandId, int lastHandIdInDatabase)
        {
            return $"select handhistory from handhistories where {lastImportedHandId} < handhistory_id  and handhistory_id <= {lastHandIdInDatabase}";
        }

        protected override string GetAllHandsQuery()
        {
            return "select handhistory from handhistories";
        }

        protected override string GetAllHandsQuery(DateTime minDatePlayed)
        {
            // there is just one table handhistories
            return $"select handhistory from handhistories where handtimestamp >= timestamp '{minDatePlayed.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss, System.Globalization.CultureInfo.InvariantCulture)}'";
        }
    }

    public class PT4Service : SideTrackerServiceBase
    {
        /// <summary>
        /// Both watermarks start at 0. The first enumeration only records the current maxima and
        /// yields nothing.
        /// </summary>
        int lastCashImportedHandId, lastTourneyImportedHandId;

        public PT4Service(string databaseName, ServerConnection serverConnection) : base(databaseName, serverConnection)
        {
        }

        public override string UniqueTable => "cash_cache";

        public override int GetLastHandIdInDatabase()
        {
            // PT4 has two separate id sequences, so a single last-hand id has no meaning here.
            // GetNewHands is overridden to work without it.
            throw new NotSupportedException();
        }

        public override IEnumerable<string> GetNewHands()
        {
            var lastImportedHandId = GetLastCashHandId();
            // A gap above 50 is logged and nothing is yielded, but the watermark still advances,
            // so those hands are passed over. For example, a watermark of 100 and a max of 160
            // gives 60 > 50, which is logged, and the watermark becomes 160.
            if (lastImportedHandId - this.lastCashImportedHandId > 50)
            {
                LogSessions.AutoImport.LogErrorUnqiue("Trying to autoimport from side tracker it is importing hands", "aisidetracker");
            }
            else if (lastCashImportedHandId > 0)
            {
                foreach (var handHistory in
                    $"select history from cash_hand_histories where id_hand > {lastCashImportedHandId} and id_hand <= {lastImportedHandId}".ExecuteQuery(dr => dr[0].ToString(), GetConnection()))
                {
                    yield return handHistory;
                }
            }
            // This is an iterator, so this assignment runs only if the caller keeps enumerating
            // past the cash rows. Stopping early leaves the watermark unchanged.
            lastCashImportedHandId = lastImportedHandId;

            // The tournament pass repeats the cash logic with its own watermark, after all cash
            // rows have been yielded.
            lastImportedHandId = GetLastTourneyHandId();
            if (lastImportedHandId - this.lastTourneyImportedHandId > 50)
            {
                LogSessions.AutoImport.LogErrorUnqiue("Trying to autoimport from side tracker it is importing hands", "aisidetracker");
            }
            else if (lastTourneyImportedHandId > 0)
            {
                foreach (var handHistory in
                    $"select history from tourney_hand_histories where id_hand > {lastTourneyImportedHandId} and id_hand <= {lastImportedHandId}".ExecuteQuery(dr => dr[0].ToString(), GetConnection()))
                {
                    yield return handHistory;
                }
            }
            lastTourneyImportedHandId = lastImportedHandId;

        }

        protected override string GetNewHandsQuery(int lastImportedHandId, int lastHandIdInDatabase)
        {
            // Not used, since GetNewHands queries both tables directly.
            throw new NotSupportedException();
        }

        private int GetLastCashHandId()
        {
            return "select id_hand from cash_hand_histories order by id_hand desc limit 1".ExecuteInt(GetConnection());
        }

        private int GetLastTourneyHandId()
        {
            return "select id_hand from tourney_hand_histories order by id_hand desc limit 1".ExecuteInt(GetConnection());
        }

        protected override string GetAllHandsQuery()
        {
            // The two statements return cash histories first, then tournament histories.
            return @"select history from cash_hand_histories; select history from tourney_hand_histories";
        }

        protected override string GetAllHandsQuery(DateTime minDatePlayed)
        {
            // Each half joins histories to their summary table on id_hand, because date_played is
            // stored only in the summary. The same timestamp literal is used in both halves.
            return $@"
SELECT 
  cash_hand_histories.history
FROM 
  public.cash_hand_histories, 
  public.cash_hand_summary
WHERE 
  cash_hand_histories.id_hand = cash_hand_summary.id_hand AND
  cash_hand_summary.date_played >= timestamp '{minDatePlayed.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss, System.Globalization.CultureInfo.InvariantCulture)}';

SELECT 
  tourney_hand_histories.history
FROM 
  public.tourney_hand_histories, 
  public.tourney_hand_summary
WHERE 
  tourney_hand_histories.id_hand = tourney_hand_summary.id_hand AND
  tourney_hand_summary.date_played >= timestamp '{minDatePlayed.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss, System.Globalization.CultureInfo.InvariantCulture)}';";
        }
    }
}
