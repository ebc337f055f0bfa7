using Common;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public partial class HandFromMessageManager
    {
        /// <summary>
        /// Builds the hands of a room's table from the dynamic messages of a side software.
        /// </summary>
        public HandFromMessageManager(Rooms room, SideSoftware sideSoftware, IHeronameProvider heronameProvider,
            ITableTitleDataHelper tableTitleDataHelper, IVerifyTableTitle verifyTableTitle)
        {
            _room = room;
            _sideSoftware = sideSoftware;
            _heronameProvider = heronameProvider;
            _tableTitleDataHelper = tableTitleDataHelper;
            _verifyTableTitle = verifyTableTitle;
            _tablesProvider = Workflow.Get<ZoomTablesProvider>();
        }
    }
}
