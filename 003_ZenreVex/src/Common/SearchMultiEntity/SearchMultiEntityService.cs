/*
 * Searches by opening the multi-entity search dialog for T and returning its result.
 */
using ZenreVex.Common;

namespace ZenreVex.Common
{
    public class SearchMultiEntityService<T> : ISearchEntityService<T> where T : MultiEntity
    {
        public T Search()
        {
            return  SearchMultiEntityDialogService.ShowSearchDialog<T>();
        }
    }
}
