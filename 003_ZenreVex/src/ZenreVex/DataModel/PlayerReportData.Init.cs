using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    public partial class PlayerReportData
    {
        public PlayerReportData()
        {
            CashDatas = new SortedSet<ReportHandData>();
            TourneysDatas = new SortedSet<ReportHandData>();
            LockObject = new object();
        }
    }
}
