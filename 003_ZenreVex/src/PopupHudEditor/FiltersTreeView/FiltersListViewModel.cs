/*
 * Adds a filter to the list by letting the user pick one in a search dialog; a null result from
 * the dialog adds nothing.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor 
{
    public partial class FiltersListViewModel : ListViewModel<Filter, MultiEntityViewModel<Filter>> 
    {
        public override void OnAddNewItemExecute() 
        {
            var newFilter = SearchMultiEntityDialogService.ShowSearchDialog<Filter>();
            if (newFilter != null)
            {
                this.AddItem(new MultiEntityViewModel<Filter>(newFilter));
            }
        }
    }
}
