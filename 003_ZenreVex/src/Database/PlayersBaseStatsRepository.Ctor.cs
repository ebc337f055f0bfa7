using System.Collections.Generic;
using ZenreVex.DataModel;

namespace ZenreVex.Database
{
    public partial class PlayersBaseStatsRepository
    {
        /// <summary>No players until Load reads them (and raises Loaded, which may have no subscriber); the changes wait in the insert and update caches until FlushChanges.</summary>
        public PlayersBaseStatsRepository()
        {
            Players = new Dictionary<string, Player>();
            insertPlayersBaseStats = new InsertPlayersCash();
            updatePlayersBaseStats = new UpdatePlayersCash();
            loaded = delegate { };
        }
    }
}
