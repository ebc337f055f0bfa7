/*
 * Builds and inspects statistics defined by a StatisticalExpression, which is the only serialized
 * field. The static Create methods each start a fresh ExpressionBuilder. Create and Clone return
 * that builder so the caller can keep configuring it, while the other factories finish with
 * BuildStat and return a ready stat. The instance methods read the filter ids held by the
 * expression: GetFiltersToImport returns them for import, and the Depends methods resolve them to
 * filters to test what those filters rely on.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class ExpressionStat : MultiEntity, IHasFiltersToImport
    {
        [ProtoMember(1)]
        public StatisticalExpression Expression;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpressionBuilder Create(string name = null)
        {
            return new ExpressionBuilder().Name(name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpressionStat CreateWonPercent(string filterName)
        {
            return new ExpressionBuilder().WonPercent(filterName).BuildStat();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpressionStat CreateWonPercent(Filter filter)
        {
            return new ExpressionBuilder().WonPercent(filter).BuildStat();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpressionStat CreateCasesDividedByOpps(string name, string filterName1, string filterName2)
        {
            // Both filter names are resolved through the Filter repository taken from Workflow
            // before the builder runs, so a name that cannot be found stops the call before any
            // stat is built.
            return new ExpressionBuilder().CasesDividedByOpps(global::Common.Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterName1), global::Common.Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterName2)).
                Name(name).BuildStat();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpressionStat CreateCasesDividedByOpps(string name, Filter filter1, Filter filter2)
        {
            return new ExpressionBuilder().CasesDividedByOpps(filter1, filter2).
                Name(name).BuildStat();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpressionBuilder Clone(ExpressionStat stat)
        {
            // Returns a builder rather than a stat, so the copy can be changed before BuildStat is
            // called.
            return ExpressionBuilder.Clone(stat);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            return Expression.FiltersIds;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DependsOnBoard()
        {
            // Any yields false when the expression has no filter ids or when none of the resolved
            // filters depends on the board; null entries from the lookup are skipped by NotNull
            // first.
            return Expression.FiltersIds.GetFilters().NotNull().Any(x => x.DependsOnBoard());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DependsOnHoleCardsPs()
        {
            // Applies the same rule as DependsOnBoard, but tests each filter's
            // DependsOnHoleCardsPs.
            return Expression.FiltersIds.GetFilters().NotNull().Any(x => x.DependsOnHoleCardsPs());
        }
    }
}
