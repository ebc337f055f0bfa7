using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    /// <summary>
    /// Fixed-size stack based on a LinkedList.<br/>
    /// When the max size is reached, instances at the bottom of the
    /// stack are removed from the collection when new instances are Pushed.<br/>
    /// The instances on the bottom are lost.
    /// </summary>
    public class StackFixedSize<T> : LinkedList<T>
    {
        /// <summary>
        /// Starts at 0 until MaxSize is set, so anything pushed before then is removed immediately.
        /// </summary>
        private int _maxSize;
        public int MaxSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maxSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _maxSize = value;

                if (_maxSize <= 0)
                {
                    throw new System.InvalidOperationException("MaxSize must be positive, non-zero");
                }

                // Lowering MaxSize trims the oldest items at once.
                RemoveOldItems();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Push(T instance)
        {
            this.AddFirst(instance);
            // With MaxSize 3, pushing A, B, C, D leaves D, C, B; A is dropped from the bottom.
            RemoveOldItems();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveOldItems()
        {
            // Since we can't remove anything at the "bottom" side of a LinkedList,
            // We'll have to work "backwards"
            while (this.Count > _maxSize)
            {
                this.RemoveLast();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Pop()
        {
            // On an empty stack First is null, so Pop throws, unlike Peek.
            var result = this.First.Value;
            this.RemoveFirst();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Peek()
        {
            if (this.First != null)
            {
                return this.First.Value;
            }
            else
            {
                return default(T);
            }
        }
    }
}
