/*
 * Feeds a list of hands to a view a few at a time. The hand ids are kept in order, and each
 * GetNextHand call takes the next index under a lock and loads that hand from the database
 * provider on a worker task. OnLoaded starts LoadFirstHands, which adds up to 30 hands when Hands
 * is empty. OnVerticalScroll adds up to 10 more each time the view is scrolled within 10 units of
 * its bottom. The loadingFirst and loadInProc flags stop a batch from starting again while one is
 * still awaiting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    [Obsolete]
    public class DelayedLoadingHandsViewModel : ObservableObject, IVerticalScrollingObserver, ILoadedObserver
    {
        public const int FIRST_LOAD_CHUNK = 30;
        private readonly List<int> handsIds;
        private ObservableCollection<Hand> handsCollection;
        /// <summary>
        /// Index into handsIds of the last hand taken. It starts at -1 so the first call takes
        /// index 0, and indexLock guards it because both batch loops share it.
        /// </summary>
        public int LastLoadedHandIndex;
        private bool loadInProc;
        private readonly object indexLock = new object();

        private bool loadingFirst;


        public DelayedLoadingHandsViewModel(List<int> handsIds, List<Hand> initialHands = null)
        {
            LastLoadedHandIndex = -1;
            this.handsIds = handsIds;
            Hands = new DelayedLoadingHandsCollection(handsIds, initialHands);
        }

        public ObservableCollection<Hand> Hands
        {
            get => handsCollection;
            set
            {
                handsCollection = value;
                RaisePropertyChanged("Hands");
            }
        }

        public virtual async void LoadFirstHands()
        {
            // Load some hands if was not loaded
            if (loadingFirst)
                return;
            loadingFirst = true;
            if (Hands.Count == 0)
            {
                // Each pass takes one index, so a batch of 30 can add fewer hands when some ids
                // fail or the list runs out.
                for (var i = 0; i < FIRST_LOAD_CHUNK; i++)
                    try
                    {
                        var hand = await GetNextHandAsync();
                        if (hand != null)
                            Hands.Add(hand);
                    }
                    catch (HandProcessingException)
                    {
                    }
                    catch (HandParsingException)
                    {
                    }
            }

            loadingFirst = false;
        }

        public async Task<Hand> GetNextHandAsync()
        {
            return await Task.Factory.StartNew(GetNextHand);
        }

        protected virtual Hand GetNextHand()
        {
            int index;
            lock (indexLock)
            {
                // Returns null once every id has been taken. For example, with 5 ids and
                // LastLoadedHandIndex at 4, 4 + 1 >= 5 ends the load.
                if (LastLoadedHandIndex + 1 >= handsIds.Count)
                    return null;
                index = ++LastLoadedHandIndex;
            }

                try
                {
                    return HandsFromDatabaseProvider.GetHand(handsIds[index]);
                }
                catch (Exception e)
                {
                    // A failed read is logged and returned as null, so the loop skips that slot
                    // and keeps going.
                    LogSessions.Main.LogExceptionUnique("in DelayedLoadingHandsViewModel.GetNextHand", e, null, Level.Warning);
                    return null;
                }
        }

        // Load next hands if need
        public async void OnVerticalScroll(double extentheight, double verticalOffset, double viewportHeight)
        {
            if (loadInProc)
                return;
            // Near-bottom test: with an extent of 1000 and a viewport of 300, any offset of 690 or
            // more starts a batch of up to 10.
            if (verticalOffset + viewportHeight >= extentheight - 10)
            {
                loadInProc = true;
                for (var i = 0; i < 10; i++)
                    try
                    {
                        var hand = await GetNextHandAsync();
                        if (hand != null)
                            Hands.Add(hand);
                    }
                    catch (HandProcessingException)
                    {
                    }
                    catch (HandParsingException)
                    {
                    }

                loadInProc = false;
            }
        }

        /// <summary>
        /// Some init actions after window loading
        /// </summary>
        public void OnLoaded()
        {
            LoadFirstHands();
        }
    }
}
