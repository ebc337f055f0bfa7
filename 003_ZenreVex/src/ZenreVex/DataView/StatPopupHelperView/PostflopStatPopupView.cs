/*
 * Builds the postflop sections of a stat popup as WPF elements appended to this view.
 * AddBetSizingStats and AddBoardStats each add a header and a five-column grid with one row per
 * filter entry that has cases. Each row holds a title, a value whose hover opens a postflop
 * diagram popup, an inline diagram from CreateDiagramView and, when present, next-action
 * breakdowns. Filter, Data and Context supply the option lists, statistics and display flags.
 * FillActionProfitGrid separately lays out action-profit values for strong and weak filter groups
 * in two columns of a caller-supplied grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PostflopStatPopupView : StatPopupView
    {
        /// <summary>
        /// Static and shared by every instance; used only for the separators between bet sizing
        /// rows.
        /// </summary>
        public static Brush SeparatorBrush = "#26ffffff".ToBrush();

        /// <summary>
        /// Passed unchanged to every hover diagram popup this view creates.
        /// </summary>
        private readonly int popupLevel;

        /// <summary>
        /// Invokes the data-proxy factory before the grid factory, each exactly once, then fills
        /// the grid it got.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Grid BuildActionProfitGrid(List<FilterGroup> postflopGroups, Func<PostflopDiagramDataProxy> getDataProxy, Func<Grid> getGridFunc, int startRow = 0)
        {
            return FillActionProfitGrid(postflopGroups, getDataProxy.Invoke(), getGridFunc.Invoke(), startRow);
        }

        /// <summary>
        /// Strong and weak groups keep separate row counters, so the two lists fill columns 0 and 2
        /// side by side, each starting at startRow. A group with no cell or no hit hands is skipped
        /// without using a row. Example with startRow 0: strong A (hits) and B (none) plus weak C
        /// (hits) put A at column 0 row 0 and C at column 2 row 0. B is not shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Grid FillActionProfitGrid(List<FilterGroup> postflopGroups, PostflopDiagramDataProxy dataProxy, Grid grid, int startRow = 0)
        {
            int strongRow = startRow;
            int weakRow = startRow;

            foreach (var group in postflopGroups.Where(x => x.IsWeak == false))
            {
                var cell = dataProxy.GetCellDataProxy(group.Id);

                if (cell != null && cell.ListHitedHandsIds.Count != 0)
                {
                    AddActionProfitDetail(group.Abbreviation, cell.ActionProfitAverage, grid, 0, strongRow);
                    strongRow++;
                }
            }
            

            foreach (var group in postflopGroups.Where(x => x.IsWeak))
            {
                var cell = dataProxy.GetCellDataProxy(group.Id);

                if (cell != null && cell.ListHitedHandsIds.Count != 0)
                {
                    AddActionProfitDetail(group.Abbreviation, cell.ActionProfitAverage, grid, 2, weakRow);
                    weakRow++;
                }
            }

            // Returns the same grid instance that was passed in.
            return grid;
        }

        /// <summary>
        /// Adds nothing when there are no bet sizing options or the data set is null or empty.
        /// Otherwise the header is added even if every option later turns out to have zero cases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBetSizingStats()
        {
            var dd = Filter.GetBetSizingOptions();

            if (dd.Count == 0)
            {
                return;
            }

            if (Data.StatData.BetSizingDataSet == null || 
                Data.StatData.BetSizingDataSet.Datas.Length == 0 || 
                dd.Count <= 0)
            {
                return;
            }

            this.AddChild(GetHeaderTextBlock("Bet Sizing")).WithMargin(0.0, 16.0, 0.0, 0.0);
            var g = new Grid().AddColumns(5, System.Windows.GridLength.Auto);
            this.AddChild(g).WithMargin(0.0, 8.0, 0.0, 0.0);
            var r = 0;
            // Counts the rows shown so far, so a separator goes before every shown row except the
            // first.
            var sepa = 0;

            for (var i = 0; i < dd.Count; i++)
            {
                var betSizingOption = dd[i];
                var opt = Data.StatData.BetSizingDataSet.GetStatValue(betSizingOption.IdShort);

                // Zero-case options take no row and do not count toward the separator counter.
                if (opt.Cases == 0)
                {
                    continue;
                }

                // Separators appear only when restrictions are applied. Example: options with 5, 0
                // and 3 cases give option 1 in row 0, a separator in row 1 and option 3 in row 2.
                if (sepa != 0 && Context.IsRestrictionsApplied)
                {
                    g.AddRows(1);

                    // Passes 5 where data rows pass 1, which matches the grid's five columns.
                    g.AddChild(
                            new Separator
                            {
                                Height = 1,
                                Background = SeparatorBrush
                            }.WithMargin(0, 4, 0, 4),
                            0,
                            r,
                            0,
                            5,
                            1);

                    // The separator takes its own row, so r moves past it before the option row is
                    // added.
                    r++;
                }

                sepa++;

                g.AddRows(1).AddChild(TitleTextBlock(betSizingOption.Description), 0, r, 0, 1, 1).AlignLeftCenter();

                // The hover diagram uses only hands whose BetSizingId equals this option. The last
                // flag is the negation of IsRangeResearchReport.
                PopupOnHoverHelper.WithPostflopDigramOnHover(
                    g.AddChild(StatTextBlock(opt.ValueString, opt.Opps), 1, r, 0, 1, 1)
                        .AlignLeftCenter()
                        .WithMargin(8, 0, 0, 0),
                    Data.StatData
                        .GetPostlopDiagramDataProxy(Filter, x => x.BetSizingId == betSizingOption.IdShort, !Context.IsRangeResearchReport),
                    Context,
                    new SingleFocusedPlayerProvider(Data.Player),
                    Context.NoteGroups,
                    popupLevel,
                    null
                );
                // Passes 0 as the board group id, so the diagram is keyed by this bet sizing
                // alone.
                g.AddChild(
                     CreateDiagramView(false, betSizingOption.IdShort, 0),
                    2,
                    r,
                    0, 1, 1
                ).WithMargin(16.0, 0.0, 0.0, 0.0);

                var nextHerosActionData = Data.StatData.BetSizingDataSet.GetNexHerosAction(betSizingOption.IdShort);

                // Columns 3 and 4 stay empty when there is no next-action data or it has no
                // opportunities.
                if (nextHerosActionData != null && nextHerosActionData.HasOpps)
                {
                    // Shows fold/call/raise values, with the opportunity count taken from the fold
                    // value.
                    g.AddChild(StatTextBlock("→ FCR",
                        string.Format(
                            "{0}/{1}/{2}",
                            nextHerosActionData.HeroFoldsValue.ValueString,
                            nextHerosActionData.HeroCallsValue.ValueString,
                            nextHerosActionData.HeroRaisesValue.ValueString
                        ),
                        nextHerosActionData.HeroFoldsValue.Opps
                        ), 3, r, 0, 1, 1).WithMargin(8, 0, 0, 0);

                    // Shows bet/check values, with the opportunity count taken from the check
                    // value.
                    g.AddChild(
                        StatTextBlock("BX",
                            string.Format(
                                "{0}/{1}",
                                nextHerosActionData.HeroBetsValue.ValueString,
                                nextHerosActionData.HeroChecksValue.ValueString
                            ),
                            nextHerosActionData.HeroChecksValue.Opps
                        ),
                        4,
                        r,
                        0d,
                        1,
                        1
                    ).WithMargin(16.0, 0.0, 0.0, 0.0);
                }

                // Moves down once per shown option, after any separator row.
                r++;
            }
        }

        /// <summary>
        /// The header is added whenever any board group id exists, even if every group is then
        /// skipped. Unlike bet sizing, rows have no separators.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBoardStats()
        {
            var q = Filter.GetBoardGroupIds();

            if (q.Count == 0)
            {
                return;
            }

            this.AddChild(GetHeaderTextBlock("Boards")).WithMargin(0.0, 16.0, 0.0, 0.0);

            var g = this.AddChild(new Grid().AddColumns(5, System.Windows.GridLength.Auto))
                .WithMargin(0.0, 8.0, 0.0, 0.0);

            var r = 0;

            for (var i = 0; i < q.Count; i++)
            {
                // Ids that resolve to no FilterGroup are skipped.
                var boardGroup = q[i].GetEntity<FilterGroup>();

                if (boardGroup == null)
                {
                    continue;
                }

                // Falls back to a fresh BoardGroupStatData, so the next line can read StatValue
                // without a null check.
                var data = Data.StatData.GetBoardGroupStatData(boardGroup.ShortId) ?? new BoardGroupStatData();
                var stat = data.StatValue;

                // A row is shown only when the stat has a value and a non-zero case count.
                if (!stat.Value.HasValue)
                {
                    continue;
                }

                if (stat.Cases == 0)
                {
                    continue;
                }

                g.AddRows(1);
    
                g.AddChild(TitleTextBlock(boardGroup.Abbreviation), 0, r, 0, 1, 1).AlignLeftCenter();

                // The hover diagram uses only hands whose BoardGroupId equals this group.
                PopupOnHoverHelper.WithPostflopDigramOnHover(
                    g.AddChild(StatTextBlock(stat.ValueString, stat.Opps), 1, r, 0, 1, 1)
                        .AlignLeftCenter()
                        .WithMargin(8, 0, 0, 0),
                    Data.StatData
                        .GetPostlopDiagramDataProxy(Filter, x => x.BoardGroupId == boardGroup.ShortId, !Context.IsRangeResearchReport),
                    Context,
                    new SingleFocusedPlayerProvider(Data.Player),
                    Context.NoteGroups,
                    popupLevel,
                    null
                );
                // Passes 0 as the bet sizing id, so the diagram is keyed by this board group
                // alone.
                g.AddChild(
                     CreateDiagramView(false, 0, boardGroup.ShortId),
                    2,
                    r,
                    0, 1, 1
                ).WithMargin(16.0, 0.0, 0.0, 0.0);

                // Comes from the board data itself, unlike bet sizing, which looks it up in its
                // data set.
                var nextHerosActionData = data.NextHerosActionsStatData;

                if (nextHerosActionData != null && nextHerosActionData.HasOpps)
                {
                    g.AddChild(StatTextBlock("→ FCR",
                        string.Format(
                            "{0}/{1}/{2}",
                            nextHerosActionData.HeroFoldsValue.ValueString,
                            nextHerosActionData.HeroCallsValue.ValueString,
                            nextHerosActionData.HeroRaisesValue.ValueString
                        ),
                        nextHerosActionData.HeroFoldsValue.Opps
                        ), 3, r, 0, 1, 1).WithMargin(8, 0, 0, 0);

                    g.AddChild(
                        StatTextBlock("BX",
                            string.Format(
                                "{0}/{1}",
                                nextHerosActionData.HeroBetsValue.ValueString,
                                nextHerosActionData.HeroChecksValue.ValueString
                            ),
                            nextHerosActionData.HeroChecksValue.Opps
                        ),
                        4,
                        r,
                        0d,
                        1,
                        1
                    ).WithMargin(16.0, 0.0, 0.0, 0.0);
                }

                r++;
            }
        }

        /// <summary>
        /// Wraps this popup's FilterId in a cell content, builds the logical diagram and returns
        /// its root view. Callers pass 0 for whichever of the two ids they do not filter on. Width
        /// is always 300, and height is fixed at 20 only when restrictions are not applied;
        /// otherwise layout sizes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FrameworkElement CreateDiagramView(
            bool flag = false, int betSizingId = 0, int boardGroupId = 0
        )
        {
            FrameworkElement v2 = new PostflopDiagramViewLogical(
                new PostflopDiagramCellContent
                {
                    FilterId = FilterId
                },
                Data,
                Context,
                flag,
                betSizingId,
                boardGroupId
            ).GetRootView();

            v2.Width = 300;

            if (!Context.IsRestrictionsApplied)
            {
                v2.Height = 20;
            }

            return v2;
        }
    }
}
