using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Threading;
using ZenreVex.Common.Infrastructure;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using System.Threading.Tasks;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Observable collection that raises CollectionChanged on the dispatcher thread of each subscriber.
    /// </summary>
    public partial class ThreadSafeObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// A private event that keeps track of CollectionChanged subscribers.
        /// **Note: this event should be used privately**
        /// </summary>
        private event NotifyCollectionChangedEventHandler eventCollectionChanged;
    
        /// <summary>
        /// New Event that overrides the built in event CollectionChanged for collections.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            // By default, an event like this is not thread save
            // In order to fix this we handle the subscribing and un-subscribing
            // to the event with a thread-safe method that prevents conflicts when multiple threads
            // try to change the local event eventCollectionChanged.
            add
            {
                NotifyCollectionChangedEventHandler newHandler;
                NotifyCollectionChangedEventHandler originalHandler;

                do
                {
                    originalHandler = eventCollectionChanged;
                    newHandler = (NotifyCollectionChangedEventHandler)Delegate.Combine(originalHandler, value);
                }
                while (Interlocked.CompareExchange(ref eventCollectionChanged, newHandler, originalHandler) != originalHandler);
            }
            remove
            {
                NotifyCollectionChangedEventHandler newHandler;
                NotifyCollectionChangedEventHandler originalHandler;

                do
                {
                    originalHandler = eventCollectionChanged;
                    newHandler = (NotifyCollectionChangedEventHandler)Delegate.Remove(originalHandler, value);
                }
                while (Interlocked.CompareExchange(ref eventCollectionChanged, newHandler, originalHandler) != originalHandler);
            }
        }

        protected override void
        OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (eventCollectionChanged != null)
            {
				Delegate[] subCriptionList = eventCollectionChanged.GetInvocationList();

				if (subCriptionList != null)
				{
					foreach (Delegate del in subCriptionList)
					{
						NotifyCollectionChangedEventHandler nh = (NotifyCollectionChangedEventHandler)del;


						DispatcherObject dispatcherObject = nh.Target as DispatcherObject;
						if (dispatcherObject != null)
						{
							var dispatcher = dispatcherObject.Dispatcher;
							if (dispatcher != null && !dispatcher.CheckAccess())
							{
								//This invokes the handler on the target dispatcher thread
								//instead of the calling thread and does not wait for the operation to complete before returning.
								//BeginInvoke is used for speed
								dispatcher.BeginInvoke(DispatcherPriority.Normal,
									new Action(() => nh(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset))));
								continue;
							}
						}
						nh(this, e);
					}
				}
			}
        }
    }

    public partial class HandsLazyObservableCollection : LazyObservableCollection<int, Hand>
    {
        public override Hand LoadItem(int handId)
        {
            return HandsFromDatabaseProvider.GetHand(handId);
        }
    }

    /// <summary>
    /// Observable collection that have code for asynchronous adding items.
    /// </summary>
    [Obsolete]
    public class DelayedLoadingHandsCollection : ThreadSafeObservableCollection<Hand>
	{
		readonly List<int> handsIds;


		public DelayedLoadingHandsCollection(List<int> handsIds, List<Hand> initialHands = null) : base(initialHands)
		{
			this.handsIds = handsIds;
		}

		int loadedHandIndex;

		public int LoadedHandIndex
		{
			get => loadedHandIndex;
			private set => loadedHandIndex = value;
		}

        /// <summary>
        /// Creates new task that loads one hand. PropertyChanged event is invoked to called UI fields updating.
        /// This logic used for displaying data gradually with smoothing showing effect.
        /// </summary>
        public async virtual void LoadNextHandAsync()
		{
			if (handsIds.Count <= LoadedHandIndex + 1)
				return;

			var hand = await Task.Factory.StartNew(LoadNextHand);

			Add(hand);

			LoadedHandIndex++;
		}

		/// <summary>
		/// This method is created to avoid problems with returning value from async methods. 
		/// </summary>
		private Hand LoadNextHand()
		{
			return HandsFromDatabaseProvider.GetHand(handsIds[LoadedHandIndex + 1]);
		}
	}
}
