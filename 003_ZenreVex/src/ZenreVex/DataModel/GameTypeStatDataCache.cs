/*
 * Builds combined game-type statistics on demand. For an id it looks up the configured game type,
 * then merges that type's data and, recursively, each subtype's data into one new
 * GameTypeStatData. Psd supplies the data and must be set before combining.
 */
using ZenreVex.Model;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    public partial class GameTypeStatDataCache : global::Common.KeyValueCache<int, GameTypeStatData>
    {
        private PlayersStatisticsData psd;

        private readonly bool isHeroData;

        public PlayersStatisticsData Psd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return psd; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { psd = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private GameTypeStatData GetCombinedData(int id)
        {
            return CombineData(null, ConfigGameTypes.I.GetGameType(id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private GameTypeStatData CombineData(GameTypeStatData data, GameTypeOption gameType)
        {
            data = data ?? new GameTypeStatData();

            if (gameType != null)
            {
                GameTypeStatData gtdata;
                // isHeroData picks the hero's own per-game-type stats over the general ones.
                if (isHeroData)
                    gtdata = Psd.GetHerosGameTypeData(gameType.Id);
                else
                    gtdata = Psd.GetGameTypeData(gameType.Id);

                if (gtdata != null)
                    data.CombineWith(gtdata);

                // Subtypes are walked depth-first into the same accumulator, so a parent with two
                // subtypes yields the sum of three sources.
                foreach (GameTypeOption subtype in ConfigGameTypes.I.GetSubtypes(gameType))
                {
                    CombineData(data, subtype);
                }
            }

            return data;
        }
    }
}
