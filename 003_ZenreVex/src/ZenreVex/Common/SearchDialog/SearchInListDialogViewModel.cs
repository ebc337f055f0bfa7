/*
 * Runs a generic pick-one-item dialog. The constructor wires a search box and a SearchController,
 * with this view model as the source of searchable items, and replaces SearchResults whenever the
 * controller reports results. Arrow-key handlers move SelectedItem through whichever collection is
 * active, SearchResults while searching and Items otherwise. The OK and Cancel commands raise
 * DialogSuccess or DialogCanceled, and DialogResult returns whatever SelectedItem holds at that
 * point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Common.SearchDialog;

namespace ZenreVex.Common.SearchDialog
{
    // Модель представления диалога поиска в списке
    public class SearchInListDialogViewModel<T> : ObservableObject, ISearchableItemsProvider, IKeyUpDownObserver, IDialogViewModel<T> where T : ISearchableItem
    {
        public bool ShowItems { get; set; }

        public SearchInListDialogViewModel(string watermark, IEnumerable<T> itemsToSeach, bool showItems = false)
        {
            ShowItems = showItems;

            // Items is assigned before the controller is created and handed this as its provider,
            // so GetSearchableItems has a collection to read.
            Items = itemsToSeach.ToObservableCollection();
            // The controller is kept in a field as well, so its SearchResultsUpdated event can be
            // subscribed below.
            SearchBox = new SearchBoxViewModel(_searchController = new SearchController(this, new SearchHitPolicyWordByWord(), null, 300));
            SearchBox.SearchTextChanged += OnSearchTextChanged;
            SearchBox.Watermark = watermark;
            _searchController.SearchResultsUpdated += this.OnSearchResultsUpdated;
        }

        public SearchBoxViewModel SearchBox
        {
            get { return _searchBox; }
            set
            {
                _searchBox = value;
                RaisePropertyChanged("SearchBox");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<T> Items
        {
            get { return _allItems; }
            set
            {
                _allItems = value;
                RaisePropertyChanged("Items");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<T> SearchResults
        {
            get { return _searchResults; }
            set
            {
                _searchResults = value;
                RaisePropertyChanged("SearchResults");
            }
        }

        public T SelectedItem
        {
            get { return _selectedItem; }
            set
            { _selectedItem = value; RaisePropertyChanged("SelectedItem"); }
        }

        // Обработка нажатия клавиши "Стрелка вниз" в текстбоксе
        public void OnKeyArrowDownDown()
        {
            if (SelectedItem == null)
                return;

            var currentCollection
                = SearchBox.IsSearching ? SearchResults : Items;

            // IndexOf returns -1 when the selection is missing from the active collection, for
            // example an item from Items that is not among the current SearchResults; the key
            // press is then ignored.
            int selectedItemIndex = currentCollection.IndexOf(SelectedItem);

            if (selectedItemIndex == -1)
                return;

            // Moves to the nearest later item whose HitsSearchCriteria is true. For example, with
            // [A hit, B miss, C hit] and A selected, the selection goes to C. If no later item
            // hits, the selection stays where it is.
            for (int i = selectedItemIndex + 1; i < currentCollection.Count; ++i)
            {
                var iterationItem = currentCollection[i];

                if (iterationItem.HitsSearchCriteria)
                {
                    SelectedItem = currentCollection[i];
                    break;
                }
            }
        }

        // Обработка нажатия клавиши "Стрелка вверх" в текстбоксе
        public void OnKeyArrowUpDown()
        {
            var currentCollection
                = SearchBox.IsSearching ? SearchResults : Items;

            if (SelectedItem == null)
                return;

            var selectedItemIndex = currentCollection.IndexOf(SelectedItem);

            if (selectedItemIndex == -1)
                return;

            // Mirrors the down-arrow scan, walking toward index 0 and skipping items that do not
            // hit. When nothing earlier hits, the selection is unchanged.
            for (int i = selectedItemIndex - 1; i >= 0; --i)
            {
                var iterationItem = currentCollection[i];

                if (iterationItem.HitsSearchCriteria)
                {
                    SelectedItem = currentCollection[i];
                    break;
                }
            }
        }

        public ICommand CancelCommand
        {
            // A new RelayCommand is built on every read of the property.
            get { return new RelayCommand(OnCancel); }
        }

        public ICommand OkCommand
        {
            // OK is enabled only while CanClose reports a non-null selection.
            get { return new RelayCommand(OnSuccess, CanClose); }
        }

        private void OnSearchTextChanged(string searchText)
        {
            // Keeps the current selection if it still matches. Otherwise it picks the first
            // matching item in Items order, or default(T) if none match.
            if (SelectedItem == null || !SelectedItem.HitsSearchCriteria)
                SelectedItem = Items.FirstOrDefault(x => x.HitsSearchCriteria);
        }

        public event Action DialogSuccess;
        public event Action DialogCanceled;

        public T DialogResult
        {
            get { return SelectedItem; }
        }

        public IEnumerable<ISearchableItem> GetSearchableItems()
        {
            return Items.Select(x => (ISearchableItem) x);
        }

        private void OnSearchResultsUpdated(List<ISearchableItem> x)
        {
            // Replaces the whole SearchResults collection rather than editing it, and casts each
            // result back to T.
            SearchResults = x.Select(y => (T)y).ToObservableCollection();
        }

        private void OnCancel()
        {
            DialogCanceled();
        }

        private void OnSuccess()
        {
            DialogSuccess();
        }

        private bool CanClose()
        {
            return SelectedItem != null;
        }

        private SearchController _searchController;
        private SearchBoxViewModel _searchBox;
        private System.Collections.ObjectModel.ObservableCollection<T> _allItems;
        private System.Collections.ObjectModel.ObservableCollection<T> _searchResults;
        private T _selectedItem;
    }
}
