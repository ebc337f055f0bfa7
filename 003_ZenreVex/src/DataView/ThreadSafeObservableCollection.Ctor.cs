using System.Collections.Generic;

namespace ZenreVex.DataView
{
    public partial class ThreadSafeObservableCollection<T>
    {
        /// <summary>
        /// The collection starting with <paramref name="initialItems"/> (none when null).
        /// </summary>
        public ThreadSafeObservableCollection(List<T> initialItems)
            : base(initialItems ?? new List<T>())
        {
        }
    }
}
