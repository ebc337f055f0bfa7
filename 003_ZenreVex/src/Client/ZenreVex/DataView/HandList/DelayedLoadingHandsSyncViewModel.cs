using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common.Infrastructure;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    [Obsolete]
    public class DelayedLoadingHandsSyncViewModel<T> : DelayedLoadingHandsViewModel
    {
        private Common.Infrastructure.SyncObservableCollection<Hand, T> _handsItems;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DelayedLoadingHandsSyncViewModel(List<int> handsIds, IConverter<Hand, T> converter, List<Hand> initialHands = null) :
            base(handsIds, initialHands)
        {
            HandsItems = new SyncObservableCollection<Hand, T>(Hands, converter);
        }

        public SyncObservableCollection<Hand, T> HandsItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _handsItems; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _handsItems = value;
                RaisePropertyChanged("HandsItems");
            }
        }
    }
}
