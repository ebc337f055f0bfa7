using System.Collections.Generic;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;

namespace ZenreVex.DataView.HandsTabs
{
    public partial class HandsInTabLazyCollection
    {
        public HandsInTabLazyCollection(List<ReportHandData> handsIds, IFocusedPlayerProvider iFocusedPlayerProvider)
            : base(handsIds)
        {
            _handsIds = handsIds;
            _iFocusedPlayerProvider = iFocusedPlayerProvider;
        }
    }
}
