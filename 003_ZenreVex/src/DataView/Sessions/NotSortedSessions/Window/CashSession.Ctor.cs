using System.Collections.Generic;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class CashSession
    {
        public CashSession(ReportHandData handData)
        {
            DateStarts = handData.Date;
            DateEnds = handData.Date;
            HandDatas = new List<ReportHandData> { handData };
            WinningsData = new WinningsData(handData);
        }
    }
}
