namespace ZenreVex.Common.SearchDialog
{
    public partial class SearchBoxViewModel
    {
        public SearchBoxViewModel(ISearchBoxObserver searchBoxObserver)
        {
            _searchBoxObserver = searchBoxObserver;
            onSearchTextChanged = delegate { };
        }
    }
}
