/*
 * Merges duplicate filters. Filters that share a name, or that pass Alternative against a group's
 * first filter, form a group, and every reference to the later members is pointed at the first.
 * ReplaceSimilarFilters drives this: ReplaceFilter updates HUD and popup profiles and expression
 * stats and saves them, and only then are the replaced filters removed and deleted from the filter
 * repository.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model.Helpers
{
    public class SimilarStatsHelper
    {
        public static int ReplaceSimilarFilters()
        {
            int replacedFiltersCount = 0;

            // ToList finishes grouping over the whole filter list before any filter is removed
            // below.
            foreach (var similarFilters in FindSimilarFilters().ToList())
            {
                Filter baseFilter = similarFilters[0];
                // Every group holds at least two filters, so at least one is replaced and the
                // first one stays.
                var filtersToReplace = similarFilters.GetRange(1, similarFilters.Count - 1).ToList();

                ReplaceFilter(baseFilter.Id, new HashSet<int>(filtersToReplace.Select(x => x.Id)));

                Repository<Filter> rep = global::Common.Workflow.Get<Repository<Filter>>();

                {
                    filtersToReplace.ForEach(x => rep.RemoveAndDeleteObject(x));
                }
                // Counts removed filters, not groups: groups of three and two give 2 + 1 = 3.
                replacedFiltersCount += filtersToReplace.Count;

            }

            return replacedFiltersCount;
        }

        /// <summary>
        /// Filter containers and cells reached through the popups of both profile repositories are
        /// pointed at baseFilterId; Union drops equal items, so one that appears in both sequences
        /// is handled once.
        /// </summary>
        public static void ReplaceFilter(int baseFilterId, HashSet<int> filtersToReplaceIds)
        {
            //Filter containers
            global::Common.Workflow.Get<Repository<HudProfile>>().ListObjects
                .SelectMany(x => x.Popup.GetAllFilterContainers()).Union(global::Common.Workflow.Get<Repository<PopupProfile>>().ListObjects
                .SelectMany(x => x.Popup.GetAllFilterContainers()))
                .Where(g => filtersToReplaceIds.Contains(g.FilterId))
                .ForEach(g => g.FilterId = baseFilterId);

            //Popups
            global::Common.Workflow.Get<Repository<HudProfile>>().ListObjects
                .Select(x => x.Popup).Union(global::Common.Workflow.Get<Repository<PopupProfile>>().ListObjects
                .Select(x => x.Popup))
                .SelectMany(x => x.GetAllCells())
                .Where(cell => cell.ContainsValidFilter && filtersToReplaceIds.Contains(cell.ContentFilterId.Value))
                .ForEach(cell => cell.SetFilter(baseFilterId));

            // Every HUD and popup profile is saved, whether or not it changed.
            global::Common.Workflow.Get<Repository<HudProfile>>().ListObjects.ForEach(x => x.SaveEntity());
            global::Common.Workflow.Get<Repository<PopupProfile>>().ListObjects.ForEach(x => x.SaveEntity());

            foreach (ExpressionStat item in global::Common.Workflow.Get<Repository<ExpressionStat>>().ListObjects)
            {
                StatisticalExpression exp = item.Expression;
                // Expressions with no filter id list are skipped, and an expression is saved only
                // if one of its ids was replaced.
                if (exp.FiltersIds != null)
                {
                    bool expressionIsUpdated = false;
                    for (int i = 0; i < exp.FiltersIds.Count; i++)
                    {
                        if (filtersToReplaceIds.Contains(exp.FiltersIds[i]))
                        {
                            expressionIsUpdated = true;
                            exp.ReplaceFilter(baseFilterId, exp.FiltersIds[i]);
                        }
                    }

                    if (expressionIsUpdated)
                    {
                        item.SaveEntity();
                    }
                }
            }
        }

        public static IEnumerable<List<Filter>> FindSimilarFilters()
        {
            var filters = global::Common.Workflow.Get<Repository<Filter>>().ListObjects;
            var groupedFilterIds = new HashSet<int>();

            // Each filter not yet grouped collects the later ungrouped filters that share its name
            // or pass its Alternative check. Matches are tested only against filters[i], so for [A
            // named X, B named Y, C named X] the group is {A, C} and B waits for a later round.
            for (int i = 0; i < filters.Count; i++)
            {
                if (groupedFilterIds.Contains(filters[i].Id))
                    continue;
                List<Filter> similarFilters = new List<Filter> { filters[i] };
                for (int j = i + 1; j < filters.Count; j++)
                {
                    var otherFilter = filters[j];
                    if (groupedFilterIds.Contains(otherFilter.Id))
                        continue;

                    if (filters[i].Name == otherFilter.Name)
                    {
                        similarFilters.Add(otherFilter);
                        continue;
                    }

                    if (filters[i].Alternative(otherFilter))
                    {
                        similarFilters.Add(otherFilter);
                    }
                }

                // A filter with no match forms no group; grouped ids are recorded so later rounds
                // skip them.
                if (similarFilters.Count > 1)
                {
                    similarFilters.ForEach(x => groupedFilterIds.Add(x.Id));
                    yield return similarFilters;
                }
            }
        }
    }
}
