/*
 * Builds a preflop hand diagram for one player and filter: either a drawn grid of cells or, when
 * restrictions are applied, a text list of known hands per range group. RefreshAllData pulls a
 * data proxy from the game-type statistics and turns each preflop hand number into a cell record
 * in Cells. Under restrictions it also gathers hand ids into PreflopRangeGroupDatas by configured
 * group. GetRootView renders Cells through PreflopDiagramDataRendered or returns
 * GetRestrictedView, and AddChild, RemoveChild and GetChildrenViews walk the exact element nesting
 * GetRootView builds. Hovering a cell or group name opens a hand-list popup registered in
 * PopupTreeHelper, and the static mouse-leave handlers use that registration to decide what to
 * close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ZenreVex.Common;
using ZenreVex.Common.Controls.AttachedEvents;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.Services;
using ZenreVex.Model;
using ZenreVex.Poker.Entities;
using Brushes = System.Windows.Media.Brushes;
using Common;
using ObteTia;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramViewLogical : GridLogical
    {
        #region static

        /// <summary>
        /// Gray brush shared by all instances; GetRestrictedView uses it as the foreground of the
        /// "Total" and "hands are known:" text around the count.
        /// </summary>
        static readonly Brush BackgroundPlayersRange = @"#7f7f7f".ToBrush();
        /// <summary>
        /// Single cache shared by every diagram instance and handed to each
        /// PreflopDiagramDataRendered that GetRootView creates.
        /// </summary>
        public static BrushCache PreflopDiagramBrushCache = new BrushCache();

        #endregion

        private readonly PreflopDiagramOptions _options;
        private readonly StatisticsViewData _data;
        private readonly StatisticsViewContext _context;

        /// <summary>
        /// Passed unchanged to GetDataProxy, together with whether the report is a range research
        /// one and the selected board range.
        /// </summary>
        private readonly bool _showFold;
        private readonly int _foldSeenCount;
        /// <summary>
        /// Null until the first RefreshAllData asks the filter. Afterwards it chooses which
        /// non-restricted branch builds the cells, and which hands the group data, hover popups and
        /// one-colour export use. If the filter yields null, it is asked again on the next rebuild.
        /// </summary>
        private bool? _isLastActionRaise;

        private readonly PreflopRangeHoldem _selectedBoardRange;
        private PreflopDiagramSize _diagramSize;

        /// <summary>
        /// Cell records built by RefreshAllData, which only appends, so RefreshData clears the list
        /// before rebuilding; the copy commands and the restricted total hover read it directly.
        /// </summary>
        private List<PreflopDiagramCellRenderData> Cells;

        /// <summary>
        /// Hand ids per configured range group, filled only when IsRestrictionsApplied is true;
        /// GetRestrictedView lists one line per entry.
        /// </summary>
        public Dictionary<PreflopRangeGroup, PreflopRangeGroupData> PreflopRangeGroupDatas;

        /// <summary>
        /// Rebuilds only when the newest hand id of the filter's diagram data is non-zero and
        /// already present in some cell's call or raise hands; otherwise it returns and Cells stays
        /// as it is. RequiresUpdate is raised before the rebuild.
        /// </summary>
        private void RefreshData()
        {
            var lastHandId = _data.GameTypeStatData?.GetStatData(_options.FilterId)?.PreflopDiagramData?.PreflopCellDatas?.LastOrDefault().HandId;
            if (!lastHandId.HasValue || lastHandId.Value == 0 || !Cells.Any(x => x.CallHands.Contains(lastHandId.Value) || x.RaiseHands.Contains(lastHandId.Value)))
                return;

            RequiresUpdate = true;
            Cells.Clear();
            RefreshAllData();
        }

        private void RefreshAllData()
        {
            // A null anywhere along this chain, or a missing filter below, returns without
            // touching Cells.
            var dataProxy = _data.GameTypeStatData?.GetStatData(_options.FilterId)?.GetPreflopDiagramData()?.GetDataProxy(_showFold, _foldSeenCount, !_context.IsRangeResearchReport, _selectedBoardRange?.Range);

            if (dataProxy == null)
                return;

            var filter = MultyEntityExtensions.GetEntity<Filter>(_options.FilterId);
            if (filter == null)
                return;

            // Selects the combined layout, with separate call and raise weights, over the
            // single-list layouts below.
            bool restrictHands = CheckForNeedRestrictHands(_context, _options, filter);

            // Resolved once and kept for later rebuilds, hover popups and exports.
            if (!_isLastActionRaise.HasValue)
                _isLastActionRaise = filter.IsLastPlayersActionRaise();

            // Each cell keeps call and raise hands apart, each with its own averaged weight. The
            // group data gets call hands when the last action was a raise, raise hands when it was
            // a call, and both when it is unknown.
            if (restrictHands)
            {
                var callCellWeight = CellWeight(dataProxy.CallHands);
                var raiseCellWeight = CellWeight(dataProxy.RaiseHands);

                foreach (var preflopHandNumber in dataProxy.CallHands.Select(x => x.Key).Union(dataProxy.RaiseHands.Select(x => x.Key)).Distinct())
                {
                    var callHans = dataProxy.GetHands(true, preflopHandNumber);
                    var raiseHands = dataProxy.GetHands(false, preflopHandNumber);

                    Cells.Add(new PreflopDiagramCellRenderData(preflopHandNumber, callHans, raiseHands, callCellWeight, raiseCellWeight, _isLastActionRaise, _data.Player, true, _diagramSize));

                    // Group data is read only by the restricted text view, so without restrictions
                    // only the cell is added.
                    if (_context.IsRestrictionsApplied == false)
                        continue;

                    var hands = _isLastActionRaise.HasValue ? (_isLastActionRaise.Value ? callHans : raiseHands) : callHans.Union(raiseHands).ToList();
                    if (hands.Count > 0)
                        GetOrCreateGroupDataForPreflopNumber(preflopHandNumber).AddPreflopHand(preflopHandNumber, hands);
                }
            }
            else if (!_isLastActionRaise.HasValue)
            {
                // Last action unknown and no separate range: call and raise hands are merged into
                // one list per cell.
                var cw = CellWeight(dataProxy.CallHands);
                var rw = CellWeight(dataProxy.RaiseHands);
                // Averages the two weights by the number of hand-number keys in each dictionary,
                // not by hand count. With cw 0.5 over 3 call keys and rw 0.2 over 1 raise key,
                // this gives (1.5 + 0.2) / 4 = 0.425, and that value is used for every cell.
                var cellWeight = (cw * dataProxy.CallHands.Count + rw * dataProxy.RaiseHands.Count) / (dataProxy.CallHands.Count + dataProxy.RaiseHands.Count);

                foreach (var preflopHandNumber in dataProxy.CallHands.Select(x => x.Key).Union(dataProxy.RaiseHands.Select(x => x.Key)).Distinct())
                {
                    var callHands = dataProxy.GetHands(true, preflopHandNumber);
                    var raiseHands = dataProxy.GetHands(false, preflopHandNumber);
                    var common = callHands.Union(raiseHands).ToList();

                    Cells.Add(new PreflopDiagramCellRenderData(preflopHandNumber, common, new List<int>(), 0, cellWeight, _isLastActionRaise, _data.Player, true, _diagramSize));

                    if (_context.IsRestrictionsApplied == false)
                        continue;

                    if (common.Count <= 0)
                        continue;

                    GetOrCreateGroupDataForPreflopNumber(preflopHandNumber).AddPreflopHand(preflopHandNumber, common);
                }
            }
            else if (_isLastActionRaise.Value)
            {
                // Last action was a raise, so only raise hands are shown. The hand list goes in
                // the first list slot and the weight in the second weight slot, the reverse of the
                // call-only branch below.
                var raiseCellWeight = CellWeight(dataProxy.RaiseHands);
                foreach (var preflopHand in dataProxy.RaiseHands)
                {
                    Cells.Add(new PreflopDiagramCellRenderData(preflopHand.Key, preflopHand.Value, new List<int>(), 0, raiseCellWeight, _isLastActionRaise, _data.Player, false, _diagramSize));

                    if (_context.IsRestrictionsApplied == false)
                        continue;

                    if (preflopHand.Value.Count > 0)
                        GetOrCreateGroupDataForPreflopNumber(preflopHand.Key).AddPreflopHand(preflopHand.Key, preflopHand.Value);
                }
            }
            else
            {
                // Last action was a call, so only call hands are shown, with the list in the
                // second list slot and the weight in the first weight slot.
                var callCellWeight = CellWeight(dataProxy.CallHands);
                foreach (var preflopHand in dataProxy.CallHands)
                {
                    Cells.Add(new PreflopDiagramCellRenderData(preflopHand.Key, new List<int>(), preflopHand.Value, callCellWeight, 0, _isLastActionRaise, _data.Player, false, _diagramSize));

                    if (_context.IsRestrictionsApplied == false)
                        continue;

                    if (preflopHand.Value.Count > 0)
                        GetOrCreateGroupDataForPreflopNumber(preflopHand.Key).AddPreflopHand(preflopHand.Key, preflopHand.Value);
                }
            }
        }

        /// <summary>
        /// Mean, over hand numbers, of hand count divided by PreflopDiagramHelper.GetCellWeight for
        /// that number. For example, counts 3 and 2 with cell weights 6 and 4 give (0.5 + 0.5) / 2
        /// = 0.5. An empty dictionary yields 0 / 0, which is NaN in double arithmetic.
        /// </summary>
        double CellWeight(Dictionary<byte, List<int>> hands)
        {
            return hands.Sum(x => x.Value.Count / (double)PreflopDiagramHelper.GetCellWeight(x.Key)) / hands.Count;
        }

        /// <summary>
        /// Returns false when the configuration turns off the alternative range for the current
        /// context (HUD, main popup or stats popup), or asks to separate it in stats popups. These
        /// checks come first, so the filter's BuildSecondDiagram decides only when none applies,
        /// and a null filter counts as true.
        /// </summary>
        bool CheckForNeedRestrictHands(StatisticsViewContext context, PreflopDiagramOptions options, Filter filter)
        {
            if (ConfigPreflopDiagram.I.DisplayAlternativeRangeInHUD == false && context.IsHud)
                return false;

            if (ConfigPreflopDiagram.I.DisplayAlternativeRangeInPopups == false && context.IsMainPopup)
                return false;

            if (ConfigPreflopDiagram.I.DisplayAlternativeRangeInStatInfo == false && context.IsStatsPopup)
                return false;

            if (ConfigPreflopDiagram.I.SeparateAlternativeRangeInStatInfo && context.IsStatsPopup)
                return false;

            if (filter == null)
                return true;

            return filter.BuildSecondDiagram;
        }

        /// <summary>
        /// Ignores the passed view and builds a new one on every call.
        /// </summary>
        public override FrameworkElement UpdateRootView(FrameworkElement rootView)
        {
            return GetRootView();
        }

        public override FrameworkElement GetRootView()
        {
            // Restricted contexts get the text list instead of the grid.
            if (_context.IsRestrictionsApplied)
                return GetRestrictedView();

            var diagram = new SimpleGrid
            {
                Width = _diagramSize.Edge,
                Height = _diagramSize.Edge,
            };

            diagram.Background = PreflopDiagramBrushProvider.GetBackgroundBrush(_options.SizeId);

            // Cell size is one thirteenth of the edge, so an edge of 260 gives 20-unit cells.
            var renderedData = new PreflopDiagramDataRendered(Cells, _diagramSize.Edge / 13, PreflopDiagramBrushCache, _diagramSize);

            // Hovering a drawn cell opens its hand list; leaving the diagram hands control to the
            // popup tree to close what is no longer under the mouse.
            DrawnElementMouseEvents.SetEnabled(renderedData, true);
            DrawnElementMouseEvents.AddMouseHoverDrawnElementHandler(renderedData, DataRenderedOnMouseHover);
            renderedData.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;

            diagram.Children.Add(renderedData);

            diagram.ContextMenu = GetContextMenu(renderedData);
            // Overlay drawn above the cells. It takes no hit tests, so hover and the context menu
            // still reach the rendered data beneath it.
            var cardPlaceholder = new Rectangle
            {
                Fill = PreflopDiagramBrushProvider.GetForegroundBrush(_diagramSize.Id),
                IsHitTestVisible = false,
            };

            // With card markers, the overlay is shifted 10 units up and to the left.
            if (_diagramSize.ShowCardMarkers)
                cardPlaceholder.Margin = new Thickness(-10, -10, 0, 0);

            diagram.Children.Add(cardPlaceholder);

            // A non-zero corner radius nests the diagram as outer SimpleGrid, then ClippingBorder,
            // then inner SimpleGrid. AddChild, GetChildrenViews and RemoveChild cast along that
            // same chain, so the shapes must change together.
            if (!DoubleExtensions.IsAlmostZero(_diagramSize.CornerRadius, 0.00001))
            {
                var border = new ClippingBorder();
                border.CornerRadius = new CornerRadius(_diagramSize.CornerRadius);
                border.Child = diagram;
                return new SimpleGrid
                {
                    Children = { border }
                };
            }

            RootView = diagram;
            return diagram;
        }

        /// <summary>
        /// Builds wrapped text of known hands: a total line, then one line per range group. With no
        /// group data, the text block stays empty.
        /// </summary>
        public FrameworkElement GetRestrictedView()
        {
            var wrap = new TextBlock
            {
                FontSize = 14,
                Foreground = ConfigPostflopDiagram.RestrictedDiagramTextForegound,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center
            };

            // Orders the groups by their position in ConfigPreflopDiagram.PreflopRangeGroups
            // rather than by insertion order.
            var groupDatas = PreflopRangeGroupDatas.Values.ToList().SortBy(x => ConfigPreflopDiagram.PreflopRangeGroups.IndexOf(x.Group));
            if (groupDatas.Count > 0)
            {
                wrap.Inlines.Add(new Run("Total ") { Foreground = BackgroundPlayersRange });
                Run runTotal;
                // The total is the sum of HandsCount over all groups. This run has no Tag, which
                // OnMouseHoverCellRestricted reads as a request for all hands.
                wrap.Inlines.Add(runTotal = new Run(string.Format("{0}", groupDatas.Sum(x => x.HandsCount))));
                wrap.Inlines.Add(new Run(" hands are known:") { Foreground = BackgroundPlayersRange });

                MouseHovering.SetEnable(runTotal, true);
                // Hover delay differs between the HUD and other contexts.
                MouseHovering.SetDelayMs(runTotal, ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));

                var noFontWeight = new Action<Run>(x => x.FontWeight = FontWeights.Normal);

                MouseHovering.AddMouseHoverHandler(runTotal, OnMouseHoverCellRestricted);

                // Removes the bold that OnMouseHoverCellRestricted set and lets the popup tree
                // react to the leave.
                runTotal.MouseLeave += (s, e) =>
                {
                    runTotal.FontWeight = FontWeights.Normal;
                    PopupTreeHelper.OnMousLeaveRootElement(s, e);
                };

                wrap.Inlines.Add(new LineBreak());

                for (int i = 0; i < groupDatas.Count; i++)
                {
                    var data = groupDatas[i];
                    // The Tag carries the group data that the hover handler shows.
                    Run run = new Run(data.Group.Name) { Tag = data };

                    MouseHovering.SetEnable(run, true);

                    MouseHovering.AddMouseHoverHandler(run, OnMouseHoverCellRestricted);
                    MouseHovering.SetDelayMs(run, ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));

                    run.MouseLeave += (s, e) =>
                    {
                        run.FontWeight = FontWeights.Normal;
                        PopupTreeHelper.OnMousLeaveRootElement(s, e);
                    };

                    wrap.Inlines.Add(run);
                    // No line break follows the last group.
                    if (i != groupDatas.Count - 1)
                        wrap.Inlines.Add(new LineBreak());
                }

                // Leaving the whole text resets every run to normal weight.
                wrap.MouseLeave += (s, e) => wrap.Inlines.OfType<Run>().ForEach(noFontWeight);
            }

            return wrap.PackedIntoWrapPanel();
        }

        /// <summary>
        /// The child goes into the grid that holds the rendered cells, reached through the border
        /// wrapper when corners are rounded.
        /// </summary>
        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            if (!DoubleExtensions.IsAlmostZero(_diagramSize.CornerRadius, 0.00001))
                ((SimpleGrid)((Border)((SimpleGrid)rootView).Children[0]).Child).Children.Add(child);
            else
                ((SimpleGrid)rootView).Children.Add(child);
        }

        /// <summary>
        /// Yields exactly one element: the first child of that grid, which is the
        /// PreflopDiagramDataRendered added by GetRootView.
        /// </summary>
        public override IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
        {
            if (!DoubleExtensions.IsAlmostZero(_diagramSize.CornerRadius, 0.00001))
                yield return (FrameworkElement)((SimpleGrid)((Border)((SimpleGrid)rootView).Children[0]).Child).Children[0];
            else
                yield return (FrameworkElement)((SimpleGrid)rootView).Children[0];
        }

        /// <summary>
        /// Mirrors AddChild, with the condition inverted.
        /// </summary>
        public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
        {
            if (DoubleExtensions.IsAlmostZero(_diagramSize.CornerRadius, 0.00001))
                ((SimpleGrid)rootView).Children.Remove(child);
            else
                ((SimpleGrid)((Border)((SimpleGrid)rootView).Children[0]).Child).Children.Remove(child);
        }

        /// <summary>
        /// Treats the hovered drawn element as a list of hand ids. In the HUD with popups disabled,
        /// nothing opens; otherwise existing child popups are closed first, so only one hand list
        /// hangs off this diagram.
        /// </summary>
        private void DataRenderedOnMouseHover(object sender, DrawnElementEventArgs e)
        {
            var popup = e.DrawnElement as List<int>;
            var parent = (UIElement)sender;
            if (_context.IsHud && Hud.HudManager.IsPopupsDisabled)
                return;

            PopupTreeHelper.CloseAllChildPopupsOfParentWindow(parent);

            // In hero statistics mode, the list is shown for the hero's nickname instead of this
            // player's.
            var view = HandList.HandListView.Create(HandIdViewProps.FromHandIds(popup, builder => builder
                .Player(_context.IsHerosStatisticsMode ? _context.HeroPlayer.Nickname : _data.Nickname)
                .NoteGroups(_context.NoteGroups))).RestrictHeight();

            var handlsPopup = CreatePopupWindow(Common.PopupWindow.CreateHandsListPopup(view));
            // Links popup and parent both ways and records the hovered cell, so the mouse-leave
            // handler can tell whether the mouse is still on the same cell; the window link lets
            // CloseAllChildPopups find the popup too.
            PopupTreeHelper.SetGuid(parent, handlsPopup);
            PopupTreeHelper.SetParentElement(handlsPopup, parent);

            PopupTreeHelper.SetChildPopupWindow(parent, handlsPopup);
            PopupTreeHelper.SetParentDrawnElement(handlsPopup, e.DrawnElement);
            var win = parent.FindParentWindow();
            if (win != null)
            {
                PopupTreeHelper.SetChildPopupWindow(win, handlsPopup);
            }
            handlsPopup.Show();

            // The delayed leave passes null event args, so the handler falls back to
            // Mouse.GetPosition.
            MouseLeaveDelayed.AddMouseLeaveDelayedHandler(handlsPopup, (s, e1) => OnPopupWidnowMouseLeave(s, null));
        }

        /// <summary>
        /// Bolds the hovered run and opens a popup of at most 30 hand ids. A group run shows that
        /// group's ids; the total run shows the cells' raise hands, call hands, or both merged,
        /// according to the last action.
        /// </summary>
        public void OnMouseHoverCellRestricted(object sender, RoutedEventArgs e)
        {
            var run = (Run) sender;
            run.FontWeight = FontWeights.Bold;
            PopupTreeHelper.CloseAllChildPopupsOfParentWindow(run);

            var group = (PreflopRangeGroupData)run.Tag;
            var handsIds = group != null
                ? group.HandIds.AsEnumerable()
                : _isLastActionRaise.HasValue
                    ? _isLastActionRaise.Value ? Cells.SelectMany(x => x.RaiseHands) : Cells.SelectMany(x => x.CallHands)
                    : Cells.Select(x => x.RaiseHands).NotNull().Union(Cells.Select(x => x.CallHands).NotNull()).SelectMany(x => x);

            var view = HandList.HandListView.Create(HandIdViewProps.FromHandIds(handsIds.Take(30), builder => builder
                .Player(_data.Player.Nickname)));

            // The top row shows the group's intersection range as text, which is empty for the
            // total run; the hand list fills the remaining row.
            var popup = CreatePopupWindow(new Common.PopupWindow(5d, 5d)
            {
                Content = new Grid()
                    .AddRow(GridUnitType.Auto)
                    .AddRow(GridUnitType.Star)
                    .Add(CreateTextBlock(group?.IntersectionRange?.ToRangeString()), 0, 0)
                    .Add(view.RestrictHeight(), 0, 1)
                    .WithMargin(0, 8, 0, 0),
                EnableRootScrollViewer = false
            });
            popup.Title = (run.Tag as PreflopRangeGroupData)?.Group.Name ?? "all hands";

            PopupTreeHelper.SetGuid(run, popup);
            PopupTreeHelper.SetParentElement(popup, run);
            PopupTreeHelper.SetChildPopupWindow(run, popup);

            var win = run.FindParentWindow();
            if (win != null)
            {
                PopupTreeHelper.SetChildPopupWindow(win, popup);
            }

            popup.Show();

            MouseLeaveDelayed.AddMouseLeaveDelayedHandler(popup, (s, e1) => OnPopupWindowMouseLeaveRestricted(s, null));
        }

        /// <summary>
        /// Decides what to close when the mouse leaves a hand-list popup. Nothing under the mouse
        /// closes the whole tree, and a different element closes its window's child popups, or the
        /// tree if it has no window. Back on the parent, the popup stays only if the same drawn
        /// cell is hit again. Exceptions are logged and swallowed.
        /// </summary>
        public static void OnPopupWidnowMouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                var popup = (PopupWindow)sender;
                var guid = PopupTreeHelper.GetGuid(popup);

                var parent = HitTestHelper.GetElementUnderMouse();

                if (parent == null)
                {
                    PopupTreeHelper.ClosePopupsTree(guid);
                    return;
                }

                if (!Equals(parent, PopupTreeHelper.GetParentElement(popup)))
                {
                    var win = parent.FindParentWindow();
                    if (win != null)
                        PopupTreeHelper.CloseAllChildPopups(win);
                    else
                        PopupTreeHelper.ClosePopupsTree(guid);
                    return;
                }

                // e is null when this is called from the delayed leave handler.
                var hited = ((parent as IDrawnElementsHitTester)?.GetHitedDrawnElement(e?.GetPosition(parent) ?? Mouse.GetPosition(parent)));
                if(hited != null && hited == PopupTreeHelper.GetParentDrawnElement(popup))
                    return;
                PopupTreeHelper.CloseAllChildPopupsOfParentWindow(parent);
            }
            catch (Exception exception)
            {
                LogSessions.Main.LogException("in OnPopupWidnowMouseLeave", exception);
            }
        }

        /// <summary>
        /// Restricted counterpart, using Mouse.DirectlyOver. Every path ends in break, so the loop
        /// body runs once; returning to the parent run keeps the popup open.
        /// </summary>
        public static void OnPopupWindowMouseLeaveRestricted(object sender, MouseEventArgs e)
        {
            var popup = (PopupWindow)sender;
            var guid = PopupTreeHelper.GetGuid(popup);

            do
            {
                var parentCell = (DependencyObject)Mouse.DirectlyOver;
                if (parentCell == null)
                {
                    PopupTreeHelper.ClosePopupsTree(guid);
                    break;
                }

                if (Equals(parentCell, PopupTreeHelper.GetParentElement(popup)))
                    break;

                var win = parentCell.FindParentWindow();
                if (win != null)
                {
                    PopupTreeHelper.CloseAllChildPopups(win);
                    break;
                }

                PopupTreeHelper.ClosePopupsTree(guid);
                break;
            }
            while (true);
        }

        /// <summary>
        /// Configures the popup in place and returns the same instance: height fits the working
        /// area, it drags with the left mouse, pins on right click or move, and closes on left
        /// click.
        /// </summary>
        private PopupWindow CreatePopupWindow(PopupWindow popup)
        {
            popup.ReduceHeightToFitWorkingArea().ToMoveWindowByLeftMouse(true).ToPinOnRightClick().ToPinOnMoved(true).ToCloseOnLeftClick(true, null);
            return popup;
        }

        private TextBlock CreateTextBlock(string text = null)
        {
            var runAny = new TextBlock
            {
                FontSize = 14,
                Foreground = ConfigPostflopDiagram.RestrictedDiagramTextForegound,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                Text = text
            };
            return runAny;
        }

        /// <summary>
        /// Creates the group entry on first use, so PreflopRangeGroupDatas holds only groups that
        /// received hands.
        /// </summary>
        private PreflopRangeGroupData GetOrCreateGroupDataForPreflopNumber(byte handNumber)
        {
            var group = GetPreflopRangeGroupForPreflopHandNumber(handNumber);
            if (PreflopRangeGroupDatas.TryGetValue(group, out var data) == false)
                PreflopRangeGroupDatas.Add(group, data = new PreflopRangeGroupData(group));

            return data;
        }

        /// <summary>
        /// The first configured group whose HitsHand matches wins, so group order matters when
        /// groups overlap; a hand number that no group covers throws.
        /// </summary>
        private PreflopRangeGroup GetPreflopRangeGroupForPreflopHandNumber(byte preflopHandNumber)
        {
            var group = ConfigPreflopDiagram.PreflopRangeGroups.FirstOrDefault(x => x.HitsHand(preflopHandNumber));
            if (group == null)
                throw new InvalidOperationException($@"Can't find preflop group for preflopHandNumber={preflopHandNumber}");

            return group;
        }

        /// <summary>
        /// The first three items differ only in export routine and format, and the last copies
        /// plain numbers. All four are enabled only while some rendered cell has data to export.
        /// </summary>
        ContextMenu GetContextMenu(PreflopDiagramDataRendered diagramRendered)
        {
            return new ContextMenu()
            {
                Items =
                {
                    new MenuItem()
                    {
                        Header = Properties.MainWindow.CopyOneColorOneWeight,
                        Command = new RelayCommand(() => CopyOneColorOneWeightExecute(ExportPreflopRangeFormats.SimplePostflop), CanCopyCellData),
                    },
                    new MenuItem()
                    {
                        Header = Properties.MainWindow.CopyOneColorOneWeightCrev,
                        Command = new RelayCommand(() => CopyOneColorOneWeightExecute(ExportPreflopRangeFormats.CardrunnersEV), CanCopyCellData),
                    },
                    new MenuItem()
                    {
                        Header = Properties.MainWindow.CopyOneCellOneWeight,
                        Command = new RelayCommand(() => CopyOneCellOneWeightExecute(ExportPreflopRangeFormats.SimplePostflop), CanCopyCellData)
                    },
                    new MenuItem()
                    {
                        Header = Properties.MainWindow.CopyJustNumbers,
                        Command = new RelayCommand(CopyNumbersExecute, () => CanCopyCellData())
                    }
                }
            };

            // Reads the cells of the rendered element captured here, while the copy commands read
            // the Cells field.
            bool CanCopyCellData()
            {
                return diagramRendered.Cells.Any(x => x.HasDataToExport);
            }
        }

        /// <summary>
        /// Copies unconditionally, unlike the two routines below, which skip a null export.
        /// </summary>
        public void CopyNumbersExecute()
        {
            Clipboard.SetText(PreflopDiagramExportHelper.ExportNumbers(Cells).ToString());
        }

        public void CopyOneCellOneWeightExecute(ExportPreflopRangeFormats format)
        {
            var result = PreflopDiagramExportHelper.ExportOneCellOneWeight(Cells, format);
            if (result != null)
                Clipboard.SetText(result.ToString());
        }

        public void CopyOneColorOneWeightExecute(ExportPreflopRangeFormats format)
        {
            // Passes true when the last action is unknown or a raise, and false only for a known
            // call.
            var result = PreflopDiagramExportHelper.ExportOneColorOneWeight(Cells, _isLastActionRaise == null || _isLastActionRaise.Value, format);
            if (result != null)
                Clipboard.SetText(result.ToString());
        }
    }
}
