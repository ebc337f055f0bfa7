/*
 * Merges cached per-player statistics for a group of alias players, gathers their report data, and
 * stores or looks up per-game-type filter statistics in a compact binary map. WriteMap writes a
 * header of game type id, address and byte length triples, then fixed-size records sorted by
 * filter id. ReadMap scans that header for one game type, and FindStat binary-searches its
 * records. The file also has a hand cache adapter and an enumerator that loads hands one at a time
 * from the handhistory table by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using Npgsql;

namespace ZenreVex.Database
{
    public class AliasHelper
    {
        /// <summary>
        /// GetPlayersPsd runs on a task started through Task.Factory.StartNew so the caller can
        /// await it; the result is the same as the synchronous call.
        /// </summary>
        public static async Task<PlayersStatisticsData> GetPlayersPsdAsync(List<NicknameRoom> players)
        {
            var data = await Task.Factory.StartNew(() => GetPlayersPsd(players));
            return data;
        }

        public static PlayersStatisticsData GetPlayersPsd(List<NicknameRoom> players)
        {
            PlayersStatisticsData data = null;
            var cashReports = new List<ReportHandData>();
            var tourneysReports = new List<ReportHandData>();

            // A single player gets whatever the cache returns, unchanged: no clone is made and
            // AliasPlayers is not filled in.
            if (players.Count == 1)
                return Workflow.Get<PsdCache>().GetPsd(players[0]);

            foreach (var player in players)
            {
                var currData = Workflow.Get<PsdCache>().GetPsd(player);
                if (currData != null)
                {
                    // The first player with cached data is cloned and becomes the base. Its Player
                    // is cleared and AliasPlayers takes the whole input list, including players
                    // that have no data. Later players are merged into this base with AddData. An
                    // empty list, or one where no player has data, returns null.
                    if (data == null)
                    {
                        data = currData.CloneByProto();
                        data.Player = default(NicknameRoom);
                        data.AliasPlayers = players.ToList();
                    }
                    else
                    {
                        data.AddData(currData);

                        // Report data is collected only from the second and later players with
                        // data, and is added in one call after the loop.
                        if (currData.ReportData != null)
                        {
                            if (currData.ReportData.CashDatas.Count > 0)
                                cashReports.AddRange(currData.ReportData.CashDatas);

                            if (currData.ReportData.TourneysDatas.Count > 0)
                                tourneysReports.AddRange(currData.ReportData.TourneysDatas);
                        }
                    }
                }
            }


            if (cashReports.Count > 0 || tourneysReports.Count > 0)
            {
                data?.AddReportData(cashReports, tourneysReports);
            }

            return data;
        }
    }

    public class PlayerReportDataHelper
    {
        /// <summary>
        /// Players with no cached statistics or no report data are skipped, so the result can be an
        /// empty PlayerReportData.
        /// </summary>
        public static PlayerReportData LoadReportHandData(List<NicknameRoom> players)
        {
            var psdCache = Workflow.Get<PsdCache>();
            var psdsData = new PlayerReportData();

            foreach (var player in players)
            {
                var psd = psdCache.GetPsd(player);
                if (psd?.ReportData != null)
                {
                    psdsData.Add(psd.ReportData);
                }
            }

            return psdsData;
        }
    }

    public class PsdStatMap
    {
        /// <summary>
        /// Must be assigned before Add is called, because Add both locks on this dictionary and
        /// writes into it.
        /// </summary>
        public Dictionary<ushort, StatData> Data;

        /// <summary>
        /// For a key already present, the incoming counters are added to the stored StatData. For a
        /// new key, the incoming StatData object itself is stored, so later merges change that same
        /// object.
        /// </summary>
        public void Add(Dictionary<ushort ,StatData> data)
        {
            lock (Data)
            {
                foreach (var statData in data)
                {
                    StatData currData = null;
                    if (Data.TryGetValue(statData.Key, out currData))
                    {
                        currData.IncrementExpressionsVariables(statData.Value);
                    }
                    else
                    {
                        Data.Add(statData.Key, statData.Value);
                    }
                }
            }
        }
    }

    public class PsdStatMapHelper
    {
        /// <summary>
        /// 28 bytes per record: a 2-byte filter id, Cases and Opportunities at 4 bytes each, five
        /// 2-byte counters, then ActionProfit and AmountWon at 4 bytes each.
        /// </summary>
        const int bytesCountForOneStat = 2 + 4 + 4 + 2 + 2 + 2 + 2 + 2 + 4 + 4;

        public static byte[] GetMapBytes(PlayersStatisticsData psd)
        {
            using (var ms = new MemoryStream())
            {
                WriteMap(psd, ms);

                return ms.ToArray();
            }
        }

        public static void WriteMap(PlayersStatisticsData psd, Stream stream)
        {
            // The header goes first: 4 bytes for its own length, 4 for the total record bytes and
            // 12 per game type. With two game types that is 32 bytes, or 8 ints. The space is
            // skipped now and filled in once the addresses are known.
            var all = stream.Position;

            var supByteLength = 4 + 4 + 12 * psd.GameTypeDatas.Count;
            var mapInfo = new int[supByteLength / 4];

            mapInfo[0] = supByteLength;

            stream.Seek(supByteLength, SeekOrigin.Current);

            int mapIndex = 0;
            int mapByteLength = 0;

            foreach (var game in psd.GameTypeDatas)
            {
                var gameTypeId = game.Key;
                var gameStats = game.Value;

                mapInfo[2 + mapIndex * 3] = gameTypeId; //gameTypeId
                // Addresses are absolute stream positions, and FindStat seeks to them from the
                // start of whatever stream it reads. The map therefore has to be read from a
                // stream with the same origin.
                mapInfo[2 + mapIndex * 3 + 1] = (int)stream.Position; //adress
                var gameTypeByteLength = 0;

                var fInfos = gameStats.FiltersData.Select(x => new Tuple<ushort, StatData>(x.Key, x.Value)).ToList();
                // Records must be in ascending filter id order, because FindStat finds them by
                // binary search.
                fInfos.SortBy(x=>x.Item1);

                foreach (var filterData in fInfos)
                {
                    stream.Write(BitConverter.GetBytes(filterData.Item1), 0, 2);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.Cases), 0, 4);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.Opportunities), 0, 4);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.VsHeroCases), 0, 2);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.VsHeroOpps), 0, 2);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.WonHandCases), 0, 2);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.WentToSdCases), 0, 2);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.WonHandAtSdCases), 0, 2);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.ActionProfit), 0, 4);
                    stream.Write(BitConverter.GetBytes(filterData.Item2.AmountWon), 0, 4);

                    mapByteLength += bytesCountForOneStat;
                    gameTypeByteLength += bytesCountForOneStat;
                }

                mapInfo[2 + mapIndex * 3 + 2] = gameTypeByteLength; //stat length
                mapIndex++;
            }

            mapInfo[1] = mapByteLength;

            // After the header is written, the stream is left just past the header, not at the end
            // of the records.
            stream.Seek(all, SeekOrigin.Begin);
            var bytes = mapInfo.SelectMany(BitConverter.GetBytes).ToArray();
            stream.Write(bytes, 0, bytes.Length);
        }

        public static Dictionary<ushort, StatData> ReadMap(Stream stream, int gameTypeId, List<ushort> filtersShortIds)
        {
            // The stream must be positioned at the start of a map. A header length of 8 or less
            // means no game types were written.
            var supLength = stream.ReadInt();
            if (supLength <= 2 * 4)
                return null;

            int address = -1;
            int length = 0;

            // Skips the total record length, which lookup does not need.
            stream.Seek(4, SeekOrigin.Current);

            // Each header entry takes 12 bytes. With a header length of 32, i takes the values 0
            // and 12, so two entries are checked. An entry that does not match has its address and
            // length skipped.
            for (int i = 0; i < supLength - 8; i += 12)
            {
                var gameId = stream.ReadInt();
                if (gameTypeId == gameId)
                {
                    address = stream.ReadInt();
                    length = stream.ReadInt();
                    break;
                }
                else
                {
                    stream.Seek(8, SeekOrigin.Current);
                }
            }
            if (address == -1)
                return null;

            var result = new Dictionary<ushort, StatData>();
            // Distinct keeps Dictionary.Add from throwing on repeated ids. Filters with no record
            // are left out of the result.
            foreach (var filterShortId in filtersShortIds.Distinct())
            {
                var stat = FindStat(filterShortId, stream, address, length);

                if (stat != null)
                    result.Add(filterShortId, stat);
            }

            return result;
        }

        private static StatData FindStat(ushort number, Stream stream, int address, int length)
        {
            // Searches by record index. A length of 84 bytes holds 3 records, so the search covers
            // indices 0 to 2, starting with mid 1.
            int right = length / bytesCountForOneStat - 1;
            int left = 0;
            int mid;

            stream.Seek(address, SeekOrigin.Begin);

            while (true)
            {
                if (left > right) return null;

                mid = (left + right) / 2;

                var midNumber = GetStatFilterId(mid, address, stream);

                if (midNumber == number)
                    return FindStat(mid, address, stream);

                if (number < midNumber)
                {
                    right = mid - 1;
                    continue;
                }

                left = mid + 1;
            }
        }

        /// <summary>
        /// Reads only the 2-byte filter id at the start of record i.
        /// </summary>
        private static ushort GetStatFilterId(int i, int address, Stream stream)
        {
            stream.Seek(address + i * bytesCountForOneStat, SeekOrigin.Begin);

            return stream.ReadUshort();
        }

        /// <summary>
        /// This overload takes a record index rather than a filter id. The 26 bytes after the id
        /// are decoded at offsets that follow the order WriteMap used.
        /// </summary>
        private static StatData FindStat(int i, int address, Stream stream)
        {
            //+2 для пропуска считывания фильтра
            stream.Seek(address + i * bytesCountForOneStat + 2, SeekOrigin.Begin);

            var data = new byte[26];
            stream.Read(data, 0, 26);
            return new StatData
            {
                Cases = BitConverter.ToInt32(data, 0),
                Opportunities = BitConverter.ToInt32(data, 4),

                VsHeroCases = BitConverter.ToUInt16(data, 8),
                VsHeroOpps = BitConverter.ToUInt16(data, 10),

                WonHandCases = BitConverter.ToUInt16(data, 12),
                WentToSdCases = BitConverter.ToUInt16(data, 14),
                WonHandAtSdCases = BitConverter.ToUInt16(data, 16),
                ActionProfit = BitConverter.ToSingle(data, 18),
                AmountWon = BitConverter.ToSingle(data, 22)
            };
        }
    }

    public class HandsCache : KeyValueCache<int, ParseAndProcess.Hand>, IHandsProvider
    {
        /// <summary>
        /// Serves IHandsProvider requests straight from the cache's LoadItem.
        /// </summary>
        public ParseAndProcess.Hand GetHand(int idInDatase)
        {
            return LoadItem(idInDatase);
        }
    }

    public class HandsFromDatabaseSequentialEnumerator : IEnumerator<ParseAndProcess.Hand>
    {
        private IEnumerable<int> _handsIds;
        private IEnumerator<int> _handIdsReader;

        private ParseAndProcess.Hand _currHand;

        public HandsFromDatabaseSequentialEnumerator(IEnumerable<int> handsIds)
        {
            _handIdsReader = handsIds.GetEnumerator();
            // The id sequence is kept so Reset can enumerate it again.
            _handsIds = handsIds;
        }

        /// <summary>
        /// An id of 0 is skipped. A query that throws is logged and the next id is tried. A query
        /// that returns no row still ends the call with true, and Current is then null.
        /// </summary>
        public bool MoveNext()
        {
            bool have = false;
            int handId = 0;
            while (!have)
            {
                if(!_handIdsReader.MoveNext())
                    return false;
                handId = _handIdsReader.Current;
                if (handId == 0)
                    continue;

                try
                {
                    // The columns map in order to FromDatabaseHh: the hand id, the room id cast to
                    // the Rooms enum, and the history text.
                    _currHand = QueryExtensions.ExecuteQuery<ParseAndProcess.Hand>($@"select hh_id, room_id,hh from handhistory WHERE hh_id = {handId}",
                                    dr =>
                                        ParseAndProcess.Hand.FromDatabaseHh(
                                            dr[0].ToInt(), (Poker.Rooms)dr[1].ToInt(), dr[2].ToString(), null)).FirstOrDefault();
                    have = true;
                }
                catch (Exception err)
                {
                    LogSessions.Database.LogExceptionUnique("In HandsFromDatabaseSequentialEnumerator.MoveNext", err);
                }
            }

            return have;
        }

        /// <summary>
        /// Starts the id sequence over. Current keeps the last hand until the next MoveNext.
        /// </summary>
        public void Reset()
        {
            _handIdsReader = _handsIds.GetEnumerator();
            Dispose();
        }

        public ParseAndProcess.Hand Current
        {
            get { return _currHand; }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }
        
        public void Dispose() { }
    }
}
