/*
 * Adds display filter ids and their proxies to PopupProxy, and resolves a filter id to its proxy
 * through the provider.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class PopupProxy
    {
        public List<int> DisplayFiltersIds;
        public List<FilterCheckProxy> DisplayFiltersProxies;
        /// <summary>
        /// Readonly, so it can be set only at construction.
        /// </summary>
        readonly FilterCheckProxyProvider filterCheckProxyProvider;

        [MethodImpl(MethodImplOptions.NoInlining)]
        FilterCheckProxy GetFilterCheckProxy(int arg)
        {
            return filterCheckProxyProvider.GetProxy(arg);
        }
    }

}
