/*
 * Builds a PostgreSQL query that fetches hand history rows for the given ids and returns them in
 * the order the ids were supplied.
 */
using System.Collections.Generic;
using System.Text;

namespace ZenreVex.Database
{
    public class QueryHelper
    {
        public static string GetHandsQueryString(IEnumerable<int> handIds)
        {
            var hhIdsSb = new StringBuilder();
            foreach (var handId in handIds)
            {
                hhIdsSb.Append(handId);
                hhIdsSb.Append(",");
            }
            // Drops the trailing comma. handIds must not be empty: with no ids the builder is
            // empty and Remove(-1, 1) throws ArgumentOutOfRangeException.
            hhIdsSb.Remove(hhIdsSb.Length - 1, 1);
            var sb =
                new StringBuilder("select hh_id, room_id,hh from handhistory WHERE hh_id IN (");
            sb.Append(hhIdsSb);
            // Ordering example: for ids 7,3 the search string is ",7,3,", where ",7," starts at 1
            // and ",3," at 3, so row 7 comes first; the surrounding commas stop id 3 from matching
            // inside 13.
            sb.Append(") ORDER BY POSITION(',' || hh_id::text || ',' in ',");
            sb.Append(hhIdsSb);
            sb.Append(",')");
            return sb.ToString();
        }
    }
}
