using Common;
using ZenreVex.Common;
using ZenreVex.Import;

namespace ZenreVex.Model
{
    public partial class FilterGroupProxyProvider
    {
        /// <summary>
        /// Proxies of filter groups, remade when the filter of a group is saved.
        /// </summary>
        public FilterGroupProxyProvider()
            : base(new FilterGroupProxyConverter())
        {
            Workflow.EventAggregator.GetEvent<MultiEntitySaved<Filter>>().Subscribe(OnFilterChanged);
        }
    }
}
