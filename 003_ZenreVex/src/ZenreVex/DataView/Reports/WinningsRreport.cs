/*
 * One row of the winnings report: a title kept as a plain object, the WinningsData totals for that
 * row and the list of hand records behind those totals.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.DataModel;

namespace ZenreVex.DataView{
public class WinningsReportRow{
        private object _title;
        private WinningsData _winningsData;
        /// <summary>
        /// Stored as given; these properties do not keep this list in step with WinningsData, so
        /// the code that fills a row has to set both.
        /// </summary>
        private List<ReportHandData> _reportHandDatas;
        public object Title {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _title;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _title = value;
        }
        public WinningsData WinningsData {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _winningsData;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _winningsData = value;
        }
        public List<ReportHandData> ReportHandDatas {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _reportHandDatas;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _reportHandDatas = value;
        }
    }
}
