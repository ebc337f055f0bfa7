using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using static Common.Workflow;

namespace ZenreVex.Common
{
    /// <summary>
    /// Represents a previous/current/next item pool
    /// </summary>
    public class ItemsPool<T>
    {
        public List<T> PreviousItems = new List<T>();
        public List<T> NextItems = new List<T>();
        private T _selectedItem;
        public event Action<T> SelectedItemChanged = item => { };
        public T SelectedItem
        {
            get => _selectedItem;
            set
            {
                var changed = !Equals(_selectedItem, value);
                _selectedItem = value;
                if (changed)
                {
                    SelectedItemChanged(value);

                    EventAggregator.GetEvent<SelectedItemChangedInItemsPool<T>>().Publish(value);
                }
            }
        }

        /// <summary>
        /// True if this ItemsPool contains any previous items
        /// </summary>
        public bool HasPreviousItems => PreviousItems.Count > 0;
        /// <summary>
        /// True if this ItemsPool contains any next items
        /// </summary>
        public bool HasNextItems => NextItems.Count > 0;

        /// <summary>
        /// Returns all items from all pools
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetAllItems()
        {
            foreach (var previousItem in PreviousItems)
                yield return previousItem;

            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(SelectedItem, default(T)))
                yield return SelectedItem;

            foreach (var nextItem in NextItems)
                yield return nextItem;
        }

        /// <summary>
        /// Returns whether this ItemsPool contains the specified item
        /// </summary>
        public bool ContainsItem(T item)
        {
            return Equals(SelectedItem, item) || PreviousItems.Any(x => Equals(x, item)) || NextItems.Any(x => Equals(x, item));
        }

        public bool ContainsItem(Func<T, bool> predicate)
        {
            return predicate(SelectedItem) || PreviousItems.Any(predicate) || NextItems.Any(predicate);
        }

        /// <summary>
        /// Undos this item selection by selecting the last item in Previous item pool
        /// </summary>
        /// <returns></returns>
        public T SelectPreviousItem()
        {
            var item = PreviousItems.LastOrDefault();
            if (!Equals(item, default(T)))
            {
                PreviousItems.Remove(item);
                if (!Equals(SelectedItem, default(T)))
                    NextItems.Insert(0, SelectedItem);
                SelectedItem = item;
            }

            return item;
        }
        /// <summary>
        /// Redo item selection by selecting first item in Next item pool
        /// </summary>
        /// <returns></returns>
        public T SelectNextItem()
        {
            var item = NextItems.FirstOrDefault();
            if (!Equals(item, default(T)))
            {
                NextItems.Remove(item);
                if (!Equals(SelectedItem, default(T)))
                    PreviousItems.Add(SelectedItem);
                SelectedItem = item;
            }

            return item;
        }
        /// <summary>
        /// Selects an item and moves the current one to the Previous item pool
        /// </summary>
        public T SelectItem(T item)
        {
            if (Equals(item, SelectedItem))
                return item;

            if (!Equals(SelectedItem, default(T)))
                PreviousItems.Add(SelectedItem);
            SelectedItem = item;

            PreviousItems.RemoveIfExists(item);
            NextItems.RemoveIfExists(item);

            return item;
        }
    }
}
