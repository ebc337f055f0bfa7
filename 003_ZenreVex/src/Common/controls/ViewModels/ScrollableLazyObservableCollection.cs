using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common;
using ZenreVex.Common.Infrastructure;
using ZenreVex.DataView;

/*
 * Functionality:
 * 1. Do Initial load when Loaded event of control fires
 * 2. Monitor scrolling of control and asynchronously load new items when needed
 * 3. Allow initial load again after items collection is cleared
 */

namespace ZenreVex.Common.Controls.ViewModels
{
    /// <summary>
    /// Adds following functionality to LazyObservableCollection:
    /// 1. Loads initial portion of items when collection becomes linked to scrolling control
    /// 2. Monitors scrolling of control and asynchronously load new item when needed
    /// 3. Allows initial load again after items are cleared
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public abstract class ScrollableLazyObservableCollection<TKey, TValue> : LazyObservableCollection<TKey, TValue>,
        IVerticalScrollingObserver, ILoadedObserver
    {
        /// <summary>
        /// DataGrid height of items when virtualization is on is 255 (determined empirically)
        /// 30 is ~8K(8192) that means almost 4K in each direction which is max of screen resolutions
        /// approximately what you expect to see without vertical scrolling
        /// </summary>
        public int FirstLoadChunk = 30;
        public int NextLoadingChunk = 10;

        /// <summary>
        /// Flag if load of next portion is in progress
        /// </summary>
        private bool isLoadingInProgress;

        /// <summary>
        /// Flag if first load has been started
        /// </summary>
        private bool firstLoadComplete;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ScrollableLazyObservableCollection(List<TKey> keys, List<TValue> initialValues = null,
            SessionAdvanced log = null)
            : base(keys, initialValues, log)
        { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public async void OnVerticalScroll(double extentheight, double verticalOffset, double viewportHeight)
        {
            if (isLoadingInProgress)
                return;

            if (viewportHeight + verticalOffset >= extentheight - 10)
            {
                isLoadingInProgress = true;
                await LoadNextAsync(NextLoadingChunk);
                isLoadingInProgress = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public async Task LoadFirstPortion()
        {
            firstLoadComplete = true;
            await LoadNextAsync(FirstLoadChunk);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public async void OnLoaded()
        {
            if (!firstLoadComplete)
            {
                await LoadFirstPortion();
            }
        }

        /// <summary>
        /// Allows initial load again after clearing
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void ClearItems()
        {
            base.ClearItems();
            firstLoadComplete = false;
        }
    }
}
