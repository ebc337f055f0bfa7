using System.Collections.Generic;
using ZenreVex.DataModel;

namespace ZenreVex.Database
{
    public partial class UpdatePlayersCash
    {
        /// <summary>The players whose base stats changed since the last Execute.</summary>
        public UpdatePlayersCash()
        {
            limpPlayers = new HashSet<Player>();
        }
    }
}
