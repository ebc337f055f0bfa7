namespace ZenreVex.Common.SearchDialog
{
    public partial class SearchController
    {
        public SearchController(ISearchableItemsProvider searchableItemsProvider, ISearchHitPolicy searchHitPolicy, ISearchableFolder searchableFolders, int maxResultsCount)
        {
            _searchableItemsProvider = searchableItemsProvider;
            _searchHitPolicy = searchHitPolicy;
            _searchableFolders = searchableFolders;
            MaxResultsCount = maxResultsCount;
        }
    }
}
