/*
 * Builds and keeps up to date a grid of stats-table cells, deciding which cells are visible and
 * turning each one into a bordered logical view. ProcessCellsToShow keeps a default-content cell
 * only when the table is shown as a table in the HUD and both its row and its column hold
 * non-default content. AddCell wraps the view from GetContentLogicalView in a BorderLogical and
 * records it in ShownCells. OnDynamicDisplayDataChanged, OnPlayerFolded and OnPlayerFoldRollback
 * move cells between ShownCells and NotShownCells and set RequiresUpdate. GetRootView builds a
 * StackingGrid or a Grid, sometimes wrapped in a ClippingBorder, and the child overrides unwrap
 * that border to reach the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Telemetry;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
// ReSharper disable CompareOfFloatsByEqualityOperator

namespace ZenreVex.DataView
{
    public partial class StatsTableViewLogical : GridLogical
    {
        /// <summary>
        /// Used as the column minimum outside the HUD, and also as the per-row minimum height of a
        /// postflop diagram in GetContentLogicalView.
        /// </summary>
        public const double MinColumnWidth = 15  ;
        public const double MinRowHeight = 10;

        /// <summary>
        /// Each visible cell maps to the border view added for it; hidden cells that may reappear
        /// wait in NotShownCells. Both collections are assigned outside this class and must exist
        /// before the event methods run.
        /// </summary>
        public Dictionary<Model.StatsTableCell, FrameworkElementLogical> ShownCells;
        public List<Model.StatsTableCell> NotShownCells;

        private readonly StatisticsViewData m_data;
        private readonly StatisticsViewContext m_context;

        private Model.StatsTable m_statTable;

        public Model.StatsTable StatTable
        {
            get => m_statTable;
            set => m_statTable = value;
        }

        /// <summary>
        /// Set by OnPlayerFolded when it removes any cell, and cleared only by
        /// OnPlayerFoldRollback.
        /// </summary>
        private bool m_hasRemovedCellsDueToPlayerFold;
        public bool HasRemovedCellsDueToPlayerFold
        {
            get => m_hasRemovedCellsDueToPlayerFold;
            private set => m_hasRemovedCellsDueToPlayerFold = value;
        }

        /// <summary>
        /// Works in two passes over the cells inside the table bounds. Example: a 2x2 table shown
        /// as a table in which only (0,0) has content. The first pass marks row 0 and column 0. In
        /// the second pass (0,0) is shown, (0,1) is removed because column 1 is unmarked, and (1,0)
        /// and (1,1) are removed because row 1 is unmarked. Out-of-bounds cells reach neither
        /// callback. handleCellToShow may be null; handleCellToRemove is called without a null
        /// check.
        /// </summary>
        public static void ProcessCellsToShow(List<Model.StatsTableCell> cells, Model.StatsTable statsTable, Action<Model.StatsTableCell> handleCellToShow, Action<Model.StatsTableCell> handleCellToRemove)
        {
            try
            {
                // The arrays stay null unless the table is shown as a table; the check below tests
                // DisplayAsTableInHud first, so they are never indexed while null.
                bool[] rows = null;
                bool[] columns = null;

                if (statsTable.DisplayAsTableInHud)
                {
                    rows = new bool[statsTable.RowCount];
                    columns = new bool[statsTable.ColumnCount];

                    foreach (var cell in cells.Where(x => x.Column < statsTable.ColumnCount && x.Row < statsTable.RowCount))
                    {
                        if (!cell.IsContentDefault())
                        {
                            columns[cell.Column] = true;
                            rows[cell.Row] = true;
                        }
                    }
                }

                // With table display off, every default-content cell goes to handleCellToRemove
                // and every other cell goes to handleCellToShow.
                foreach (var cell in cells.Where(x => x.Column < statsTable.ColumnCount && x.Row < statsTable.RowCount))
                {
                    if (cell.IsContentDefault())
                    {
                        if (statsTable.DisplayAsTableInHud && rows[cell.Row] && columns[cell.Column])
                            handleCellToShow?.Invoke(cell);
                        else
                            handleCellToRemove(cell);
                    }
                    else
                        handleCellToShow?.Invoke(cell);
                }
            }
            catch (IndexOutOfRangeException e)
            {
                // With table display on, a negative Row or Column passes the upper-bound filter
                // and throws when indexing the arrays. The exception is logged here, and the cells
                // after it get no callback.
                LogSessions.Hud.LogException("IndexOutOfRangeException in StatsTableViewLogical.ProcessCellsToShow", e);
            }
        }

        private void AddCell(Model.StatsTableCell cell)
        {
            // An absent background falls back to "Transparent"; a default border thickness leaves
            // BorderBrush null so no border colour is set.
            var border = new BorderLogical(
                    GetContentLogicalView(cell, m_data, m_context))
                {
                    Background = cell.Background?.Value?.Background ?? "Transparent",
                    BorderBrush = cell.BorderThickness.IsDefault() ? null : cell.Border?.Value?.Brush,
                    BorderThickness = cell.BorderThickness.ToThickness()
                }
                .SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            // Applies only to cells with a non-zero background template whose content filter's
            // PackId contains the checked marker.
            if (cell.Background != null && cell.Background.TemplateId != 0 && cell.ContentFilterId != null && cell.ContentFilterId.Value.GetEntity<Model.Filter>()?.PackId?.Contains("h2nofficial") == true)
            {
                var templeate = cell.Background.TemplateId.GetEntity<Model.Template<Model.CellBackground>>();
                if (templeate != null)
                {
                    // For a template whose name contains "Primary", the border takes the cell's
                    // alignments. The content's margin is replaced by 4,4,4,2, overriding the
                    // GetPadding margin set in GetContentLogicalView.
                    if (templeate.Name.Contains("Primary"))
                    {
                        border.VerticalAlignment = cell.VerticalAlignment;
                        border.HorizontalAlignment = cell.HorizontalAlignment;

                        border.FirstChild.Margin = new Thickness(4, 4, 4, 2);
                    }
                }
            }

            AddLogicalChild(
                border);

            // ShownCells is keyed by the cell model. A repeated cell keeps its first mapping and
            // only produces a warning and a one-time telemetry event.
            if (!ShownCells.ContainsKey(cell))
                ShownCells.Add(cell, border);
            else
            {
                LogSessions.Main.LogWarning($"Two links to the same cell in StatsTable : Col = {cell.Column}, Row = {cell.Row}");
                Telemetric.TrackEventOnce("Two links to the same cell in StatsTable");
            }
        }

        /// <summary>
        /// First hides shown cells whose dynamic options no longer match, then picks hidden cells
        /// that now qualify. The picks are filtered through ProcessCellsToShow against the whole
        /// visible table before being added. Returns at once when this view is out of the visual
        /// tree.
        /// </summary>
        public void OnDynamicDisplayDataChanged(DataModel.PlayerDynamicDisplayData displayData)
        {
            if (IsRemovedFromVisualTree)
                return;

            var removedCells = new List<Model.StatsTableCell>();

            // Only Children changes inside this loop; ShownCells is changed later, because
            // altering a dictionary while enumerating it throws.
            foreach (var cell in ShownCells.Where(x => x.Key.DisplayOptions != null && !DisplayOptionsHelper.HitsDynamicOptions(x.Key.DisplayOptions, displayData)))
            {
                removedCells.Add(cell.Key);
                Children.Remove(cell.Value);
            }

            if (removedCells.Count > 0)
                RequiresUpdate = true;

            var cellsToAdd = new List<Model.StatsTableCell>();

            foreach (var cell in NotShownCells.Where(x => !x.IsDefault()))
            {
                // Cells without display options return only in the replayer with hide-if-folded on
                // and the player not folded, which brings back cells that OnPlayerFolded kept in
                // NotShownCells.
                if (cell.DisplayOptions == null)
                {
                    if (m_context.IsReplayer && Config.ConfigHudGeneral.I.HideHudIfFolded && !displayData.IsFolded)
                        cellsToAdd.Add(cell);

                    continue;
                }

                // Cells without dynamic options are rechecked only in that same replayer unfold
                // case; otherwise they stay hidden.
                if (!cell.DisplayOptions.HasDynamicOpitons() && (!m_context.IsReplayer || !Config.ConfigHudGeneral.I.HideHudIfFolded || displayData.IsFolded))
                    continue;

                // A candidate must match both the dynamic options and the initial hand and player
                // options; a missing ContentFilterId is passed as 0.
                if (DisplayOptionsHelper.HitsDynamicOptions(cell.DisplayOptions, displayData) &&
                    DisplayOptionsHelper.HitsInitialOptions(m_data.CurrentHand, m_data.PlayerInHand, m_data.CurrentHand.HeroPlayer, cell.DisplayOptions, m_data.HandsCount, !m_data.IsReg, m_data.GameTypeStatData, cell.ContentFilterId ?? 0))
                    cellsToAdd.Add(cell);
            }

            // Hidden cells join NotShownCells only after candidates were chosen, so a cell hidden
            // in this call is not reconsidered in the same call.
            foreach (var cell in removedCells)
            {
                ShownCells.Remove(cell);
                NotShownCells.Add(cell);
            }

            if (cellsToAdd.Count > 0)
            {
                // Joining the current cells with the candidates lets row and column occupancy
                // reflect the whole visible table. The remove callback only drops candidates from
                // cellsToAdd. For a shown cell, List.Remove just returns false.
                ProcessCellsToShow(ShownCells.Keys.Union(cellsToAdd).ToList(), StatTable, null, x => cellsToAdd.Remove(x));

                if (cellsToAdd.Count > 0)
                {
                    RequiresUpdate = true;

                    foreach (var cell in cellsToAdd)
                    {
                        NotShownCells.Remove(cell);
                        // AddCell puts the cell back into ShownCells and creates a fresh border
                        // for it.
                        AddCell(cell);
                    }
                }
            }
        }

        /// <summary>
        /// True when any shown cell is a notes icon or a hands counter, the only kinds
        /// OnPlayerFolded keeps.
        /// </summary>
        public bool HasCellsToShowAfterFold()
        {
            return ShownCells.Any(x => x.Key.Content is Model.NotesIconCellContent || x.Key.Content is Model.HandsCounterCellContent);
        }

        public void OnPlayerFolded()
        {
            // ToList takes a snapshot so ShownCells can be changed inside the loop below.
            var removedCells = ShownCells.Where(x => !(x.Key.Content is Model.NotesIconCellContent) && !(x.Key.Content is Model.HandsCounterCellContent)).ToList();

            if (removedCells.Count > 0)
            {
                RequiresUpdate = true;

                foreach (var cell in removedCells)
                {
                    ShownCells.Remove(cell.Key);

                    // Only in the replayer are folded-away cells kept for a later rollback;
                    // elsewhere they leave both collections.
                    if (m_context.IsReplayer)
                        NotShownCells.Add(cell.Key);

                    HasRemovedCellsDueToPlayerFold = true;
                    Children.Remove(cell.Value);
                }
            }
        }

        /// <summary>
        /// Clearing the flag first, then rerunning the dynamic pass with unfolded display data,
        /// lets the replayer branches above re-add the cells removed on fold.
        /// </summary>
        public void OnPlayerFoldRollback(DataModel.PlayerDynamicDisplayData displayData)
        {
            HasRemovedCellsDueToPlayerFold = false;

            OnDynamicDisplayDataChanged(displayData);
        }

        /// <summary>
        /// Tests content types in a fixed order and the first match wins. Notes icon, hands counter
        /// and nickname are skipped in range research reports, and the postflop diagram is skipped
        /// when restrictions apply. Blank text returns null, and any unmatched content returns an
        /// empty GridLogical. Notes, hands counter, badge and diagram views get no padding margin.
        /// </summary>
        public FrameworkElementLogical GetContentLogicalView(Model.StatsTableCell cell, StatisticsViewData data, StatisticsViewContext context)
        {
            if (cell.Content is Model.NotesIconCellContent && !m_context.IsRangeResearchReport)
                return new NotesIconViewLogical(data, context)
                    .SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if(cell.Content is Model.HandsCounterCellContent && !m_context.IsRangeResearchReport)
                return new HandsCounterViewLogical(cell.Content as Model.HandsCounterCellContent, data.Player, context)
                    .SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if (cell.Content is Model.NicknameCellContent && !m_context.IsRangeResearchReport)
                return new NicknameCellContentViewLogical((Model.NicknameCellContent)cell.Content, data, context)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if (cell.Content is Model.CashWinRateCellContent)
                return new CashWinRateViewLogical((Model.CashWinRateCellContent) cell.Content, data, context)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if (cell.Content is Model.TextCellContent)
            {
                var textCellContent = cell.Content as Model.TextCellContent;

                if (!string.IsNullOrWhiteSpace(textCellContent.Text))
                    return
                        new TextCellContentViewLogical(textCellContent, textCellContent.ColorRangesDependancyId == 0 ? data : data.Clone()
                            .WithStatData(data.GameTypeStatData != null
                                ? data.GameTypeStatData.GetStatData(textCellContent.ColorRangesDependancyId)
                                : null), context)
                        {
                            Margin = GetPadding(cell)
                        }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
                else
                    return null;
            }

            // Checked before the expression-stat case and passed on as the non-generic
            // StatCellContent.
            if (cell.Content is Model.StatCellContent<Model.Filter>)
                return new FilterCellContentViewLogical(cell.Content as Model.StatCellContent, data, context, cell.Column,
                    cell.Row, cell.ColumnSpan, cell.RowSpan)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if (cell.Content is Model.StatCellContent<Model.ExpressionStat>)
                return new ExpressionStatCellContentViewLogical(cell.Content as Model.StatCellContent<Model.ExpressionStat>,
                        data, context)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if (cell.Content is Model.BadgeCellContent)
                return new BadgeCellContentViewLogical(cell.Content as Model.BadgeCellContent, data.Player,
                        data.GameTypeOption, context, data)
                    .SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            if (cell.Content is Model.PostflopDiagramCellContent && !m_context.IsRestrictionsApplied)
                return new PostflopDiagramViewLogical((Model.PostflopDiagramCellContent)cell.Content, data.Clone().WithStatData(data
                    .GameTypeStatData != null
                    ? data.GameTypeStatData.GetStatData(((Model.PostflopDiagramCellContent)cell.Content).FilterId)
                    : null), context, false, 0, 0)
                {
                    // Example: ColumnSpan 3 and RowSpan 2 give MinWidth 75 and MinHeight 30.
                    MinWidth = cell.ColumnSpan * 25, MinHeight = cell.RowSpan * MinColumnWidth
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            return new GridLogical();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override FrameworkElement GetRootView()
        {
            // In the HUD the grid definitions get zero minimums; elsewhere the class constants 15
            // and 10 apply.
            const double minColumnWidth = 0;
            const double minRowHeight = 0;

            // A HUD table not shown as a table stacks its cells in a StackingGrid; every other
            // case uses a plain Grid.
            var grid = m_context.IsHud && !StatTable.DisplayAsTableInHud ? new Common.StackingGrid() : new Grid();

            Columns.ForEach(x => grid.ColumnDefinitions.Add(x.ToColumnDefinition().WithMinWidth(m_context.IsHud ? minColumnWidth : MinColumnWidth)));
            Rows.ForEach(x => grid.RowDefinitions.Add(x.ToRowDefinition().WithMinHeight(m_context.IsHud ? minRowHeight : MinRowHeight)));

            // Only a HUD table shown as a table is clipped to 2-pixel rounded corners. AddChild,
            // RemoveChild and GetChildrenViews detect this wrapper and go through it to the grid.
            if (StatTable.DisplayAsTableInHud && m_context.IsHud)
            {
                return new ObteTia.ClippingBorder()
                {
                    CornerRadius = new CornerRadius(2),
                    Child = grid
                };
            }

            return grid;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            var grid = rootView is ObteTia.ClippingBorder
                ? rootView.Cast<ObteTia.ClippingBorder>().Child.Cast<Grid>()
                : rootView.Cast<Grid>();

            grid.Children.Add(child);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
        {
            var grid = rootView is ObteTia.ClippingBorder
                ? rootView.Cast<ObteTia.ClippingBorder>().Child.Cast<Grid>()
                : rootView.Cast<Grid>();

            grid.Children.Remove(child);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
        {
            var grid = rootView is ObteTia.ClippingBorder
                ? rootView.Cast<ObteTia.ClippingBorder>().Child.Cast<Grid>()
                : rootView.Cast<Grid>();

            return grid.Children.Cast<FrameworkElement>();
        }

        /// <summary>
        /// Walks rows and then columns, taking the first shown view placed at each position;
        /// spanning views match only their start row and column. A border is replaced by its first
        /// child, and a null child prints "Emty ". Rows with no views add nothing. If nothing was
        /// appended, s stays null and "no_shown_cells" is returned.
        /// </summary>
        public string GetCellsString()
        {
            string s = null;

            for(int row = 0; row < Rows.Count; row++)
            {
                var cells = ShownCells.Values.Where(x => x.Row == row).ToList();

                if (cells.Count > 0)
                {
                    for (int column = 0; column < Columns.Count; column++)
                    {
                        var cell = cells.FirstOrDefault(x => x.Column == column);
                        if (cell != null)
                        {
                            if (cell is BorderLogical)
                                cell = ((BorderLogical)cell).FirstChild;

                            if (cell != null)
                                s += cell + "  ";
                            else
                                s += "Emty ";
                        }
                    }

                    s += "\n";
                }
            }

            return s ?? "no_shown_cells";
        }

        /// <summary>
        /// The custom gap is used only in the HUD with CustomGapBetweenStats on. Left takes the X
        /// gap, top takes the Y gap minus 3, and right and bottom are 0. Example: gaps 2 and 5 give
        /// Thickness(2,2,0,0).
        /// </summary>
        public Thickness GetPadding(Model.StatsTableCell cell)
        {
            if (!Config.ConfigHudGeneral.I.CustomGapBetweenStats || !m_context.IsHud)
                return cell.Padding.ToThickness();

            return new Thickness(Config.ConfigHudGeneral.I.GapBetweenStatsX, Config.ConfigHudGeneral.I.GapBetweenStatsY - 3, 0, 0);
        }
    }
}
