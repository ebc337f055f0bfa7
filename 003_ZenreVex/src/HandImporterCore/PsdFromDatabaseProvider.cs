/*
 * Loads a player's statistics by reading every pdi blob stored for one nickname and room in
 * player_pdi and merging them into a single PlayersStatisticsData. The instance GetPsd builds and
 * runs the query, times it, and logs the byte count and throughput. The static GetPsd does the
 * merge and reports back how many bytes it read.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using Npgsql;
using ZenreVex.Database;
using System.Diagnostics;
using ZenreVex.Database.Queries;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public class PsdFromDatabaseProvider : IPlayerStatisticsDataProvider
    {
        #region IPlayerStatisticsDataCreator

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayersStatisticsData GetPsd(NicknameRoom player)
        {
            LogSessions.Database.EnterMethod($"PsdFromDatabaseProvider.GetPsd({player})");

            var stopwatch = Stopwatch.StartNew();
            int bytesCount;

            // The nickname is escaped with ReplacePgChars before it goes into the quoted literal,
            // and the room is written as its integer value. ToArray reads all rows before any
            // deserialization starts.
            var result = GetPsd(
                string.Format("select pdi from player_pdi where nickname = '{0}' and room_id={1}", player.Nickname.ReplacePgChars(), (int)player.Room).ExecuteQuery<object>(dr => dr[0]).ToArray(), out bytesCount);

            stopwatch.Stop();
            LogSessions.Database.LogMessage($"Loading {bytesCount} bytes for {stopwatch.Elapsed}");
            LogSessions.Database.LeaveMethod($"PsdFromDatabaseProvider.GetPsd({player})");

            // Throughput is logged only when bytes were read. For example, 2,000,000 bytes in 0.5
            // s logs 4 MB/sec.
            if (bytesCount > 0)
            {
                LogSessions.Database.WatchDouble("Psd load speed mb/sec", bytesCount / 1000000.0 / stopwatch.Elapsed.TotalSeconds);
            }

            return result;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PlayersStatisticsData GetPsd(object[] pdiArray, out int bytesCount)
        {
            PlayersStatisticsData res = null;

            var cashDatas = new List<ReportHandData>();
            var tourneyDatas = new List<ReportHandData>();

            bytesCount = 0;

            foreach (var item in pdiArray)
            {
                // Sums the raw blob lengths: blobs of 300 and 700 bytes give a bytesCount of 1000.
                bytesCount += ((byte[])item).Length;

                var deserializedPsd = ProtoHelper.Deserialize<PlayersStatisticsData>((byte[])item);

                // The first blob becomes the result as-is. Each later blob is folded in with
                // AddData, and its cash and tourney report rows are collected. The first blob's
                // own report rows are not added to these lists.
                if (res == null)
                { res = deserializedPsd; }
                else
                {
                    res.AddData(deserializedPsd);

                    if (deserializedPsd.ReportData != null)
                    {
                        if (deserializedPsd.ReportData.CashDatas.Count > 0)
                        {
                            cashDatas.AddRange(deserializedPsd.ReportData.CashDatas);
                        }

                        if (deserializedPsd.ReportData.TourneysDatas.Count > 0)
                        {
                            tourneyDatas.AddRange(deserializedPsd.ReportData.TourneysDatas);
                        }
                    }
                }
            }

            // With no rows, the method returns null and bytesCount stays 0. Otherwise the
            // collected report rows are attached once, after every blob has been merged.
            if (res != null)
            {
                res.AddReportData(cashDatas, tourneyDatas);
            }

            return res;
        }
    }
}
