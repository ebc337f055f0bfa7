using ZenreVex.Poker;

namespace ZenreVex.Import.Entities
{
    public partial class HandHistoryFromDb
    {
        public HandHistoryFromDb()
        {
        }

        /// <param name="hh">the hand history text</param>
        /// <param name="hhDatabaseId">its row id in the handhistory table</param>
        public HandHistoryFromDb(string hh, int hhDatabaseId, Rooms room)
        {
            Hh = hh;
            HhDatabaseId = hhDatabaseId;
            Room = room;
        }
    }
}
