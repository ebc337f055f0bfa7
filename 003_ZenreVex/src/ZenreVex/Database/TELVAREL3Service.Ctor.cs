using System.Collections.Generic;
using System.Linq;
using Common;

namespace ZenreVex.Database
{
    public partial class TELVAREL3Service
    {
        public int LastImportedHandId;

        public TELVAREL3Service(string databaseName, ServerConnection serverConnection)
        {
            DatabaseName = databaseName;
            ServerConnection = serverConnection;
        }

        /// <summary>The hands stored since the last call (none on the first call, which marks where to start).</summary>
        public IEnumerable<string> GetNewHands()
        {
            int lastHandId = "select coalesce(max(hh_id), 0) from handhistory".ExecuteInt(ServerConnection.Open(DatabaseName));

            List<string> hands = LastImportedHandId > 0
                ? $"select hh from handhistory where hh_id > {LastImportedHandId} and hh_id <= {lastHandId} order by hh_id"
                    .ExecuteQuery(dr => dr[0].ToString(), ServerConnection.Open(DatabaseName)).ToList()
                : new List<string>();

            LastImportedHandId = lastHandId;
            return hands;
        }
    }
}
