/*
 * Stores and loads range research reports in a PostgreSQL `reports` table keyed by report id, with
 * a serialized header and either inline bytea data or data split across large objects. SaveReport
 * always calls DeleteReport first, so any earlier row and its large objects are removed before the
 * new one is written. Loading reads the header first, because its IsSavedAsLargeObjects flag and
 * LargeObjectIds decide where the data lives. A separate overload builds game-type statistics by
 * merging the data of each given player.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Poker;
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ZenreVex.RangeResearch
{
    public class RangeResearchDbServiceOnlyPlayers : IRangeResearchDbService
    {
        /// <summary>
        /// Hand-count threshold for storage: 49,999,999 hands are stored inline as bytea, while
        /// 50,000,000 or more go to large objects.
        /// </summary>
        public const int MaxHandsToStoreAsBytea = 50_000_000;
        public const int ChunksCountToSplitLargeObject = 20;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveReport(RangeReportResult result)
        {
            if (result == null) throw new ArgumentNullException(nameof(result));

            // Clears the old row and any large objects it references, so saving the same report id
            // twice leaves no orphaned objects and no duplicate row.
            DeleteReport(result.Header.Report.Id);

            LogSessions.RangeResearch.EnterMethod(nameof(SaveReport));
            Stopwatch stopWatch = Stopwatch.StartNew();

            // A report with null Data takes the inline path, and HandsCount is then written to the
            // log as an empty value.
            if (result.Data.Data == null || result.Data.Data.HandsCount < MaxHandsToStoreAsBytea)
            {
                // The header is changed before it is serialized below, so the stored header
                // matches how the data was saved.
                result.Header.IsSavedAsLargeObjects = false;
                result.Header.LargeObjectIds = null;

                LogSessions.RangeResearch.LogMessage(string.Format("Saving report data as bytea cell, hands={0}", result.Data.Data?.HandsCount));

                byte[] headerBytes = result.Header.SerializeToBytes();

                QueryExtensions.ExecuteNonQuery(
                    query: string.Format("INSERT INTO reports(report_id, header, data) VALUES({0}, :header, :data)", result.Header.Report.Id),
                    pars: new[] { new NpgsqlParameter("header", NpgsqlDbType.Bytea) {
                            Value = headerBytes
                        }, new NpgsqlParameter("data", NpgsqlDbType.Bytea) {
                            Value = result.Data.SerializeToBytes()
                        }
                    });
                stopWatch.Stop();

                LogSessions.RangeResearch.LogMessage(string.Format("Report saved for {0}", stopWatch.Elapsed));
            }
            else
            {
                LogSessions.RangeResearch.LogMessage(string.Format("Saving report data as large object, hands={0}", result.Data.Data?.HandsCount));
                result.Header.IsSavedAsLargeObjects = true;
                int count = result.Data.Data.HandsCount;
                // Each chunk becomes its own large object, and the ids are kept in chunk order;
                // they must be in the header before it is serialized, because the row only holds
                // the header.
                result.Header.LargeObjectIds = result.Data.SplitOn(result.Data.Data.FiltersData.Count / 50)
                    .Select(x => PgDatabaseHelper.SerializeLargeObect(x))
                    .ToList();

                byte[] headerBytes = result.Header.SerializeToBytes();

                QueryExtensions.ExecuteNonQuery(
                    query: string.Format("INSERT INTO reports(report_id, header) VALUES({0}, :header)", result.Header.Report.Id),
                    pars: new[] { new NpgsqlParameter("header", NpgsqlDbType.Bytea) {
                            Value = headerBytes
                        }
                    });
                stopWatch.Stop();

                LogSessions.RangeResearch.LogMessage(string.Format("Report saved for {0}", stopWatch.Elapsed));
            }

            LogSessions.RangeResearch.LeaveMethod(nameof(SaveReport));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RangeReportResultData GetReportData(int reportId, int gameTypeOptionId, IReportLoadingObserver observer)
        {
            RangeReportResultHeader header = GetReportHeader(reportId);

            if (header == null)
                return null;

            // The header's flag decides the source: the chunked large objects or the row's data
            // column.
            if(header.IsSavedAsLargeObjects)
            {
                // The chunks are read in the order their ids were stored and handed to
                // FromSplittedData to rebuild one result.
                return RangeReportResultData.FromSplittedData(header.LargeObjectIds
                    .ToList(id => PgDatabaseHelper.DeserializeLargeObject<RangeReportResultData>(id)));
            }
            else
            {
                // FirstOrDefault returns null if the row has vanished since the header was read.
                return QueryExtensions.ExecuteQuery(
                    query: string.Format("SELECT data FROM reports WHERE report_id = {0}", reportId),
                    readMethod: dr => ((byte[])dr[0]).Deserialize<RangeReportResultData>())
                .FirstOrDefault();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataModel.GameTypeStatData GetReportData(IEnumerable<NicknameRoom> players, IRangeReportBuildObserver observer, int gameTypeOptionId, CancellationToken cancellationToken)
        {
            DataModel.GameTypeStatData result = new DataModel.GameTypeStatData();
            PsdFromDatabaseProvider psdProvider = new PsdFromDatabaseProvider();

            // Each player's full data for the game type is merged into a single result, and
            // players with no stats or no data for that game type are skipped.
            foreach (NicknameRoom player in players)
            {
                // When cancellation is requested, the loop stops and the data merged so far is
                // returned.
                if (cancellationToken.IsCancellationRequested)
                    break;

                DataModel.PlayersStatisticsData psd = psdProvider.GetPsd(player);
                if (psd != null)
                {
                    DataModel.GameTypeStatData gameTypeDataFull = psd.GetGameTypeDataFull(gameTypeOptionId);
                    if (gameTypeDataFull != null)
                    {
                        result.AddData(gameTypeDataFull);
                    }
                }

                // The observer is told once for each player handled, whether or not that player
                // added any data.
                observer?.OnPlayersDataLoaded();
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasData(int reportId)
        {
            int count = QueryExtensions.ExecuteInt(string.Format("SELECT 1 FROM reports WHERE report_id = {0}", reportId));

            // A matching row makes the query return 1, so this is true only when the report
            // exists.
            return count == 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteReport(int reportId)
        {
            // The header has to be read before the row is deleted, since it holds the only record
            // of the large object ids.
            RangeReportResultHeader header = GetReportHeader(reportId);
            if (header != null)
            {
                if (header.IsSavedAsLargeObjects)
                    header.LargeObjectIds?.ForEach(PgDatabaseHelper.DeleteLargeObject);
            }

            QueryExtensions.ExecuteNonQuery(string.Format("DELETE FROM reports WHERE report_id = {0}", reportId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RangeReportResultHeader GetReportHeader(int reportId)
        {
            // Yields null when there is no row for the id, and callers use that null as meaning no
            // report exists.
            return QueryExtensions.ExecuteQuery(
                query: string.Format("SELECT header FROM reports WHERE report_id = {0}", reportId),
                readMethod: dr => ((byte[])dr[0]).Deserialize<RangeReportResultHeader>())
            .FirstOrDefault();
        }
    }
}
