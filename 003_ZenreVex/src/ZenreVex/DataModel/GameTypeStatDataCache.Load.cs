using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    public partial class GameTypeStatDataCache
    {
        public GameTypeStatDataCache(PlayersStatisticsData psd, bool isHeroData)
        {
            this.psd = psd;
            this.isHeroData = isHeroData;
        }

        /// <summary>
        /// The data of a game type together with its subtypes (the player's, or the hero's data).
        /// </summary>
        public override GameTypeStatData LoadItem(int gameTypeId)
        {
            return GetCombinedData(gameTypeId);
        }

        public new Dictionary<int, GameTypeStatData> CachedItems => base.CachedItems;
    }
}
