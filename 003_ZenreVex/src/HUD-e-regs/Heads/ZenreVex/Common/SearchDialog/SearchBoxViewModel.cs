/*
 * Tracks the text typed into a search box and turns its transitions into search start and
 * completion notifications. Setting SearchedText from blank to non-blank starts a search, and from
 * non-blank to blank completes it. Each start or completion goes to the observer and is mirrored
 * in IsSearching. Text changes reach the observer and SearchTextChanged subscribers only while
 * IsSearching is true, so the order of steps inside the setter decides which values get through.
 */
using System;
using Common;

namespace ZenreVex.Common.SearchDialog
{
    public partial class SearchBoxViewModel : ObservableObject
    {
        #region private fields
        
        private readonly ISearchBoxObserver _searchBoxObserver;

        /// <summary>
        /// Backing delegate for SearchTextChanged, invoked directly by OnSearchTextChanged.
        /// </summary>
        private Action<string> onSearchTextChanged;
        private string _watermark;

        private bool _isSearching;
        private string _searchedText;

        #endregion

        #region events

        public event Action<string> SearchTextChanged
        {
            add { onSearchTextChanged += value; }
            remove { onSearchTextChanged -= value; }
        }
        
        #endregion

        #region props

        public string Watermark
        {
            get { return _watermark; }
            set
            {
                _watermark = value;
                RaisePropertyChanged("Watermark");
            }
        }

        public bool IsSearching
        {
            get { return _isSearching; }
            set
            {
                _isSearching = value;
                RaisePropertyChanged("IsSearching");
            }
        }
        
        public string SearchedText
        {
            get { return _searchedText; }
            set
            {
                // These checks compare against the old value, so they must run before
                // _searchedText is overwritten; whitespace-only text counts as blank.
                if (string.IsNullOrWhiteSpace(_searchedText) && !string.IsNullOrWhiteSpace(value))
                    OnSearchStarted();
                else
                {
                    if (!string.IsNullOrWhiteSpace(_searchedText) && string.IsNullOrWhiteSpace(value))
                    {
                        OnSearchCompleted();
                    }
                }

                
                // This runs after the start/complete step. On "" → "a", IsSearching is already
                // true, so "a" is forwarded. On "a" → "", IsSearching is already false, so the
                // clearing is not forwarded.
                if (_searchedText != value)
                {
                    OnSearchTextChanged(value);
                }

                
                _searchedText = value;
                
                RaisePropertyChanged("SearchedText");
            }
        }
        #endregion

        #region private methods

        private void OnSearchStarted()
        {
            _searchBoxObserver.OnSearchStarted();
            IsSearching = true;
        }

        private void OnSearchCompleted()
        {
            _searchBoxObserver.OnSearchCompleted();
            IsSearching = false;
        }
        
        private void OnSearchTextChanged(string searchedText)
        {
            if (IsSearching)
            {
                _searchBoxObserver.OnSearchedTextChanged(searchedText);
                onSearchTextChanged(searchedText);
            }
        }
        #endregion
        
    }
}
