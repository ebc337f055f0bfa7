/*
 * Finds and deletes filters, expression stats and font, background and border templates that
 * nothing refers to. It gathers the ids used by the popups of every HudProfile and PopupProfile.
 * For filters, it also adds ids from expression stats and filter groups. Each repository's objects
 * outside that used set go through RemoveAndDeleteObject, and the number of successful removals is
 * returned. GetUnsedFilters and GetUnusedExpressionStats report the unused ids without deleting
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public class UnusedEntitiesHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveEntities<T>(IEnumerable<T> itemsToRemove) where T : MultiEntity
        {
            // Only removals where RemoveAndDeleteObject returns true are counted. For example,
            // three items returning true, false and true give 2.
            var mng = Workflow.Get<Repository<T>>();
            var count = 0;
            foreach (var item in itemsToRemove.NotNull())
                if (mng.RemoveAndDeleteObject(item)) count++;
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveEntities<T>(IEnumerable<T> allItems, Func<T, bool> toRemove) where T : MultiEntity
        {
            // The predicate is lazy and is evaluated once per item while RemoveEntities
            // enumerates.
            return RemoveEntities(allItems.Where(toRemove));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedEntities<T>(IEnumerable<int> usedItemsIds) where T : MultiEntity
        {
            // The ids are turned into entities and collected into a list, so the filter below
            // checks a fixed set.
            return RemoveUnusedEntities(usedItemsIds.GetEntities<T>().ToList());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedEntities<T>(List<T> usedItems) where T : MultiEntity
        {
            // ToList copies every repository object before any removal starts, so deleting items
            // does not change the sequence being filtered. An object is removed when the usedItems
            // list does not contain it.
            return RemoveEntities(Workflow.Get<Repository<T>>().ListObjects.ToList().Where(x => usedItems.Contains(x)==false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedFilters()
        {
            // Unlike the template methods, the used filter ids are first resolved to Filter
            // entities, because RemoveUnusedEntities compares entities rather than ids.
            return RemoveUnusedEntities<Filter>(GetUsedFilters().GetEntities<Filter>().ToList());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedExpressionStats()
        {
            // Each used id is resolved on its own with GetEntity, one entity per id.
            return RemoveUnusedEntities<ExpressionStat>(
                GetUsedExpressionStats().Select(x => x.GetEntity<ExpressionStat>()).ToList());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedFontTemplates()
        {
            return RemoveUnusedEntities<Template<FontOptions>>(GetUsedFontTemplates());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedBackgroundTemplates()
        {
            return RemoveUnusedEntities<Template<CellBackground>>(GetUsedBackgroundTemplates());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RemoveUnusedBorderTemplates()
        {
            return RemoveUnusedEntities<Template<BorderOptions>>(GetUsedBorderTemplates());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<int> GetUnsedFilters()
        {
            var usedFilters = GetUsedFilters().ToList();
            // usedFilters is built once here, but the returned query stays lazy. The repository is
            // read only when a caller enumerates the result.
            return Workflow.Get<Repository<Filter>>().ListObjects.Select(x => x.Id)
                .Where(x => usedFilters.Contains(x) == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<int> GetUnusedExpressionStats()
        {
            var usedStats = GetUsedExpressionStats();
            return Workflow.Get<Repository<ExpressionStat>>().ListObjects.Select(x => x.Id)
                .Where(x => usedStats.Contains(x) == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetUsedFilters()
        {
            // The used filter set joins four sources: filters that each expression stat imports,
            // filters and their dependencies in HudProfile popups, the same in PopupProfile
            // popups, and the FilterId of every filter group.
            return Workflow.GetOrThrow<Repository<ExpressionStat>>().ListObjects.SelectMany(x => x.GetFiltersToImport(true))
                .Union(Workflow.Get<Repository<HudProfile>>().ListObjects.SelectMany(x => x.Popup.GetAllFiltersWithDependancies().Select(y => y.Id)))
                .Union(Workflow.Get<Repository<PopupProfile>>().ListObjects.SelectMany(x => x.Popup.GetAllFiltersWithDependancies().Select(y => y.Id)))
                .Union(Workflow.Get<Repository<FilterGroup>>().ListObjects.Select(x => x.FilterId))
                .Distinct();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetUsedExpressionStats()
        {
            return GetAllUsedEntities(x=>x.GetAllExpressionStatsIds());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetUsedFontTemplates()
        {
            return GetAllUsedEntities(x => x.GetAllFontTemplatesIds());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetUsedBackgroundTemplates()
        {
            // GetAllBackgroundTemplatesIds is read as a property here, while the font and stat
            // variants are method calls.
            return GetAllUsedEntities(x => x.GetAllBackgroundTemplatesIds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetUsedBorderTemplates()
        {
            return GetAllUsedEntities(x => x.GetAllBorderTemplatesIds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetAllUsedEntities(Func<Popup, IEnumerable<int>> getIds)
        {
            // getIds is applied to the Popup of both HudProfile and PopupProfile objects, and the
            // two id sequences are merged with Union. NotEqual(0) is applied before Distinct.
            return Workflow.Get<Repository<HudProfile>>().ListObjects.SelectMany(x=>getIds(x.Popup))
                .Union(Workflow.Get<Repository<PopupProfile>>().ListObjects.SelectMany(x => getIds(x.Popup))).NotEqual(0).Distinct();
        }
    }
}
