/*
 * Adding a group first runs the range editor on a fresh PreflopRangeGroup, then puts its name into
 * edit mode and appends it, even when the dialog returned no range.
 */
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{

    public partial class PreflopRangeGroupsListViewModel : ListViewModel<PreflopRangeGroup, PreflopRangeGroupViewModel>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAddNewItemExecute()
        {
            PreflopRangeGroupViewModel item;
            item = new PreflopRangeGroupViewModel(new PreflopRangeGroup());
            item.EditRangeCommand.Execute(null);
            item.IsNameInEditMode = true;
            AddItem(item);
        }
    }
}
