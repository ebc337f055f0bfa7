/*
 * Extension methods convert int filter or filter-group ids to their ushort short forms and back,
 * delegating to two repositories fetched once from Common.Workflow.
 */
using ZenreVex.Model;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    public static class IdExtentions
    {
        private readonly static FilterIdRepository filterIdRepo;
        private readonly static FilterGroupsIdRepository groupsIdRepo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static IdExtentions()
        {
            // The static constructor runs on first use of any method here, so both repositories
            // must already be obtainable from Workflow by then.
            filterIdRepo = global::Common.Workflow.Get<FilterIdRepository>();
            groupsIdRepo = global::Common.Workflow.Get<FilterGroupsIdRepository>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort GetFilterShortId(this int filterId)
        {
            return filterIdRepo.GetShort(filterId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort GetFilterGroupShortId(this int filterGroupId)
        {
            return groupsIdRepo.GetShort(filterGroupId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetFilterGroupLongId(this ushort filterGroupShortId)
        {
            // Group ids convert both ways, while filter ids here only go from int to short.
            return groupsIdRepo.GetLongId(filterGroupShortId);
        }
    }
}
