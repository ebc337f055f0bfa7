using Common;

namespace ZenreVex.Config
{
    public partial class FiltersMaintainaceViewModel
    {
        /// <summary>The maintenance page's filters: their counts (made when the page loads) and the deletion of the unused ones.</summary>
        public FiltersMaintainaceViewModel()
        {
            DeleteUnusedFilters = new RelayCommand(DeleteUnusedFiltersExecute, CanExecuteDeleteUnusedFilters);
        }
    }
}
