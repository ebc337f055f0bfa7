/*
 * Holds per-game-type poker statistics in a protobuf-serialized form: a dictionary of StatData
 * keyed by filter short id, plus a hand count and total winnings. Each lookup converts a full
 * filter id to its short key before reading the dictionary. AddData and CombineWith merge another
 * instance into this one and return this, so calls can be chained. SplitOn and FromSplitedData
 * break the filters into chunks and reassemble them so that the totals survive the round trip.
 */
using Common;
using ProtoBuf;
using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public partial class GameTypeStatData
    {
        [ProtoMember(1)]
        public Dictionary<ushort, StatData> FiltersData;

        [ProtoMember(2)]
        public int HandsCount { get; set; }

        [ProtoMember(3)]
        public float AmountWon { get; set; }

        /// <summary>
        /// Gives AmountWon as a percentage of hands; with HandsCount at zero, the float division
        /// gives infinity or NaN instead of throwing.
        /// </summary>
        public double WinRate => (AmountWon / HandsCount) * 100;

        public virtual StatData GetStatData(int filterId)
        {
            // Returns null when the filter has no entry, while GetOpportunities returns 0 in the
            // same case.
            if (FiltersData.TryGetValue(filterId.GetFilterShortId(), out var statData))
                return statData; 
            return null;
        }

        public StatData GetRequiredStatData(Model.RequiredStats requiredStat) => GetStatData((int)requiredStat);

        /// <summary>
        /// Dictionary.Add throws if the short id is already present.
        /// </summary>
        public void AddStatData(int filterId, StatData statData) => FiltersData.Add(filterId.GetFilterShortId(), statData);

        public int GetOpportunities(int filterId)
        {
            if (FiltersData.TryGetValue(filterId.GetFilterShortId(), out var statData))
                return statData.Opportunities;
            return 0;
        }

        public GameTypeStatData AddData(GameTypeStatData gameTypeStatData)
        {
            foreach (var kvp in gameTypeStatData.FiltersData)
            {
                // A key missing here takes the incoming StatData object itself, so both instances
                // then share it; CombineWith copies it instead.
                if (FiltersData.TryGetValue(kvp.Key, out var statData))
                    statData.AddData(kvp.Value);
                else
                    FiltersData.Add(kvp.Key, kvp.Value);
            }

            HandsCount += gameTypeStatData.HandsCount;
            AmountWon += gameTypeStatData.AmountWon;

            return this;
        }

        public GameTypeStatData CombineWith(GameTypeStatData gameTypeStatData)
        {
            foreach (var statKVP in gameTypeStatData.FiltersData)
            {
                if (FiltersData.TryGetValue(statKVP.Key, out var statData))
                    statData.AddData(statKVP.Value);
                else
                {
                    // Merging into a fresh StatData keeps this instance from sharing objects with
                    // the argument.
                    statData = new StatData();
                    statData.AddData(statKVP.Value);
                    FiltersData.Add(statKVP.Key, statData);
                }
            }

            HandsCount += gameTypeStatData.HandsCount;
            AmountWon += gameTypeStatData.AmountWon;

            return this;
        }

        public GameTypeStatData IncrementAmountWon(double amountWon)
        {
            // The amount is narrowed to float, so large or fine-grained amounts lose precision.
            AmountWon += (float)amountWon;
            return this;
        }

        public GameTypeStatData IncrementHandsCount(int hands = 1)
        {
            HandsCount += hands;
            return this;
        }

        public IEnumerable<GameTypeStatData> SplitOn(int chunksCount)
        {
            var chunks = FiltersData.SplitOn(chunksCount);
            bool handsCountSet = false;
            foreach (var chunk in chunks)
            {
                var gameTypeStatData = new GameTypeStatData
                {
                    FiltersData = chunk
                };

                // Only the first chunk carries the totals, so FromSplitedData's summing restores
                // the original values instead of multiplying them by the chunk count.
                if (!handsCountSet)
                {
                    handsCountSet = true;
                    gameTypeStatData.AmountWon = AmountWon;
                    gameTypeStatData.HandsCount = HandsCount;
                }

                // The chunks are built lazily, only as the caller enumerates them.
                yield return gameTypeStatData;
            }
        }
        public static GameTypeStatData FromSplitedData(IEnumerable<GameTypeStatData> datas)
        {
            var gameTypeStatData = new GameTypeStatData();
            foreach (var data in datas)
            {
                gameTypeStatData.HandsCount += data.HandsCount;
                gameTypeStatData.AmountWon += data.AmountWon;
                // Add throws on a repeated short id, so the chunks must hold disjoint filters.
                foreach (var kvp in data.FiltersData)
                    gameTypeStatData.FiltersData.Add(kvp.Key, kvp.Value);
            }

            return gameTypeStatData;
        }
    }
}
