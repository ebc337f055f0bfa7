/*
 * Turns a filter change into per-stat change notifications for expression stats that depend on the
 * changed filters.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using System;
using System.Linq;

namespace ZenreVex.DataView
{
    public partial class ExpressionStatChangedEventAggregator: PlayerDataEventAggregator
    {
        private static Repository<ExpressionStat> m_oExpressionStatRepository = Workflow.Get<Repository<ExpressionStat>>();

        private void OnPsdChanged(PsdChangedEventArgs e)
        {
            // Scans every stat in the shared repository; a stat matches if any of its expression's
            // filter ids is among the changed ones, and each match yields one OnDataChanged call.
            m_oExpressionStatRepository.ListObjects
                .Where(x => x.Expression.FiltersIds.Any(y => e.ChangedFiltersIds.Contains(y)))
                .ForEach(
                    x => OnDataChanged(
                      e.Player,
                      x.Id,
                      e.GameType));
        }
    }
}
