using System.Collections.Generic;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public partial class HandsLazyObservableCollection
    {
        public HandsLazyObservableCollection(List<int> handsIds, List<Hand> initialHands = null)
            : base(handsIds, initialHands)
        {
        }
    }
}
