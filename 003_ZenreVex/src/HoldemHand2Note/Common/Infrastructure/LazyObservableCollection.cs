/*
 * Loads values for an ordered key list one key at a time, running each abstract LoadItem call on a
 * background task and appending non-null results to the observable collection. LoadedItemIndex is
 * the cursor shared by the batch loader, the single-item loader and the background worker: each
 * attempt reads the key just after it and then advances it, whether or not a value came back. The
 * second class mirrors another observable collection, converting items through its Converter as
 * adds, removes and resets arrive.
 */
namespace ZenreVex.Common.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using global::Common;
    using Gurock.SmartInspect;
    using ZenreVex.DataView;

    /// <summary>
    /// Асинхронно загружающий и сохраняющий в свой кэш файлы
    /// </summary>
    public abstract class LazyObservableCollection<TKey, TValue> : ThreadSafeObservableCollection<TValue>
    {
        private readonly List<TKey> m_keys;
        private readonly SessionAdvanced m_log;
        private readonly object m_lockObject = new object();
        public bool CancelLoadingRequested;
        public bool BreakOnFails = true;

        /// <summary>
        /// Index of the last key attempted; -1 means none yet, so the next key read is
        /// m_keys[LoadedItemIndex + 1].
        /// </summary>
        private int m_loadedItemIndex = -1;

        /// <summary>
        /// Loads the item for the given key
        /// </summary>
        /// <param name="key"></param>
        public abstract TValue LoadItem(TKey key);

        protected LazyObservableCollection(List<TKey> keys, List<TValue> initialValues = null, SessionAdvanced log = null) : base(initialValues)
        {
            this.m_keys = keys;
            this.m_log = log ?? LogSessions.Main;

            if (initialValues != null)
            {
                // Treats the initial values as already loaded for the first keys, so with 5
                // initial values loading resumes at key index 5.
                this.LoadedItemIndex = initialValues.Count - 1;
            }
        }

        public int LoadedItemIndex
        {
            get { return this.m_loadedItemIndex; }
            private set { this.m_loadedItemIndex = value; }
        }

        public async Task<int> LoadNextAsync(int count)
        {
            int result = 0;
            
            int i2 = 0;
            this.CancelLoadingRequested = false;
            // Stops when keys run out, count values have loaded, cancellation is requested, or,
            // with BreakOnFails, after 2 * count attempts; for example count 3 allows at most 6
            // attempts, so six failing keys in a row return 0.
            while (this.m_keys.Count > this.LoadedItemIndex + 1 && (result < count) && (!this.BreakOnFails || i2 < 2 * count) && !this.CancelLoadingRequested)
            {
                var value = await this.LoadNextAsync();
                if (value != null)
                {
                    result++;
                }
                i2++;
            }
            this.CancelLoadingRequested = false;
            return result;
        }

        public async Task<TValue> LoadNextAsync()
        {
            if (this.m_keys.Count > this.LoadedItemIndex + 1)
            {
                TValue handHistory = await Task<TValue>.Factory.StartNew(this.LoadNextItem);

                if (handHistory != null)
                {
                    Add(handHistory);
                }

                // Advances even when loading failed and returned null, so a failing key is skipped
                // rather than retried.
                ++LoadedItemIndex;
                return handHistory;
            }
            return default(TValue);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Rewinds the cursor so loading restarts from the first key once the collection is
            // emptied.
            this.LoadedItemIndex = -1;
        }

        private TValue LoadNextItem()
        {
            try
            {
                return this.LoadItem(this.m_keys[this.LoadedItemIndex + 1]);
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and turned into a default value, which the
                // callers count as a failed attempt.
                this.m_log?.LogExceptionUnique($"in {GetType().Name}.LoadNextAsync", ex, this.GetType().Name, Level.Warning);
                return default(TValue);
            }
        }
    }

    public partial class SyncObservableCollection<TIn, TOut> : System.Collections.ObjectModel.ObservableCollection<TOut>
    {
        public IConverter<TIn, TOut> Converter;
        
        private readonly System.Collections.ObjectModel.ObservableCollection<TIn> m_collection;

        private void NewItemsCollectionCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        this.Insert(e.NewStartingIndex + i, this.Converter.Convert((TIn)e.NewItems[i]));
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        // Removing at the same index on each pass works because later items shift
                        // down after every removal.
                        this.RemoveAt(e.OldStartingIndex);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    this.Clear();
                    if (e.NewItems != null)
                    {
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            this.Add(this.Converter.Convert((TIn)e.NewItems[i]));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
