/*
 * View model for a dialog that picks one MultiEntity from a searchable list. It hands
 * ItemsToSearch to a searcher and keeps Items and SearchResults as the shown lists, tracking a
 * single SelectedItem across them. Arrow-key callbacks from the view step SelectedItem through
 * whichever list is active, skipping entries whose HitsSearchCriteria is false. OkCommand and
 * CancelCommand only raise DialogSuccess or DialogCanceled. DialogResult then yields the model
 * behind SelectedItem, or null when nothing is selected.
 */
using Common;
using ZenreVex.Common.SearchDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public partial class SearchMultiEntityDialogViewModel<T> : ObservableObject, ISearchableItemsProvider, IKeyUpDownObserver, IDialogViewModel<T> where T : MultiEntity
    {
        private bool showItems;

        private ObservableCollection<MultiEntityViewModel<T>> itemsToSearch;

        private SearchController searchController;

        private SearchBoxViewModel searchBox;

        private ObservableCollection<MultiEntityViewModel<T>> items;

        private ObservableCollection<MultiEntityViewModel<T>> searchResults;

        private MultiEntityViewModel<T> selectedItem;

        private string watermark;

        /// <summary>
        /// Unlike Items and SelectedItem, the ShowItems, ItemsToSearch and Watermark setters raise
        /// no PropertyChanged.
        /// </summary>
        public bool ShowItems
        {
            get => showItems;
            set => showItems = value;
        }

        public ObservableCollection<MultiEntityViewModel<T>> ItemsToSearch
        {
            get => itemsToSearch;
            set => itemsToSearch = value;
        }

        /// <summary>
        /// The current selection is kept while it still matches the search; otherwise the first
        /// matching entry of Items is selected, or null if none matches. For example, with Items A
        /// (miss), B (miss), C (hit) and B selected, C becomes selected.
        /// </summary>
        private void SearchBoxOnOnTextChanged(string x)
        {
            if(this.SelectedItem == null || !this.SelectedItem.HitsSearchCriteria)
            {
                this.SelectedItem = Enumerable.FirstOrDefault(this.Items, x2 => x2.HitsSearchCriteria);
            }
        }

        public SearchBoxViewModel SearchBox
        {
            get => searchBox;
            set
            {
                searchBox = value;
                this.RaisePropertyChanged(nameof(SearchBox));
            }
        }

        public ObservableCollection<MultiEntityViewModel<T>> Items
        {
            get => items;
            set
            {
                items = value;
                this.RaisePropertyChanged(nameof(Items));
            }
        }

        public ObservableCollection<MultiEntityViewModel<T>> SearchResults
        {
            get => searchResults;
            set
            {
                searchResults = value;
                this.RaisePropertyChanged(nameof(SearchResults));
            }
        }

        public MultiEntityViewModel<T> SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                this.RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public string Watermark
        {
            get => watermark;
            set => watermark = value;
        }

        public IEnumerable<ISearchableItem> GetSearchableItems()
        {
            // The searcher is given ItemsToSearch, not Items, and receives null if ItemsToSearch
            // was never set.
            return ItemsToSearch;
        }

        public void OnKeyArrowDownDown()
        {
            // During a search the step walks SearchResults, otherwise Items. The selected item
            // must be in that list, or nothing changes.
            ObservableCollection<MultiEntityViewModel<T>> observableCollection = this.SearchBox.IsSearching ? this.SearchResults : this.Items;
            if(SelectedItem == null)
            {
                return;
            }

            int index = observableCollection.IndexOf(this.SelectedItem);
            if(index == -1)
            {
                return;
            }

            // Scans forward for the next matching entry and stops at the end without wrapping. For
            // example, from index 2 in five entries where entry 3 misses and entry 4 hits, entry 4
            // is selected.
            for(int num = index + 1; num < observableCollection.Count; num++)
            {
                if(observableCollection[num].HitsSearchCriteria)
                {
                    this.SelectedItem = observableCollection[num];
                    return;
                }
            }
        }

        public void OnKeyArrowUpDown()
        {
            ObservableCollection<MultiEntityViewModel<T>> observableCollection = (!this.SearchBox.IsSearching) ? this.Items : this.SearchResults;
            if(SelectedItem == null)
            {
                return;
            }

            int index = observableCollection.IndexOf(this.SelectedItem);
            if(index == -1)
            {
                return;
            }

            // Mirrors the downward scan: it walks back toward index 0 and leaves the selection
            // unchanged if no earlier entry matches.
            for(int num = index - 1; num >= 0; num--)
            {
                if(observableCollection[num].HitsSearchCriteria)
                {
                    this.SelectedItem = observableCollection[num];
                    return;
                }
            }
        }

        /// <summary>
        /// Each read of the property builds a new command object.
        /// </summary>
        public ICommand CancelCommand => new RelayCommand(() => this.DialogCanceled());

        /// <summary>
        /// The command can execute only while an item is selected, so OK stays disabled with no
        /// selection.
        /// </summary>
        public ICommand OkCommand => new RelayCommand(() => this.DialogSuccess(), () => SelectedItem != null);

        public event Action DialogSuccess;

        public event Action DialogCanceled;

        /// <summary>
        /// Unwraps the selected view model to its model; default(T) is null here because T is
        /// constrained to the MultiEntity class.
        /// </summary>
        public T DialogResult
        {
            get
            {
                if(SelectedItem != null)
                {
                    return SelectedItem.GetModel();
                }

                return default(T);
            }
        }

        private void FilteredResults(List<ISearchableItem> x)
        {
            // Replaces SearchResults with a new collection of the hits, which raises
            // PropertyChanged. The Cast throws if any hit is not a MultiEntityViewModel<T>.
            this.SearchResults = x.Cast<MultiEntityViewModel<T>>().ToObservableCollection();
        }
    }
}
