/*
 * Shows a board card string as a bordered, draggable view and keeps board views with the same
 * parameters moving together. OnBoardChanged stores the board and flags an update, and GetRootView
 * then builds the view, which HideAfterLoaded(8000) hides after loading. Each drag is published as
 * a fraction of the table client area, and Logical_HudBoardViewMoved scales that fraction back to
 * pixels for other views with equal HudDeltaParams.
 */
using System;
using System.Text;
using System.Windows;
using ZenreVex.DataView;
using static Common.Workflow;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Hud.Helpers;

namespace ZenreVex.Hud.Controls
{
    public partial class ShowdownHudBoardViewLogical : FrameworkElementLogical
    {
        private readonly HudDeltaParams _hudDeltaParams;
        private string _board;
        private readonly StatisticsViewContext _viewContext;

        public HudDeltaParams HudDeltaParams { get { return _hudDeltaParams; } }

        public void OnBoardChanged(string board)
        {
            // A null board leaves the previous board and the update flag unchanged.
            if (board == null)
                return;

            _board = board;
            RequiresUpdate = true;
        }

        public override FrameworkElement GetRootView()
        {
            if (string.IsNullOrWhiteSpace(_board))
                return null;

            var borderEl = CardsStringToViewConverter.Convert(_board).HideAfterLoaded(8000).
                WithMargin(4, 2, 4, 2).PackIntoBorder("#323232".ToBrush(), 3);

            HudMovingHelper.BindToMovingEvents(borderEl, (s, e) =>
            {
                var element = (FrameworkElement) s;

                var tableArea = _viewContext.TableHudManager?.GetTablePrescaleClientArea();

                if (!tableArea.HasValue || !(element.Parent is Grid))
                    return;

                // Вычисление дельты сдвига в текущем пространстве расположения элемента
                var delta = HudMovingHelper.GetDeltaRelativeSize(tableArea.Value, e.Delta);

                // If the drag left the element outside its grid, the clamp correction is added, so
                // other views receive the position that was actually kept.
                if (HudMovingHelper.IsOutParentGrid(element))
                    delta = delta.Shift(HudMovingHelper.ShiftToVisibleArea(element, tableArea.Value));

                EventAggregator.GetEvent<ShowdownBoardViewMoved>().Publish(
                    new ShowdownBoardViewMovedEventArgs {Delta = delta, ViewLogical = this});
            });

            return SetProperties(borderEl);
        }

        private void Logical_HudBoardViewMoved(ShowdownBoardViewMovedEventArgs obj)
        {
            // Skips its own events, views with different HudDeltaParams, and views that have not
            // been built yet.
            if (RootView == null || obj.ViewLogical == this || !obj.ViewLogical.HudDeltaParams.Equals(this.HudDeltaParams))
                return;

            var tableArea = _viewContext.TableHudManager?.GetTablePrescaleClientArea();
            if (!tableArea.HasValue)
                return;

            HudMovingHelper.ShiftByRelativeDelta(RootView, tableArea.Value, obj.Delta);
        }
    }
}
