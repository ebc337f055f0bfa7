/*
 * Keeps a process-wide record of poker tables, keyed by window handle, and turns it into a usage
 * summary of string properties. OnTableOpened adds an entry with the open time and telemetry from
 * the first hand, and OnTableClosed stamps the close time on it. The time-weighted statistics all
 * walk GetKeyDateRanges, which splits the timeline into intervals between consecutive open and
 * close instants. Each interval's length is then credited to a table count, a room or a game type
 * active at its start.
 */
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Hud
{
    public class HudTelemetry
    {
        /// <summary>
        /// Shared static list that every method reads; nothing here ever removes an entry, so
        /// closed tables stay counted.
        /// </summary>
        public static List<PlayedTableData> PlayedTables = new List<PlayedTableData>();


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnTableOpened(Hand hand, IntPtr hwnd)
        {
            // A handle already present is ignored even if that table was closed, so reopening the
            // same window keeps the first record and its close time.
            if (PlayedTables.Contains(x => x.Hwnd == hwnd))
                return;

            PlayedTables.Add(new PlayedTableData()
            {
                OpenedDate = DateTime.Now,
                TelemetryData = TableTelemetryData.FromHand(hand),
                Hwnd = hwnd
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnTableClosed(IntPtr hwnd)
        {
            // An unknown handle is ignored; closing the same handle twice overwrites ClosedDate
            // with the later time.
            var playedTable = PlayedTables.FirstOrDefault(x => x.Hwnd == hwnd);

            if (playedTable != null)
                playedTable.ClosedDate = DateTime.Now;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetProperties()
        {
            // Returns null rather than an empty dictionary when nothing has been recorded.
            if (PlayedTables.Count == 0)
                return null;

            Dictionary<string, object> props = new Dictionary<string, object>
            {
                { "Max limit", GetMaxLimit() },
                { "Max tables count", GetMaxTablesCount() },
                { "Most often tables count", GetMostOftenTablesCount() },
                { "Main room", GetMainRoom() },
                { "Is mixing rooms", IsMixingRooms() },
                { "Rooms played", GetRoomsPlayedString() },
                { "Most active game type", GetMostActiveGametype() },
                { "Played game types", GetGameTypesString() },
                { "Plays full ring", PlayedTables.Any(x => x.TelemetryData.TableSize >= 9) },
                { "Plays 3max", PlayedTables.Any(x => x.TelemetryData.TableSize == 3) },
                { "Plays pot limit", PlayedTables.Any(x => x.TelemetryData.IsPotLimit) },
                { "Plays zoom", PlayedTables.Any(x => x.TelemetryData.IsZoom) },
                { "Plays limit trny", PlayedTables.Any(x => x.TelemetryData.IsLimit && x.TelemetryData.IsTourney) },
                { "Plays zoom trny", PlayedTables.Any(x => x.TelemetryData.IsZoom && x.TelemetryData.IsTourney) }
            };

            // Each value is turned into text with ToString; a null value stays null.
            return props.ToDictionary(kv => kv.Key, kv => kv.Value?.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LimitInfo GetMaxLimit()
        {
            return PlayedTables.Select(x => x.TelemetryData.LimitInfo).WithMaxValue(x => x);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetMaxTablesCount()
        {
            int maxTablesCount = 0;

            foreach (var playedTable in PlayedTables)
                maxTablesCount = Math.Max(maxTablesCount, PlayedTables.Count(x => x.WasOpened(playedTable.OpenedDate)));

            return maxTablesCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetMostOftenTablesCount()
        {
            Dictionary<int, TimeSpan> tableCountToTimeSpan = new Dictionary<int, TimeSpan>();

            foreach (DateRange keyRange in GetKeyDateRanges())
            {
                // The table count at the interval's start is taken to hold for the whole interval,
                // whose length is added to that count's total time.
                int tablesCountInCurrentMinute = PlayedTables.Count(x => x.WasOpened(keyRange.StartDate));

                if (tableCountToTimeSpan.ContainsKey(tablesCountInCurrentMinute))
                    tableCountToTimeSpan[tablesCountInCurrentMinute] += keyRange.TimeSpan;
                else
                    tableCountToTimeSpan.Add(tablesCountInCurrentMinute, keyRange.TimeSpan);
            }

            // The result is the table count with the largest accumulated time, not the count seen
            // at the most instants.
            return tableCountToTimeSpan.WithMaxValue(x => x.Value).Key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rooms GetMainRoom()
        {
            Dictionary<Rooms, TimeSpan> roomToTotalPlayedTime = new Dictionary<Rooms, TimeSpan>();

            foreach (DateRange keyRange in GetKeyDateRanges())
            {
                // Distinct makes a room with several tables open at once earn the interval only
                // once, so totals measure elapsed time per room rather than table-time.
                foreach (Rooms room in OpenedTables(keyRange.StartDate).Select(x => x.TelemetryData.Room).Distinct())
                {
                    if (!roomToTotalPlayedTime.ContainsKey(room))
                        roomToTotalPlayedTime.Add(room, keyRange.TimeSpan);
                    else
                        roomToTotalPlayedTime[room] += keyRange.TimeSpan;
                }
            }

            return roomToTotalPlayedTime.WithMaxValue(x => x.Value).Key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMixingRooms()
        {
            return PlayedTables.Select(x => x.TelemetryData.Room).Distinct().CountAtLeast(2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRoomsPlayedString()
        {
            List<Rooms> roomsPlayed = PlayedTables.Select(x => x.TelemetryData.Room).Distinct().ToList();

            roomsPlayed.Sort();

            return roomsPlayed.AggregateToStr(x => x.ToString(), "; ");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameTypeOption GetMostActiveGametype()
        {
            Dictionary<GameTypeOption, TimeSpan> gameTypeToPlayingTime = new Dictionary<GameTypeOption, TimeSpan>();
            List<GameTypeOption> gameTypes = ConfigGameTypes.I.Default().GameTypes.ToList();

            foreach (DateRange keyRange in GetKeyDateRanges())
            {
                List<int> gametypeIds = new List<int>();
                foreach (TableTelemetryData telemetryData in OpenedTables(keyRange.StartDate).Select(x => x.TelemetryData))
                {
                    // A table maps to the first configured option whose game type it is a subtype
                    // of; tables matching no option are skipped.
                    GameTypeOption gameTypeOption = gameTypes.FirstOrDefault(x => telemetryData.GameType.IsSubtypeOf(x.GameType));

                    // The per-interval Id list keeps several tables of one option from crediting
                    // the same interval more than once.
                    if (gameTypeOption == null || gametypeIds.Contains(gameTypeOption.Id))
                        continue;

                    gametypeIds.Add(gameTypeOption.Id);

                    if (!gameTypeToPlayingTime.ContainsKey(gameTypeOption))
                        gameTypeToPlayingTime.Add(gameTypeOption, keyRange.TimeSpan);
                    else
                        gameTypeToPlayingTime[gameTypeOption] += keyRange.TimeSpan;
                }
            }

            return gameTypeToPlayingTime.WithMaxValue(x => x.Value).Key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGameTypesString()
        {
            List<GameTypeOption> gameTypes = ConfigGameTypes.I.Default().GameTypes.ToList();
            // Same mapping as GetMostActiveGametype, with unmatched tables dropped and options
            // deduplicated by Id.
            List<GameTypeOption> playedGameTypes = PlayedTables.Select(x => gameTypes.FirstOrDefault(y => x.TelemetryData.GameType.IsSubtypeOf(y.GameType))).Where(x => x != null).DistinctBy(x => x.Id, x => x.Id).ToList();

            // Options are ordered by Id before their names are joined with "; ".
            playedGameTypes.Sort(new ComparerLamda<GameTypeOption>(x => x.Id, x => x.Id, true));

            return playedGameTypes.AggregateToStr(x => x.Name, "; ");
        }

        /// <summary>
        /// Returns a list of keys, which is a sorted set of start and end dates of tables.
        /// This may be useful for hashing by dates, calculating time spent on various aspects and tasks
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<DateRange> GetKeyDateRanges()
        {
            // A close time earlier than the open time makes the table count as running until now.
            // Union also drops duplicate instants, so two tables opening together yield a single
            // key.
            List<DateTime> keys = PlayedTables.Select(x => x.OpenedDate).Union(PlayedTables.Select(x => x.ClosedDate < x.OpenedDate ? DateTime.Now : x.ClosedDate)).ToList();
            keys.Sort();

            List<DateRange> keyDateRanges = new List<DateRange>();

            // For example, table A open from minute 0 to 30 and table B from 10 to 20 give keys 0,
            // 10, 20, 30 and ranges 0–10, 10–20, 20–30; n keys always yield n−1 ranges.
            for (int i = 0; i < keys.Count - 1; i++)
                keyDateRanges.Add(new DateRange(){ StartDate = keys[i], EndDate = keys[i + 1] });

            return keyDateRanges;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<PlayedTableData> OpenedTables(DateTime dateTime)
        {
            // The result is lazy, so it reflects PlayedTables at the time it is enumerated.
            return PlayedTables.Where(x => x.WasOpened(dateTime));
        }
    }
}
