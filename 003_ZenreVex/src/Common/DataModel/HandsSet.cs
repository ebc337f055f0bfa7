/*
 * Describes a named, protobuf-serialized set of hand ids tied to a filter, and builds the SQL
 * query that fetches those hands.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Text;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class HandsSet
    {
        [ProtoMember(1)]
        public int Id;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public int FilterId;

        [ProtoMember(4)]
        public List<int> HandsIds = new List<int>();

        [ProtoMember(5)]
        public string ProgressDescription;

        public override string ToString()
        {
            return Name;
        }

        public string GetHandsQuery()
        {
            var query = new StringBuilder("SELECT hh_id, room_id, hh FROM handhistory WHERE hh_id in (");
            // The ids are joined with commas and no trailing comma, so ids 3 and 7 give "... in
            // (3,7)"; an empty list yields "in ()".
            for (int i = 0; i < HandsIds.Count; i++)
            {
                query.Append(HandsIds[i] + (i == HandsIds.Count - 1 ? "" : ","));
            }
            query.Append(")");
            return query.ToString();
        }
    }
}
