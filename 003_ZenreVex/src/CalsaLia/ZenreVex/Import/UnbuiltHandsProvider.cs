/*
 * Tracks which stored hand histories still need building. It reads rows from the handhistory table
 * and progress counters from the key_value table. A hand counts as unbuilt when its hh_id is above
 * the stored last-built id and its last_import_nmb differs from the current import number. Callers
 * fetch unbuilt hands, optionally from a minimum play date, and call MarkHandAsBuilt for each one.
 * Progress is buffered in memory and saved by Flush, which must also run at the end so the last
 * partial batch is kept. ClearAllStatistics resets both counters and advances the import number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using static Common.Workflow;
using ZenreVex.Database;
using ZenreVex.Import.Entities;
using Npgsql;

namespace ZenreVex.Import
{
    public class UnbuiltHandsProvider:IUnbuiltHandsProvider
    {
        /// <summary>
        /// Hands marked since the last save to key_value; MarkHandAsBuilt increments it and Flush
        /// resets it to zero.
        /// </summary>
        protected int CountBuiltFromLastSave = 0;

        /// <summary>
        /// -1 means not yet loaded from the database.
        /// </summary>
        private int hhIdOfLastBuiltHand = -1;
        protected int HhIdOfLastBuiltHand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Loads the stored id on first read and caches it, so later reads skip the query.
                if (hhIdOfLastBuiltHand == -1)
                {
                    hhIdOfLastBuiltHand =
                        "SELECT value FROM key_value WHERE key = 'hh_id_of_last_built_hand'".ExecuteInt();
                }
                return hhIdOfLastBuiltHand;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                hhIdOfLastBuiltHand = value;
            }
        }

        /// <summary>
        /// Guards the buffered count and last-built id so they are updated and saved together
        /// across threads.
        /// </summary>
        protected object LockObject = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<HandHistoryFromDb> GetUnbuiltHands()
        {
            // Both filter values are read from the database, not the in-memory cache, so hands
            // marked but not yet flushed are returned again. Rows come in ascending hh_id order.
            return $@"
                SELECT hh_id, room_id, hh 
                FROM handhistory 
                WHERE hh_id > {DatabaseService.GetIntValue(DatabaseService.HhIdOfLastBuiltHandKey)} and last_import_nmb!={DatabaseService.GetIntValue("import_nmb")} ORDER BY hh_id asc".ExecuteHandHistoriesFromDb();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<HandHistoryFromDb> GetUnbuiltHands(DateTime minDatePlayed)
        {
            // A date after the newest hand yields nothing; a date at or before the oldest hand
            // filters nothing, so the plain query is reused.
            if (minDatePlayed > DatabaseService.MaxDatePlayed)
            {
                yield break;
            }
            if (minDatePlayed <= DatabaseService.MinDatePlayed)
            {
                foreach (var hand in GetUnbuiltHands())
                {
                    yield return hand;
                }

                yield break;
            }
            // Placeholders are {0} the import number, {1} the date as a timestamp literal and {2}
            // the last built id.
            using (var enumerator = string.Format(
                @"
                SELECT hh_id, room_id, hh 
                FROM handhistory 
                WHERE hh_id > {2}
                        AND date_played >= timestamp '{1}'
                        AND last_import_nmb!={0} ORDER BY hh_id asc",DatabaseService.GetIntValue("import_nmb"),
                minDatePlayed.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss),
                        DatabaseService.GetIntValue(DatabaseService.HhIdOfLastBuiltHandKey)).ExecuteHandHistoriesFromDb().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var hand = enumerator.Current;
                    yield return hand;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void IncrementHhCount(int value)
        {
            DatabaseService.IncrementValue("hh_count", value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetUnbuiltHandsCount()
        {
            int handsCount = 0;
            int builtHandsCount = 0;
            builtHandsCount = DatabaseService.GetBuiltHandsCount();
            handsCount = DatabaseService.GetHandsCount();
            int hhIdOfLastBuiltHand = DatabaseService.GetIntValue(DatabaseService.HhIdOfLastBuiltHandKey);


            // Compares the hand total with the stored id; e.g. 1000 hands, 800 built and last id
            // 800 gives 1000 - 800 = 200, while last id 1000 gives 0.
            if (handsCount <= hhIdOfLastBuiltHand)
            {
                return 0;
            }

            return handsCount - builtHandsCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetUnbuiltHandsCount(DateTime minDatePlayed)
        {
            if (minDatePlayed > DatabaseService.MaxDatePlayed)
            {
                return 0;
            }
            if (minDatePlayed <= DatabaseService.MinDatePlayed)
            {
                return GetUnbuiltHandsCount();
            }
            // Same filter as the dated GetUnbuiltHands, returning only the row count.
            return
                string.Format(
                    @"SELECT count(hh_id)
                            FROM handhistory 
                            WHERE 
                                hh_id > {2}
                            AND date_played >= timestamp '{1}'
                            AND last_import_nmb!={0}", DatabaseService.GetIntValue("import_nmb"),
                    minDatePlayed.ToString(DateTimeHelper.Format_yyyy_mm_dd_H_mm_ss),
                    DatabaseService.GetIntValue(DatabaseService.HhIdOfLastBuiltHandKey)).ExecuteInt();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasUnbuiltHands()
        {
            return GetUnbuiltHandsCount() > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MarkHandAsBuilt(int hhId)
        {
            lock (LockObject)
            {
                CountBuiltFromLastSave++;
                // Changes only the cached id; the database copy is written in Flush.
                HhIdOfLastBuiltHand = hhId;
                // Saves once more than 5000 hands are buffered, i.e. on the 5001st mark; the
                // nested lock in Flush is on the same object, which the lock statement allows.
                if (CountBuiltFromLastSave > 5000)
                {
                    Flush();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flush()
        {

            lock (LockObject)
            {
                // Skips the write when nothing was marked, which avoids overwriting the stored id
                // with an unloaded cache.
                if (CountBuiltFromLastSave > 0)
                {
                    $@"
UPDATE key_value SET value = {HhIdOfLastBuiltHand} WHERE key = 'hh_id_of_last_built_hand';
UPDATE key_value SET value = value + {CountBuiltFromLastSave} WHERE key = 'built_hands_count'".ExecuteNonQuery(new NpgsqlParameter[]{});
                }
                CountBuiltFromLastSave = 0;
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasBuiltHands()
        {
            // Counts only flushed hands; buffered marks are not included.
            return
                "SELECT value FROM key_value WHERE key = 'built_hands_count'".ExecuteInt() > 0;
        }

        /// <summary>
        /// Clears all statistics from all rooms in each player (including stats for heroes)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearAllStatistics()
        {
            // Any failure is logged, not thrown, and may leave the tables cleared while the
            // counters stay unchanged.
            try
            {
                PgDatabaseHelper.ClearTable("player_pdi");
                LargeObjectsTableHelper.ClearObjects();
                $@"
UPDATE key_value SET value = 0 where key = 'built_hands_count';
UPDATE key_value SET value = 0 where key = 'hh_id_of_last_built_hand';
UPDATE key_value SET value ={DatabaseService.GetIntValue("import_nmb")}+1 where key = 'import_nmb';".ExecuteNonQuery(new NpgsqlParameter[]{});
 
                // Published only after all clearing and counter updates have run without an
                // exception.
                EventAggregator.GetEvent<StatisticsCleared>().Publish(null);
            }
            catch (Exception e)
            {

                Logger.Main.LogException("in ClearAllStatistics", e);
            }
        }
    }
}
