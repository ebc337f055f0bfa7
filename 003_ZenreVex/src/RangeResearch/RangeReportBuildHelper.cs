/*
 * Finds the players that match a range report and hands them to the caller lazily, one at a time.
 * With no filter expressions it walks the in-memory player repository and keeps players that pass
 * the room, base-stat, colour-marker and hand-range checks. With filters it reads stat rows from
 * the player_pdi table and merges each player's rows into one stat map. Once a player's row hand
 * counts add up to the repository's hand count, it evaluates the report's expression on that map.
 * An optional observer hears of each player finished and each one found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;
using Npgsql;

namespace ZenreVex.RangeResearch 
{
    public class RangeReportBuildHelper
    { 
        /// <summary>
        /// These repositories are resolved once, when the class is first used, and shared by every
        /// call.
        /// </summary>
        private static PlayersBaseStatsRepository baseStatsRepository = global::Common.Workflow.Get<PlayersBaseStatsRepository>();
        private static IColorMarkersProvider colorMarkersProvider = global::Common.Workflow.Get<IColorMarkersProvider>();
        private static IPlayerStatisticsDataProvider psdProvider = global::Common.Workflow.Get<IPlayerStatisticsDataProvider>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<NicknameRoom> GetDatas(RangeReport report, CancellationToken cancellationToken, IRangeReportBuildObserver observer)
        {
            // Because this is an iterator, this check and the load check below run on the first
            // MoveNext, not when GetDatas is called.
            if (report == null) 
                throw new System.ArgumentNullException("report");

            if (!report.BaseStatsRange.IsDefault() || report.IsFish || report.IsReg)
                if (!baseStatsRepository.IsLoaded) 
                    throw new System.InvalidOperationException("BaseStatsRepository is not loaded");

            LogSessions.RangeResearch.EnterMethod(nameof(GetDatas));
            var gameTypeData = ConfigGameTypes.I.GetGameTypeOrThrow(report.GameTypeOptionId);
            // A default base-stats range makes IfPlayerFine skip the base-stat lookup.
            var useAllHands = report.BaseStatsRange.IsDefault();
           
            var playersRepository = global::Common.Workflow.Get<PlayersRepository>();
            playersRepository.WaitUntilLoaded();

            // An AliasId of zero means no alias, so no player is excluded by alias.
            var alias = report.AliasId != 0 ? report.AliasId.GetEntity<PlayerAlias>() : null;
            if (report.Expression.FiltersIds.Count == 0)
            {
                foreach (var playerData in playersRepository.GetAllPlayers().Where(x => alias == null || alias.Contains(x.Player)))
                {
                    observer?.OnFindingPlayerProcessed();
                    if (!IfPlayerFine(playerData.Player, report, useAllHands, gameTypeData, playerData.HandsCount))
                        continue;

                    // This check also applies when the range is default, where IfPlayerFine does
                    // not check hand counts.
                    if (!report.BaseStatsRange.HandsRange.Contains(playerData.HandsCount))
                        continue;

                    observer?.OnPlayerFound();
                    yield return playerData.Player;
                }
                LogSessions.RangeResearch.LeaveMethod(nameof(GetDatas));
                yield break;
            }

            // A player can span several player_pdi rows, so partial state is kept per player until
            // all of their hands are accounted for.
            Dictionary<NicknameRoom, RangeReportBuildHelper.dataForProcessing> data = new Dictionary<NicknameRoom, RangeReportBuildHelper.dataForProcessing>();
            // Only these stat ids are read from each map, so the merged map holds just the stats
            // the expression needs.
            List<ushort> filtersShortIds = report.Expression.FiltersIds.Select(x => x.GetFilterShortId()).ToList();

            using (var conn = ConnectionProvider.GetOpened())
            using (var cmd = new NpgsqlCommand((alias == null || alias.Players.Count == 0) ? "select nickname, room_id, pdi_map, hands_count from player_pdi" : "select nickname, room_id, pdi_map, hands_count from player_pdi where nickname = any(@nicknames)", conn))
            {
                // An alias with no players reads all rows, and the Contains check below then drops
                // every row.
                if (alias != null && alias.Players.Count != 0)
                    cmd.Parameters.AddWithValue("nicknames", alias.Players.Select(x => x.Nickname).ToArray());

                using (var dr = new CancelableDataReaderProxy(cmd.ExecuteReader(), cmd))
                {
                    while (dr.Dr.Read())
                    {
                        // Cancellation stops reading quietly, and players still waiting in data
                        // are never yielded.
                        if (cancellationToken.IsCancellationRequested) break;
                        var player = dr.Dr[0].ToString().ToNicknameRoom((Rooms) Convert.ToInt32(dr.Dr[1]));
                        // The room's configured hero name is skipped, ignoring case.
                        if (string.Equals(ConfigRooms.I.GetHeroname(player.Room), player.Nickname, StringComparison.OrdinalIgnoreCase))
                            continue;

                        if (alias != null && !alias.Contains(player)) 
                            continue;

                        if (!data.TryGetValue(player, out var procData))
                        {
                            // The verdict is taken on a player's first row, and the repository
                            // hand count becomes the total to wait for. For example, with 500
                            // hands and rows of 300 and 200, the player completes on the second
                            // row.
                            procData = new RangeReportBuildHelper.dataForProcessing {isFine = IfPlayerFine(player, report, useAllHands, gameTypeData, playersRepository.GetPlayer(player).HandsCount)};
                            data.Add(player, procData);
                            procData.handsCount = playersRepository.GetPlayer(player).HandsCount;
                            if (!report.BaseStatsRange.HandsRange.Contains(procData.handsCount))
                                procData.isFine = false;
                        }
                
                        procData.processedHandsCount += dr.Dr[3].ToInt();
                        if (!procData.isFine)
                        {
                            // Rejected players are kept until their last row so that the observer
                            // still hears of them once. If the row sums never exactly equal
                            // handsCount, the player is never reported at all.
                            if (procData.handsCount == procData.processedHandsCount)
                            {
                                data.Remove(player);
                                observer?.OnFindingPlayerProcessed();
                            }
                            continue;
                        }

                        Dictionary<ushort, StatData> currentMap;
                        try
                        {
                            using (MemoryStream stream = new MemoryStream((byte[]) dr.Dr[2]))
                                 currentMap = PsdStatMapHelper.ReadMap(stream, report.GameTypeOptionId, filtersShortIds);
                        }
                        catch (System.Exception ex)
                        {
                            // The row's hands are already counted above, so a row that cannot be
                            // read does not stop the player from completing.
                            LogSessions.RangeResearch.LogExceptionUnique("in deserializing psd_map", ex, null, Level.Warning);
                            continue;
                        }
                        if (currentMap == null) 
                            currentMap = new Dictionary<ushort, StatData>();

                        if (procData.map == null)
                            procData.map = new PsdStatMap {Data = currentMap};
                        else 
                            procData.map.Add(currentMap);

                        // The expression is evaluated only after every row is merged, and a player
                        // whose merged map is empty is never yielded.
                        if (procData.handsCount == procData.processedHandsCount)
                        {
                            data.Remove(player);
                            observer?.OnFindingPlayerProcessed();
                            if (procData.map.Data.Count > 0 && (bool) ExpressionHelper.TryEvaluate(report.Expression, procData.map))
                            {
                                observer?.OnPlayerFound();
                                yield return player;
                            }
                        }
                    }
                }
            }

            LogSessions.RangeResearch.LeaveMethod(nameof(GetDatas));
        }

        /// <summary>
        /// Holds the per-player state built up while rows stream in: the merged map, the target
        /// hand count, the hands seen so far and the early verdict.
        /// </summary>
        private class dataForProcessing
        {
            public PsdStatMap map;
            public int handsCount;
            public int processedHandsCount;
            public bool isFine;
        }

        /// <summary>
        /// Returns false at the first check that fails. It checks the room first, then base stats
        /// and hand range when the range is not default, then the colour marker when a marker id,
        /// reg or fish is asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IfPlayerFine(NicknameRoom nr, RangeReport report, bool useAllHands, GameTypeOption gtOption, int handsCount)
        {
            if (report.Room.HasValue && report.Room != nr.Room)
                return false;

            if (!useAllHands)
            {
                var basicStats = baseStatsRepository.Get(nr.Nickname, nr.Room);
                if (basicStats == null || !report.BaseStatsRange.HitsExceptHandsRange(basicStats) || !report.BaseStatsRange.HandsRange.Contains(handsCount))
                    return false; 
            }

            // Any marker filter needs a marker. Reg needs IsReg and fish needs it false, so
            // setting both rejects every player.
            if (report.ColorMarkerId != System.Guid.Empty || report.IsReg || report.IsFish)
            {
                var marker = colorMarkersProvider.GetMarker(nr, gtOption)?.ColorMarker;
                if (marker == null)
                    return false; 
                
                if (report.ColorMarkerId != System.Guid.Empty && report.ColorMarkerId != marker.Id)
                    return false;

                if (report.IsReg && !marker.IsReg)
                    return false;

                if (report.IsFish && marker.IsReg)
                    return false;
            }

            return true;
        }
    }

}
