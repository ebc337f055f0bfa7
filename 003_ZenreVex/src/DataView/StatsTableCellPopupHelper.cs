/*
 * Builds popup windows for stats-table cells. GetFilterStatPopupWindow resolves the cell's filter
 * and wraps a preflop or postflop stat view in a description window with move, pin, close and
 * open-main-popup behaviours. GetAssignedPopupWindow resolves an id to a popup, first as a profile
 * and otherwise as a stat page. It wraps the popup's logical in a border and enables note saving
 * for the data's player. AssignPopupOnClick hooks that builder to an element's left click, so each
 * click makes a new window.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public static class StatsTableCellPopupHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Window GetFilterStatPopupWindow(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context)
        {
            // The flags are changed on a clone, so the caller's context keeps its own IsMainPopup
            // and IsStatsPopup values.
            context = context.Clone();

            context.IsMainPopup = false;
            context.IsStatsPopup = true;

            // Null is returned when there is no stat data or the cell's entity has no filter, so
            // callers must handle a missing window.
            if (data.StatData == null) return null;

            var filter = statCellContent.EntityId.GetFilter();
            if (filter == null) return null;
            if (filter.IsPreflopFilter())
            {
                // The content gets an 8-pixel margin inside the dark scroll viewer, and the viewer
                // gets the opposite margin.
                return new PopupWithDescriptionWindow(new PreflopStatPopupView(statCellContent.EntityId, data, context)
                        .WithMargin(8, 8, 8, 8)
                        .PackedIntoDarkScrollViewer()
                        .WithMargin(-8, -8, -8, -8), filter.GetDescriptionView(false))
                    .ReduceHeightToFitWorkingArea()
                    .ToMoveWindowByLeftMouse()
                    .ToPinOnMoved()
                    .ToPinOnRightClick()
                    .ToOpenMainPopupOnClickWithoutMove(data.Player, data.GameTypeOption, context, data.CurrentHand)
                    .ToCloseOnLeftClick();
            }

            return new PopupWithDescriptionWindow(new PostflopStatPopupView(statCellContent.EntityId, data, context)
                    .WithMargin(8, 8, 8, 8)
                    .PackedIntoDarkScrollViewer()
                    .WithMargin(-8, -8, -8, -8), filter?.GetDescriptionView(false))
                .ReduceHeightToFitWorkingArea()
                .ToMoveWindowByLeftMouse()
                .ToPinOnMoved()
                .ToPinOnRightClick()
                .ToOpenMainPopupOnClickWithoutMove(data.Player, data.GameTypeOption, context, data.CurrentHand)
                .ToCloseOnLeftClick();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Window GetAssignedPopupWindow(int popupOnHoverId, StatisticsViewData data, StatisticsViewContext context)
        {
            // The id is first read as a PopupProfile id. If that profile is missing or has no
            // Popup, the same number is searched for among every profile's stat pages.
            var profile = popupOnHoverId.GetEntity<PopupProfile>();

            PopupViewLogical logical = null;

            if (profile?.Popup != null)
            {
                logical = new PopupViewLogical(profile.Popup, data, context);
            }
            else
            {
                //try to find stat page with same id
                var statPage = Workflow.Get<Repository<PopupProfile>>().ListObjects.SelectMany(x=>x.Popup?.StatPages ?? Enumerable.Empty<StatPage>()).FirstOrDefault(x=>x.Id == popupOnHoverId);
                if (statPage != null)
                {
                    // A matching stat page is shown alone, wrapped in a new Popup.
                    logical = new PopupViewLogical(new Popup(statPage), data, context);
                }
            }

             

            if (logical == null) return null;

            var popupWindow = new PopupWindow().ToMoveWindowByLeftMouse().ToPinOnMouseClick();

            BorderLogical borderLogical = new BorderLogical(logical);
            var el = borderLogical.GetRootView();
            // The element is registered as the border's view and stored in RootView before
            // InitializePopup receives the element, the border and the inner logical.
            ManualTreeHelper.SetLogicalView(el, borderLogical);

            borderLogical.RootView = el;
            popupWindow.Content = el;
            ManualPopupHelper.InitializePopup(el, borderLogical, logical);

            // Note saving is switched on for this window, with a helper instance bound to it and
            // the data's player attached.
            SaveNotesInWindowHelper.SetEnabled(popupWindow, true);
            SaveNotesInWindowHelper.SetInstance(popupWindow, new SaveNotesInWindowHelper(popupWindow));
            SaveNotesInWindowHelper.SetPlayer(popupWindow, data.Player);

            return
                popupWindow.ToOpenMainPopupOnClickWithoutMove(data.Player, data.GameTypeOption, context, data.CurrentHand)
                    .ToCloseOnRightClick().ToCloseOnLeftClick();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AssignPopupOnClick(this FrameworkElement el, int assignedPopupId, StatisticsViewData data, StatisticsViewContext context)
        {
            el.MouseLeftButtonDown += (s, e) =>
            {
                // Inside the HUD the click does nothing while HUD popups are disabled. Outside the
                // HUD it always opens a popup.
                if (!context.IsHud || !HudManager.IsPopupsDisabled)
                {
                    var assignedPopup = GetAssignedPopupWindow(assignedPopupId, data, context);
                    if (assignedPopup != null)
                    {
                        // The window is reconfigured for this click path: false is passed to both
                        // pin behaviours, and moving by right mouse is added.
                        assignedPopup.ToPinOnMouseClick(false)
                            .ToPinOnMoved(false)
                            .ToMoveByRightMouse()
                            .ToMoveWindowByLeftMouse()
                            .ToCloseOnRightClick()
                            .ToCloseOnLeftClick();
                        assignedPopup.Show();
                        // The click is marked handled only when a window was shown. An unresolved
                        // id leaves the event free to reach other handlers.
                        e.Handled = true;
                    }
                }
            };
        }
    }
}
