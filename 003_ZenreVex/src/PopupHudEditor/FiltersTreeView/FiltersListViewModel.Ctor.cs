using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class FiltersListViewModel
    {
        /// <summary>The filters a display condition includes or excludes; the user adds them through the search dialog.</summary>
        public FiltersListViewModel(List<Filter> filters)
            : base(filters, null, x => new MultiEntityViewModel<Filter>(x))
        {
        }
    }
}
