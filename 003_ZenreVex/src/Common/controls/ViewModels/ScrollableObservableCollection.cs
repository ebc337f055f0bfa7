using System.Collections.Generic;
using Common;
using ZenreVex.DataView;

/*
 * Functionality:
 * 1. Do Initial load when Loaded event of control fires
 * 2. Monitor scrolling of control and asynchronously load new items when needed
 * 3. Allow initial load again after items collection is cleared
 */

namespace ZenreVex.Common.Controls.ViewModels
{
    public class ScrollableObservableCollection<TValue> : ScrollableLazyObservableCollection<TValue, TValue>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ScrollableObservableCollection(List<TValue> values, SessionAdvanced log = null) 
            : base(values, null, log)
        {}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override TValue LoadItem(TValue key)
        {
            return key;
        }
    }
}
