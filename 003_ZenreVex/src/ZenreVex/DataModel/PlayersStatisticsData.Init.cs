using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    public partial class PlayersStatisticsData
    {
        /// <summary>
        /// An empty statistic, ready to count hands into or to be filled by deserialization; its full-data caches
        /// combine the game type data with the data of the subtypes.
        /// </summary>
        public PlayersStatisticsData()
        {
            GameTypeDatas = new Dictionary<int, GameTypeStatData>();
            HerosGameTypeDatas = new Dictionary<int, GameTypeStatData>();
            WinnningsSummary = new PlayerWinningsSummary();
            TournamentSummaries = new PlayerTournamentSummaries();
            GameTypeStatDataCache = new GameTypeStatDataCache(this, false);
            HerosGameTypeStatDataCache = new GameTypeStatDataCache(this, true);
        }

        public GameTypeStatData GetGameTypeData(ZenreVex.Model.GameTypeOption gameType)
        {
            return GetGameTypeData(gameType.Id);
        }
    }
}
