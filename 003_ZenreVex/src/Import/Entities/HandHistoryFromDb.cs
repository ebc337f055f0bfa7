/*
 * Holds one hand history's text with its database id and room.
 */
using ZenreVex.Poker;

namespace ZenreVex.Import.Entities
{
    public partial class HandHistoryFromDb
    {
        public string Hh;
        public int HhDatabaseId;
        public Rooms Room;
    }
}
