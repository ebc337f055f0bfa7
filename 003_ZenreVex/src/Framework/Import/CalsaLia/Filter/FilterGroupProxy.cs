/*
 * When a filter changes, refreshes each filter-group proxy whose group points at that filter by
 * storing a fresh conversion of the group.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Import;

namespace ZenreVex.Model
{
    public partial class FilterGroupProxyProvider: MultiEntityProxyProvider<FilterGroup, FilterGroupProxy>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFilterChanged(Filter filter)
        {
            lock (LockObject)
            {
                // Entries whose group entity is null compare as null and are skipped.
                foreach (var kvp in Proxies.Where(x => x.Key.GetEntity<FilterGroup>()?.FilterId == filter.Id))
                    kvp.Value.Value = Converter.Convert(kvp.Key.GetEntity<FilterGroup>());
            }
        }
    }
}
