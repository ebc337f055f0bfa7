using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public partial class DynamicHandData
    {
        public DynamicHandData(long gameNumber, Rooms room, nint tableHwnd, SideSoftware sideSoftware)
        {
            GameNumber = gameNumber;
            Room = room;
            TableHwnd = tableHwnd;
            _sideSoftware = sideSoftware;
        }
    }
}
