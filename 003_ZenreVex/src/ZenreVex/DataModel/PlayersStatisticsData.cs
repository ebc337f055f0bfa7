/*
 * Holds one player's poker statistics, serialized with protobuf, as per-game-type data for the
 * player plus a separate hero-side set. The raw dictionaries are filled through the GetOrCreate
 * methods and merged from another instance by AddData. The unserialized GameTypeStatDataCache
 * views are read by the *Full methods and patched in place by the UpdateCached* methods. Hand
 * counts and winnings for a game type are summed over that type and its configured subtypes from
 * ConfigGameTypes.I. Many members take the private lock, but the raw dictionary readers, the hand
 * and amount totals, and the merge methods do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;
using ZenreVex.Poker;
using ProtoBuf;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public partial class PlayersStatisticsData
    {
        [ProtoMember(1)]
        public NicknameRoom Player { get; set; }
        /// <summary>
        /// Raw per-game-type data keyed by game type id; GetHandsCount, GetAmountWon and
        /// GetCashWinRate read it through GetGameTypeData.
        /// </summary>
        [ProtoMember(2)]
        public Dictionary<int, GameTypeStatData> GameTypeDatas;
        [ProtoMember(3)]
        public int TotalHandsCount;
        /// <summary>
        /// Hero-side data with the same keys, kept apart from GameTypeDatas and read by
        /// GetHerosHandsCount.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<int, GameTypeStatData> HerosGameTypeDatas;
        [ProtoMember(6)]
        public PlayerReportData ReportData;
        [ProtoMember(7)]
        public PlayerWinningsSummary WinnningsSummary;

        [ProtoMember(9)]
        public PlayerTournamentSummaries TournamentSummaries;


        /// <summary>
        /// Has no ProtoMember, so protobuf-net does not serialize it and it must be assigned before
        /// any *Full or UpdateCached method runs.
        /// </summary>
        public GameTypeStatDataCache GameTypeStatDataCache;
        public GameTypeStatDataCache HerosGameTypeStatDataCache;

        public bool IsPartial;
        public bool IsChangedByAutoImport;

        /// <summary>
        /// Guards the dictionaries, caches and winnings in the members that lock; UpdateFilterStat
        /// locks the StatData instead.
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// A non-null list marks this record as an alias; Players relies on that.
        /// </summary>
        public List<NicknameRoom> AliasPlayers;

        public uint Oid;

        public bool IsAlias { get { return AliasPlayers != null; } }
        /// <summary>
        /// Builds a new provider on each get, wrapping either the single Player or the whole alias
        /// list.
        /// </summary>
        public IPlayersProvider Players
        {
            get
            {
                IPlayersProvider ret;

                if (IsAlias == false)
                {
                    ret = new SinglePlayersProvider(this.Player);
                }
                else
                {
                    ret = new MultiplePlayerProvider(AliasPlayers);
                }
                return ret;
            }
        }

        /// <summary>
        /// Reads from the cache, not GameTypeDatas; returns null when the cache has no item for the
        /// game type.
        /// </summary>
        public StatData GetStatDataFull(int filterId, int gameTypeId)
        {
            lock (_lockObject)
            {
                return GameTypeStatDataCache.GetItem(gameTypeId)?.GetStatData(filterId);
            }
        }


        public GameTypeStatData GetGameTypeDataFull(int gameTypeId)
        {
            lock (_lockObject)
            {
                return GameTypeStatDataCache.GetItem(gameTypeId);
            }
        }

        public StatData GetHerosStatDataFull(int filterId, int gameTypeId)
        {
            lock (_lockObject)
            {
                return HerosGameTypeStatDataCache.GetItem(gameTypeId)?.GetStatData(filterId);
            }
        }

        public GameTypeStatData GetHerosGameTypeDataFull(int gameTypeId)
        {
            lock (_lockObject)
            {
                return HerosGameTypeStatDataCache.GetItem(gameTypeId);
            }
        }

        /// <summary>
        /// Plain lookup without a lock or subtype totals; returns null when the id has no entry.
        /// </summary>
        public virtual GameTypeStatData GetGameTypeData(int gameTypeId)
        {
            GameTypeStatData ret = null;
            GameTypeDatas.TryGetValue(gameTypeId, out ret);
            return ret;
        }

        /// <summary>
        /// Unlike GetFilterStatDataOrCreate, this does not take the lock.
        /// </summary>
        public GameTypeStatData GetGameTypeDateOrCreate(int gameTypeid)
        {
            {
                return GameTypeDatas.GetOrCreate(gameTypeid);
            }
        }

        /// <summary>
        /// The full filter id is reduced to its short id for the FiltersData key, so filter ids
        /// sharing a short id share one entry, and ToFsd is given that same short id.
        /// </summary>
        public FilterStatData GetFilterStatDataOrCreate(int filterId, int gameTypeId)
        {
            lock (_lockObject)
            {
                return GameTypeDatas.GetOrCreate(gameTypeId).FiltersData.GetOrCreate(filterId.GetFilterShortId()).ToFsd(filterId.GetFilterShortId());
            }
        }

        public virtual GameTypeStatData GetHerosGameTypeData(int gameTypeId)
        {
            GameTypeStatData ret = null;
            HerosGameTypeDatas.TryGetValue(gameTypeId, out ret);
            return ret;
        }

        public GameTypeStatData GetHerosGameTypeDateOrCreate(int gameTypeid)
        {
            {
                return HerosGameTypeDatas.GetOrCreate(gameTypeid);
            }
        }

        public FilterStatData GetHerosFilterStatDataOrCreate(int filterId, int gameTypeId)
        {
            lock (_lockObject)
            {
                return HerosGameTypeDatas.GetOrCreate(gameTypeId).FiltersData.GetOrCreate(filterId.GetFilterShortId()).ToFsd(filterId.GetFilterShortId());
            }
        }

        /// <summary>
        /// Locks the StatData object itself rather than _lockObject, so updates to different
        /// filters do not block each other while updates to one StatData run one at a time.
        /// </summary>
        public void UpdateFilterStat(FilterStatData fsd, CheckFilterData checkData)
        {
            lock (fsd.StatData)
            {
                fsd.StatData.Update(checkData);
            }
        }

        /// <summary>
        /// Applies checkData to every cached game type that the given game type is a subtype of, so
        /// a hand of a subtype also reaches its cached parent types; a filter missing from a cached
        /// item gets a fresh StatData seeded with checkData.
        /// </summary>
        public void UpdateCachedFilterStatData(int filterId, int gameTypeId, CheckFilterData checkData)
        {
            lock (_lockObject)
            {
                GameTypeOption option = ConfigGameTypes.I.GetGameType(gameTypeId);

                var matchingData = GameTypeStatDataCache.CachedItems.Where(x => option.GameType.IsSubtypeOf(ConfigGameTypes.I.GetGameType(x.Key).GameType)).Select(x => x.Value);
                foreach (var cachedData in matchingData)
                {
                    StatData statData = cachedData.GetStatData(filterId);
                    if (statData == null)
                    {
                        cachedData.AddStatData(filterId, new StatData().Update(checkData));
                    }
                    else
                    {
                        statData.Update(checkData);
                    }
                }
            }
        }

        /// <summary>
        /// Hero-side twin of UpdateCachedFilterStatData, working on HerosGameTypeStatDataCache.
        /// </summary>
        public void UpdateCachedHerosFilterStatData(int filterId, int gameTypeId, CheckFilterData checkData)
        {
            lock (_lockObject)
            {
                GameTypeOption option = ConfigGameTypes.I.GetGameType(gameTypeId);

                var matchingData = HerosGameTypeStatDataCache.CachedItems.Where(x => option.GameType.IsSubtypeOf(ConfigGameTypes.I.GetGameType(x.Key).GameType)).Select(x => x.Value);
                foreach (var cachedData in matchingData)
                {
                    StatData statData = cachedData.GetStatData(filterId);
                    if (statData == null)
                    {
                        cachedData.AddStatData(filterId, new StatData().Update(checkData));
                    }
                    else
                    {
                        statData.Update(checkData);
                    }
                }
            }
        }

        ///<summary>
        ///Get game type with max hands
        ///</summary>
        public GameTypeOption GetMajorGameType(bool isTourney)
        {
            // Walks all configured game types with the requested tourney flag and keeps the first
            // with strictly more hands, so ties go to the earlier type. It returns null if every
            // count is zero. Counts include subtypes: a parent with 10 own hands and a subtype
            // with 50 scores 60, so the parent wins.
            lock (_lockObject)
            {
                if (GameTypeDatas.Count == 0)
                    return null;
                
                int maxHands = 0;
                GameTypeOption gameTypeVal = null;

                foreach (GameTypeOption gameTypeOption in ConfigGameTypes.I.GameTypes.Where(x => x.GameType.IsTourney == isTourney))
                {
                    int handsCount = GetHandsCount(gameTypeOption.Id);
                    if (handsCount > maxHands)
                    {
                        maxHands = handsCount;
                        gameTypeVal = gameTypeOption;
                    }
                }
                return gameTypeVal;
            }
        }
        /// <summary>
        /// Looks only at ids present in GameTypeDatas, ignoring the tourney flag, and returns 0
        /// when the dictionary is empty.
        /// </summary>
        public int GetMajorGameTypeId()
        {
            lock (_lockObject)
            {
                if (GameTypeDatas.Count == 0)
                    return 0;

                return GameTypeDatas.WithMaxValue(x => GetHandsCount(x.Key)).Key;
            }
        }


        ///<summary>
        ///Get data for game type with max hands
        ///</summary>
        public GameTypeStatData GetMajorData()
        {
            // Skips ids that ConfigGameTypes reports as invalid, then returns the cached item for
            // the winner; calling GetGameTypeDataFull re-enters the same lock, which C# monitors
            // allow.
            lock (_lockObject)
            {
                if (GameTypeDatas.Count == 0)
                {
                    return null;
                }

                KeyValuePair<int, GameTypeStatData> makValue = GameTypeDatas.Where(x => ConfigGameTypes.I.IsGameTypeIdValid(x.Key)).WithMaxValue(x => GetHandsCount(x.Key));
                return GetGameTypeDataFull(makValue.Key);
            }
        }

        /// <summary>
        /// The delta is added to the cash win data under the lock.
        /// </summary>
        public void IncrementCashWinData(PlayerStatisticsWinData delta)
        {
            lock (_lockObject)
            {
                WinnningsSummary.CashWinData.Add(delta);
            }
        }

        /// <summary>
        /// Union keeps the type itself from being counted twice if it also appears among its
        /// subtypes. Example: type 3 with 100 hands, subtype 4 with 20 and subtype 5 with no entry
        /// gives 120. An unknown id gives 0.
        /// </summary>
        public int GetHandsCount(int gameTypeId)
        {
            GameTypeOption gameOption = ConfigGameTypes.I.GetGameType(gameTypeId);

            IEnumerable<GameTypeOption> subGameOptions = gameOption == null ? null : ConfigGameTypes.I.GetSubtypes(gameOption);

            if (gameOption == null)
            {
                return 0;
            }
            return gameOption.ToIEnumerableWithSingleItem().Union(subGameOptions).Sum(x => GetGameTypeData(x.Id)?.HandsCount ?? 0);
        }

        /// <summary>
        /// Same summing as GetHandsCount over the type and its subtypes, using AmountWon and taking
        /// no lock.
        /// </summary>
        public double GetAmountWon(int gameTypeId)
        {
            GameTypeOption gameOption = ConfigGameTypes.I.GetGameType(gameTypeId);
            if (gameOption == null)
            {
                return 0;
            }

            IEnumerable<GameTypeOption> subGameOptions = ConfigGameTypes.I.GetSubtypes(gameOption);
            return gameOption.ToIEnumerableWithSingleItem()
                             .Union(subGameOptions)
                             .Sum(x => GetGameTypeData(x.Id)?.AmountWon ?? 0);
        }

        ///<summary>
        ///Calculate cash win rate of player in bb/100
        ///</summary>
        public double? GetCashWinRate(out int hands)
        {
            // Sums only the configured cash game types directly, without adding subtypes, then
            // scales the total to a rate per 100 hands. Example: 15 won over 300 hands gives
            // 15*100/300 = 5.0. With no hands it returns null and hands is 0.
            double amountWoon = 0;
            hands = 0;
            foreach (GameTypeStatData gameTypeData in ConfigGameTypes.I.CashGameTypes.Select(GetGameTypeData).NotNull())
            {
                amountWoon += gameTypeData.AmountWon;
                hands += gameTypeData.HandsCount;
            }
            return hands == 0 ? (double?) null : amountWoon*100/hands;
        }

        /// <summary>
        /// Hero-side version of GetHandsCount, reading HerosGameTypeDatas.
        /// </summary>
        public int GetHerosHandsCount(int gameTypeId)
        {
            GameTypeOption gameOption = ConfigGameTypes.I.GetGameType(gameTypeId);

            IEnumerable<GameTypeOption> subGameOptions = gameOption == null ? null : ConfigGameTypes.I.GetSubtypes(gameOption);

            if (gameOption == null)
            {
                return 0;
            }
            return gameOption.ToIEnumerableWithSingleItem().Union(subGameOptions).Sum(x => GetHerosGameTypeData(x.Id)?.HandsCount ?? 0);
        }

        /// <summary>
        /// Creates ReportData on first use and returns this so calls can be chained.
        /// </summary>
        public PlayersStatisticsData Add(ReportHandData reportHandData)
        {
            if (ReportData == null)
                ReportData = new PlayerReportData();
            ReportData.Add(reportHandData);
            return this;
        }

        /// <summary>
        /// Merges psd into this instance without locking and without touching the caches. A game
        /// type missing here is inserted as psd's own GameTypeStatData object, so both instances
        /// then share it and later merges into this one also change psd's data.
        /// </summary>
        public PlayersStatisticsData AddData(PlayersStatisticsData psd)
        {
            if (psd == null)
                throw new ArgumentNullException("psd");

            foreach (var psdGameTypeData in psd.GameTypeDatas)
            {
                GameTypeStatData curGameTypeStatData;
                if (GameTypeDatas.TryGetValue(psdGameTypeData.Key, out curGameTypeStatData))
                    curGameTypeStatData.AddData(psdGameTypeData.Value);
                else
                {
                    GameTypeDatas.Add(psdGameTypeData.Key, psdGameTypeData.Value);
                }
            }

            foreach (var psdGameTypeData in psd.HerosGameTypeDatas)
            {
                GameTypeStatData curGameTypeStatData;
                if (HerosGameTypeDatas.TryGetValue(psdGameTypeData.Key, out curGameTypeStatData))
                    curGameTypeStatData.AddData(psdGameTypeData.Value);
                else
                    HerosGameTypeDatas.Add(psdGameTypeData.Key, psdGameTypeData.Value);
            }

            TotalHandsCount += psd.TotalHandsCount;
            WinnningsSummary.CashWinData.Add(psd.WinnningsSummary.CashWinData);

            // When this instance has no tournament summaries yet, it takes psd's summaries object
            // by reference instead of copying it.
            if (TournamentSummaries.Summaries.Count == 0)
                TournamentSummaries = psd.TournamentSummaries;
            else
                TournamentSummaries.Add(psd.TournamentSummaries);

            WinnningsSummary.TournamentsWinData.Add(psd.WinnningsSummary.TournamentsWinData);

            return this;
        }

        /// <summary>
        /// The early return needs both lists to be non-null and empty. A null list yields a null
        /// Count, so with cashData null and tourneyDatas empty no early return happens, and
        /// ReportData is still created even though nothing is added.
        /// </summary>
        public PlayersStatisticsData AddReportData(List<ReportHandData> cashData, List<ReportHandData> tourneyDatas)
        {
            if (cashData?.Count == 0 && tourneyDatas?.Count == 0)
                return this;

            PlayerReportData reportData = ReportData ?? (ReportData = new PlayerReportData());
            if (cashData != null && cashData.Count > 0)
            {
                reportData.AddCashData(cashData);
            }
            if (tourneyDatas != null && tourneyDatas.Count > 0)
            {
                reportData.AddTourneyData(tourneyDatas);
            }
            return this;
        }

        /// <summary>
        /// Returns false when ReportData or its tourney list is null, as well as when the list is
        /// empty.
        /// </summary>
        public bool HasTourneyDatas()
        {
            lock (_lockObject)
            {
                return ReportData?.TourneysDatas?.Any() ?? false;
            }
        }

        public bool HasCashDatas()
        {
            lock (_lockObject)
            {
                return ReportData?.CashDatas?.Any() ?? false;
            }
        }
    }
}
