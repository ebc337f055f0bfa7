using System.Collections.Generic;
using System.Threading.Tasks;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public partial class CashGraphsByPeriods
    {
        public CashGraphsByPeriods(PlayerReportData graphData)
        {
            _cashGraphsAllTime = new List<ReportHandData>();
            _cashGraphsSixMonth = new List<ReportHandData>();
            _cashGraphsThreeMonth = new List<ReportHandData>();
            _cashGraphsLastMonth = new List<ReportHandData>();
            Task.Run(() => CreateDataByPeriods(graphData)).ContinueWith(InvokeCreateAndAddGraphsToUI);
        }
    }
}
