/*
 * Debounces search-text changes and, once typing pauses, scores the searchable items against the
 * text and publishes the hits. Each call to OnSearchedTextChanged lowercases the text, records it
 * as the latest, and starts its own 500 ms timer bound to a holder with that text. When a timer
 * fires, it stops and does work only if its text still equals the latest. The scoring pass sets
 * each item's hit flag and priority and caps hits at MaxResultsCount. It then recursively flags
 * folders that hold hits before raising SearchResultsUpdated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace ZenreVex.Common.SearchDialog
{
    public partial class SearchController : ISearchBoxObserver
    {
        public int MaxResultsCount { get; set; }
        
        #region events

        public event Action<List<ISearchableItem>> SearchResultsUpdated;

        #endregion

        #region private fields
        
        private readonly ISearchableItemsProvider _searchableItemsProvider;
        private readonly ISearchHitPolicy _searchHitPolicy;
        private readonly ISearchableFolder _searchableFolders;
        
        /// <summary>
        /// Latest lowercased text. Timers whose captured text differs from this are stale and do
        /// nothing.
        /// </summary>
        private string _searchedText;
        
        #endregion
        
        #region public methods

        public void OnSearchStarted()
        {
        }

        public void OnSearchCompleted()
        {
        }
        
        
        public void OnSearchedTextChanged(string searchedText)
        {
            // Each change gets its own holder, so earlier pending timers keep their own text for
            // the staleness comparison. Typing "ab" then "abc" within 500 ms leaves only the "abc"
            // timer doing work.
            var invocation = new InvocationColleting(this);
            
            invocation.searchedText = searchedText;
            invocation.searchedText = invocation.searchedText.ToLower();
            
            _searchedText = invocation.searchedText;

            invocation.timer = new DispatcherTimer();
            invocation.timer.Interval = TimeSpan.FromMilliseconds(500);
            invocation.timer.Start();
            invocation.timer.Tick += invocation.OnTimerTick;
        }
        #endregion

        #region private methods

        /// <summary>
        /// This is a post-order walk. Every child folder is visited with no early exit, so every
        /// folder's flag is refreshed. A folder is flagged if any descendant folder or any of its
        /// direct items hits.
        /// </summary>
        private bool FilterFolders(ISearchableFolder searchableFolder)
        {
            var hitsInFolders = false;
            foreach (var folder in searchableFolder.GetChildSearhableFolders())
            {
                if (FilterFolders(folder))
                {
                    hitsInFolders = true;
                }
            }
            searchableFolder.HasSearchHitedItems = hitsInFolders || searchableFolder.GetChildSearchableItems().Any(x => x.HitsSearchCriteria);
            return searchableFolder.HasSearchHitedItems;
        }
        #endregion

        #region Invocating

        private sealed class InvocationColleting
        {
            public string searchedText;
            public DispatcherTimer timer;

            public SearchController searchController;

            public InvocationColleting(SearchController searchController)
            {
                this.searchController = searchController;
            }
        
            public void OnTimerTick(object s, EventArgs e)
            {
                // Disabling the timer on its first tick makes each timer fire at most once.
                timer.IsEnabled = false;
                if (searchedText == searchController._searchedText)
                {
                    int allHitsCount = 0;
                    List<ISearchableItem> hitsList = new List<ISearchableItem>();

                    foreach (var searchableItem in searchController._searchableItemsProvider.GetSearchableItems())
                    {
                        // Once the cap is reached, the remaining items are reset without being
                        // scored. For example, with MaxResultsCount 2 and hits at the first and
                        // third items, the fourth item onward is marked a miss with priority
                        // int.MaxValue. A cap of 0 marks every item a miss.
                        if (allHitsCount >= searchController.MaxResultsCount)
                        {
                            searchableItem.HitsSearchCriteria = false;
                            searchableItem.SearchPriority = int.MaxValue;
                            continue;
                        }
                        
                        var searchPriority = searchController._searchHitPolicy.GetHitSearchedTextPriority(searchableItem.SearchableText, searchedText);
                        // A priority of int.MaxValue from the policy means the item does not
                        // match.
                        searchableItem.HitsSearchCriteria = (searchPriority != int.MaxValue);
                        searchableItem.SearchPriority = searchPriority;
                        
                        if (!searchableItem.HitsSearchCriteria)
                            continue;

                        allHitsCount++;
                        
                        hitsList.Add(searchableItem);
                    }

                    if (searchController._searchableFolders != null)
                        searchController.FilterFolders(searchController._searchableFolders);

                    // Hits are listed in provider order, not sorted by priority.
                    searchController.SearchResultsUpdated?.Invoke(hitsList);
                }
            }
        }

        #endregion

    }
    
}
