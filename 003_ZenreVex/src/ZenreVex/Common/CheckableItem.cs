/*
 * Pairs a value with a checked flag and raises IsCheckedChanged only when the flag actually
 * changes.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    public class CheckableItem<T>
    {
        bool isChecked;
        T item;

        public event Action<CheckableItem<T>> IsCheckedChanged;

        // properties
        public bool IsChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isChecked; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the same value returns early, so listeners never see an event without
                // a real change.
                if (isChecked == value)
                    return;

                this.isChecked = value;
                // Copying the delegate to a local first means an unsubscribe between the null
                // check and the call cannot leave a null handler.
                var handler = IsCheckedChanged;
                if (handler != null)
                    handler(this);
            }
        }

        public T Item
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.item; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{this.item = value;}
        }
    }
}
