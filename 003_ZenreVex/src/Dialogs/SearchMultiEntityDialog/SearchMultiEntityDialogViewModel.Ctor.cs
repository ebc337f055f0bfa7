using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common.SearchDialog;

namespace ZenreVex.Common
{
    public partial class SearchMultiEntityDialogViewModel<T>
    {
        public SearchMultiEntityDialogViewModel(string watermark, bool showItems)
        {
            Watermark = watermark;
            ShowItems = showItems;

            Items = Workflow.Get<Repository<T>>().ListObjects.Select(x => new MultiEntityViewModel<T>(x)).ToObservableCollection();
            ItemsToSearch = Items;
            SearchResults = new ObservableCollection<MultiEntityViewModel<T>>();

            searchController = new SearchController(this, new SearchHitPolicyWordByWord(), null, 300);
            searchController.SearchResultsUpdated += FilteredResults;

            SearchBox = new SearchBoxViewModel(searchController);
            SearchBox.SearchTextChanged += SearchBoxOnOnTextChanged;
        }
    }
}
