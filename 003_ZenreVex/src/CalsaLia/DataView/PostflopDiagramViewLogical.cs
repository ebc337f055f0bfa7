/*
 * Builds a compact postflop diagram for a statistics view and opens popups when the user hovers
 * over it. OnModelUpdated rebuilds the shared Cells list from a data proxy fetched for the
 * configured filter, keeping only hands that pass the player's bet-sizing and board-type settings.
 * GetRootView then turns Cells into one of two views: a drawn diagram inside a border, or, when
 * restrictions apply, a line of group abbreviations. Cells must be filled before the root view is
 * built. Hovering a drawn cell opens a large diagram popup, and hovering a text run opens a hand
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Controls.AttachedEvents;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Hud;
using ZenreVex.Model;
using ObteTia;
using ObteTia.Controls;

namespace ZenreVex.DataView
{
	public partial class PostflopDiagramViewLogical : FrameworkElementLogical
	{
		/// <summary>
		/// Shared by every instance and passed to each rendered diagram view.
		/// </summary>
		public static BrushCache PostflopDigramBrushCache = new BrushCache();

		public const double MinWidthPerCell = 25;
		public const double MinHeightPerCell = 15;

		/// <summary>
		/// Supplies the filter id and the per-view display options, such as orientation and the
		/// personal weak-hands setting.
		/// </summary>
		private readonly Model.PostflopDiagramCellContent viewProps;
		private readonly StatisticsViewData statViewData;
		private readonly StatisticsViewContext statViewContext;

		/// <summary>
		/// When set, only cells played against the hero pass ApplyCellDataFilter.
		/// </summary>
		private readonly bool IsUsePlayerPostflopDiagramCell;

		public double MinWidth;
		public double MinHeight;

		public List<PostflopDiagramCellRenderData> Cells;

		/// <summary>
		/// Zero means no bet-sizing restriction; any other value must equal the cell's BetSizingId.
		/// </summary>
		private readonly int PlayerPostflopDiagramBetOption;
		/// <summary>
		/// Zero means no board-type restriction; any other value must equal the cell's
		/// BoardGroupId.
		/// </summary>
		private readonly int PlayerPostflopDiagramBoardType;

		public bool ShowWeakHandsPercent;
		/// <summary>
		/// Whole-number percentage, filled only when ShowWeakHandsPercent is true.
		/// </summary>
		public int WeakHandsPercent;

		private Brush separatorBrush;

		private void OnModelUpdated()
		{
			// Clearing first keeps cells from a previous update out of the new set.
			Cells.Clear();
			UpdateVisibleCellData();
			RequiresUpdate = true;
		}

		private void UpdateVisibleCellData()
		{
			PostflopDiagramDataProxy diagramDataProxy = GetPostflopDigramDataProxy(viewProps.FilterId);
			// A zero total also guards the weak-hands division below against dividing by zero.
			if (diagramDataProxy == null || diagramDataProxy.TotalHands == 0)
				return;
			// Cells with no hits are skipped, and each render data receives the Cells list it is
			// being added to.
			foreach (PostflopDiagramCellDataProxy p in diagramDataProxy.ListCellDataProxies.Where(x => x.HitedHandsCount > 0))
				Cells.Add(new PostflopDiagramCellRenderData(viewProps, p, diagramDataProxy, Cells));

			// Personal view options take priority over the global diagram configuration.
			ShowWeakHandsPercent = viewProps.IsOptionsPersonal() ? viewProps.ShowWeakHandsPercent : ConfigPostflopDiagram.I.ShowWeakHandsPercent;
			if (ShowWeakHandsPercent)
				WeakHandsPercent = (int)Math.Round(diagramDataProxy.ListCellDataProxies.Where(x => x.FilterGroup.IsWeak).Sum(x => x.HitedHandsCount) * 100d / diagramDataProxy.TotalHands);
		}

		private PostflopDiagramDataProxy GetPostflopDigramDataProxy(int filterId)
		{
			Filter filter = filterId.GetEntity<Filter>();
			if (filter == null)
				return null;
			// Returns null when StatData is null, so callers must handle a missing proxy.
			return statViewData.StatData?.GetPostlopDiagramDataProxy(filter, ApplyCellDataFilter, !statViewContext.IsRangeResearchReport);
		}

		/// <summary>
		/// Predicate passed to the data layer to decide whether each hand record counts toward the
		/// diagram.
		/// </summary>
		private bool ApplyCellDataFilter(PostflopCellHandData cell)
		{
			if (IsUsePlayerPostflopDiagramCell && !cell.VsHero)
				return false;
			if ((PlayerPostflopDiagramBetOption != 0) && cell.BetSizingId != PlayerPostflopDiagramBetOption)
				return false;
			// The board-type check comes last, so its result decides the outcome once the earlier
			// checks pass.
			if (PlayerPostflopDiagramBoardType != 0)
				return cell.BoardGroupId == PlayerPostflopDiagramBoardType;
			return true;
		}

		/// <summary>
		/// Ignores the existing view and builds a fresh one each time.
		/// </summary>
		public override FrameworkElement UpdateRootView(FrameworkElement rootView) => GetRootView();

		public override FrameworkElement GetRootView()
		{
			if (statViewContext.IsRestrictionsApplied)
				return GenerateRestrictedView();

			PostflopDiagramViewRendered diagramView = SetProperties(new PostflopDiagramViewRendered(this, PostflopDigramBrushCache));
			diagramView.MinHeight = MinHeight;
			diagramView.MinWidth = MinWidth;
			if (!viewProps.IsVertical)
			{
				// A horizontal diagram is a single strip with a fixed height, and MinHeight still
				// applies.
				diagramView.Height = 16;
			}

			ClippingBorder wrapBorder = new ClippingBorder
			{
				Padding = new Thickness(4, 2, 4, 2),
				CornerRadius = new CornerRadius(3),
				Child = diagramView
			};
			// The border is hidden when there are no cells or every cell has zero hands.
			if (Cells.Count == 0 || !Cells.Any(x => x.HandsCount > 0))
				wrapBorder.Visibility = Visibility.Collapsed;

			DrawnElementMouseEvents.SetEnabled(diagramView, true);
			// Hovering a drawn cell routes that cell to OnDrawnElementMouseEvent.
			DrawnElementMouseEvents.AddMouseHoverDrawnElementHandler(diagramView, OnDrawnElementMouseEvent);

			diagramView.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;

			return wrapBorder;
		}

		/// <summary>
		/// Shows each group abbreviation separated by slashes, followed by the total hand count,
		/// with every run opening its own hand-list popup on hover.
		/// </summary>
		private FrameworkElement GenerateRestrictedView()
		{
			TextBlock tb = new TextBlock
			{
				FontSize = 12,
				Foreground = ConfigPostflopDiagram.RestrictedDiagramTextForegound,
				TextWrapping = TextWrapping.Wrap,
				VerticalAlignment = VerticalAlignment.Center
			};
			for (int i = 0; i < Cells.Count; i++)
			{
				PostflopDiagramCellRenderData renderData = Cells[i];
				if (i != 0)
					tb.Inlines.Add(new Run(" / ") { Foreground = separatorBrush });
				// The Tag holds the group id that OnRestrictedViewMouseHover reads back.
				Run filterNameRun = new Run(renderData.FilterGroup.Abbreviation) { Tag = renderData.FilterGroupId };
				MouseHovering.SetEnable(filterNameRun, true);
				MouseHovering.AddMouseHoverHandler(filterNameRun, OnRestrictedViewMouseHover);
				MouseHovering.SetDelayMs(filterNameRun, ConfigStatsPopupGeneral.HoverDelay(statViewContext.IsHud));
				filterNameRun.MouseLeave += (s, e) =>
				{
					filterNameRun.FontWeight = FontWeights.Normal;
					PopupTreeHelper.OnMousLeaveRootElement(s, e);
				};
				tb.Inlines.Add(filterNameRun);
			}
			int totalHands = Cells.Sum(x => x.HandsCount);
			if (totalHands > 0)
			{
				Run totalHandsRun = new Run($" ({totalHands})");
				// Tag 0 marks the total run, which the hover handler treats as all hands.
				totalHandsRun.Tag = 0;
				MouseHovering.SetEnable(totalHandsRun, true);
				MouseHovering.AddMouseHoverHandler(totalHandsRun, OnRestrictedViewMouseHover);
				MouseHovering.SetDelayMs(totalHandsRun, ConfigStatsPopupGeneral.HoverDelay(statViewContext.IsHud));
				totalHandsRun.MouseLeave += (s, e) =>
				{
					totalHandsRun.FontWeight = FontWeights.Normal;
					PopupTreeHelper.OnMousLeaveRootElement(s, e);
				};
				tb.Inlines.Add(totalHandsRun);
			}
			// Clears any bold weight left on the runs when the pointer leaves the whole text
			// block.
			tb.MouseLeave += (o, args) => { tb.Inlines.OfType<Run>().ForEach(x => x.FontWeight = FontWeights.Normal); };
			return tb;
		}

		private void OnRestrictedViewMouseHover(object s, RoutedEventArgs e)
		{
			Run run = (Run)s;
			run.FontWeight = FontWeights.Bold;

			// Closes the popups already open in this window so that only one hover popup is shown.
			PopupTreeHelper.CloseAllChildPopupsOfParentWindow(run);
			// The cast needs an int Tag, and both kinds of run set one.
			int filterGroupId = (int)run.Tag;
			PopupWindow childPopup = null;
			if (filterGroupId == 0)
				childPopup = CreatePopupWindow(PopupWindow.CreateHandsListPopup(HandListView.Create(GetAllHandsProps2(GetPostflopDigramDataProxy(viewProps.FilterId)).ToList()).RestrictHeight()));
			else
				childPopup = CreatePopupWindow(
					PopupWindow.CreateHandsListPopup(HandListView.Create(GetHandsAvailableProps2(GetPostflopDigramDataProxy(viewProps.FilterId), filterGroupId).ToList()).RestrictHeight()));
			childPopup.Title = filterGroupId == 0 ? "all hands" : filterGroupId.GetEntity<FilterGroup>()?.Abbreviation;

			// These links let the popup tree helpers find, close and track this popup from the run
			// or its window.
			PopupTreeHelper.SetGuid(run, childPopup);
			PopupTreeHelper.SetParentElement(childPopup, run);
			PopupTreeHelper.SetChildPopupWindow(run, childPopup);
			Window parentWindow = run.FindParentWindow();
			if (parentWindow != null)
				PopupTreeHelper.SetChildPopupWindow(parentWindow, childPopup);

			childPopup.Show();

			MouseLeaveDelayed.AddMouseLeaveDelayedHandler(childPopup, (fe, fe1) => PreflopDiagramViewLogical.OnPopupWindowMouseLeaveRestricted(fe, null));
		}

		private void OnDrawnElementMouseEvent(object s, DrawnElementEventArgs e)
		{
			UIElement thisElement = (UIElement)s;
			if (statViewContext.IsHud)
			{
				// In the HUD, a global switch can suppress every popup.
				if (HudManager.IsPopupsDisabled)
					return;
			}
			// The drawn element is the PostflopDiagramCellRenderData that was hovered.
			PostflopDiagramCellRenderData cell = e.DrawnElement.Cast<PostflopDiagramCellRenderData>();
			// The proxy is fetched again on each hover, so the popup shows the current data.
			PostflopDiagramDataProxy gridDataProxy = GetPostflopDigramDataProxy(viewProps.FilterId);

			PopupTreeHelper.CloseAllChildPopupsOfParentWindow(thisElement);
			PopupWindow popup = CreatePopupWindow(new PopupWindow(5, 5)
			{
				EnableRootScrollViewer = false,
				Content = new PostflopDiagramLargeView(
					gridDataProxy,
					new SingleFocusedPlayerProvider(statViewData.Player),
					statViewContext.NoteGroups,
					statViewContext,
					GetHandsAvailableProps(gridDataProxy, cell.FilterGroupId),
					viewProps.FilterId)
			});
			PopupTreeHelper.SetGuid(thisElement, popup);
			PopupTreeHelper.SetParentElement(popup, thisElement);
			PopupTreeHelper.SetChildPopupWindow(thisElement, popup);
			PopupTreeHelper.SetParentDrawnElement(popup, e.DrawnElement);
			Window parentWindow = thisElement.FindParentWindow();
			if (parentWindow != null)
				PopupTreeHelper.SetChildPopupWindow(parentWindow, popup);
			popup.Show();

			MouseLeaveDelayed.AddMouseLeaveDelayedHandler(popup, (fe, fe1) => PreflopDiagramViewLogical.OnPopupWidnowMouseLeave(fe, null));
		}

		private PopupWindow CreatePopupWindow(PopupWindow popup)
		{
			// Every popup created here shrinks to fit the working area, moves when dragged with
			// the left mouse button, pins on right-click or on move, and closes on left-click.
			popup.ReduceHeightToFitWorkingArea().ToMoveWindowByLeftMouse(true).ToPinOnRightClick().ToPinOnMoved(true).ToCloseOnLeftClick(true);
			return popup;
		}

		/// <summary>
		/// In hero statistics mode each hand is labelled with its configured hero nickname;
		/// otherwise the viewed player's nickname is used.
		/// </summary>
		private IEnumerable<HandViewProps> GetHandsAvailableProps(PostflopDiagramDataProxy gridDataProxy, int filterGroupId)
		{
			return gridDataProxy.GetHandsForGroup(filterGroupId).Select(x =>
				HandViewProps.Create(x.Hand).Player(statViewContext.IsHerosStatisticsMode ? x.Hand.HeroPlayerByConfig?.Nickname : statViewData.Nickname).Group(x.Group).NoteGroups(statViewContext.NoteGroups).Build());
		}

		/// <summary>
		/// The hand-id variant used by the restricted view passes a null player in hero mode
		/// instead of looking up each hand.
		/// </summary>
		private IEnumerable<HandIdViewProps> GetHandsAvailableProps2(PostflopDiagramDataProxy gridDataProxy, int filterGroupId)
		{
			return gridDataProxy.GetHandsIdsForGroup(filterGroupId).Select(x =>
				HandIdViewProps.Create(x.HandId).Player(statViewContext.IsHerosStatisticsMode ? null : statViewData.Nickname).Group(x.Group).NoteGroups(statViewContext.NoteGroups).Build());
		}

		private IEnumerable<HandViewProps> GetAllHandsProps(PostflopDiagramDataProxy gridDataProxy)
		{
			return gridDataProxy.GetAllHandsGrouped().Select(x =>
				HandViewProps.Create(x.Hand).Player(statViewContext.IsHerosStatisticsMode ? x.Hand.HeroPlayerByConfig?.Nickname : statViewData.Nickname).Group(x.Group).NoteGroups(statViewContext.NoteGroups).Build());
		}

		private IEnumerable<HandIdViewProps> GetAllHandsProps2(PostflopDiagramDataProxy gridDataProxy)
		{
			return gridDataProxy.GetAllHandsIdsGrouped().Select(x =>
				HandIdViewProps.Create(x.HandId).Player(statViewContext.IsHerosStatisticsMode ? null : statViewData.Nickname).Group(x.Group).NoteGroups(statViewContext.NoteGroups).Build());
		}

		public override string ToString()
		{
			Filter filter = viewProps.FilterId.GetEntity<Filter>();
			// Each cell's Percents is followed by a space and CutLastChar is applied to the
			// result; an unknown filter prints as "null".
			return $"PD[{(filter != null ? filter.Name : "null")}][{Cells.AggregateToStr(x => x.Percents.ToString() + " ").CutLastChar()}]";
		}
	}
}
