/*
 * Builds a single PostgreSQL UPDATE ... FROM (VALUES ...) statement that writes vpip, pfr, limp
 * and hand counts for each pending player, matched on room id and nickname. Add records each
 * player once in a set. Execute runs the base execution only when that set is non-empty and then
 * empties it.
 */
using System.Collections.Generic;
using System.Text;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public partial class UpdatePlayersCash : InsertPlayersCash
    {
        /// <summary>
        /// Players waiting for the next update. Duplicates are decided by Player equality and
        /// hashing.
        /// </summary>
        private HashSet<Player> limpPlayers;

        public override void Add(Player player)
        {
            base.Add(player);

            if (limpPlayers.Contains(player) == false)
            {
                limpPlayers.Add(player);
            }
        }

        public override void GetBulkStr(Player player)
        {

        }

        public override void Execute()
        {
            // An empty set would yield "FROM( VALUES )", which is not valid SQL, so nothing runs.
            if (limpPlayers.Count > 0)
            {
                base.Execute();

                // The clear comes after base.Execute, so if that call throws, the pending players
                // are kept.
                limpPlayers.Clear();
            }
        }

        public override string GetQuery()
        {
            var query = new StringBuilder();
            query.Append(
                "\r\n" +
                "UPDATE players SET\r\n" +
                "vpip_cases =insvalues.vpip_cases,\r\n" +
                "pfr_cases = insvalues.pfr_cases,\r\n" +
                "vpip_opps = insvalues.vpip_opps,\r\n" +
                "limp_cases = insvalues.limp_cases,\r\n" +
                "limp_opps = insvalues.limp_opps,\r\n" +
                "hands = insvalues.hands\r\n" +
                "FROM( VALUES\r\n");

            // Despite its name, this flag is true once a row has been written. Each later row is
            // preceded by a comma, so two players produce "(...),\n(...)".
            bool first = false;
            foreach (var player in limpPlayers)
            {
                if (first)
                {
                    query.Append(",");
                }

                query.Append("\n(");
                first = true;

                // The room enum goes in as its integer value to match room_id.
                query.Append((int)player.Room);
                query.Append(",'");
                // The nickname is the only quoted value and passes through ReplacePgChars. The
                // numeric counts are appended bare.
                query.Append(global::Common.PgDatabaseHelper.ReplacePgChars(player.Nickname));
                query.Append("',");
                query.Append(player.BaseStats.VpipCases);
                query.Append(",");
                query.Append(player.BaseStats.PfrCases);
                query.Append(",");
                query.Append(player.BaseStats.VpipOpps);
                query.Append(",");
                query.Append(player.BaseStats.LimpCases);
                query.Append(",");
                query.Append(player.BaseStats.LimpOpps);
                query.Append(",");
                query.Append(player.BaseStats.Hands);
                query.Append(")");
            }

            // The alias column order must match the order in which each tuple's values are
            // appended above.
            query.Append(") as insvalues (room_id, nickname, vpip_cases, pfr_cases, vpip_opps,limp_cases, " +
                         "limp_opps, hands)\r\n" +
                         "WHERE \r\n" +
                         "players.room_id = insvalues.room_id AND players.nickname = insvalues.nickname");

            return query.ToString();
        }
    }
}
