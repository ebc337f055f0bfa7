/*
 * Shows one seat's showdown cards and all-in equity on a table HUD and keeps the views in step
 * when one is dragged. OnShowdownSeatHudInfoChanged stores info only for this seat and flags a
 * rebuild. GetRootView then builds a bordered card strip that hides after loading. Dragging a view
 * publishes a table-relative delta, and OnControlMovedHandler applies that delta to the other
 * views whose HudDeltaParams are equal.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Hud.Entities;
using ZenreVex.Hud.Helpers;
using Common;
using static Common.Workflow;

namespace ZenreVex.Hud.Controls
{
    public partial class ShowdownHudSeatViewLogical : FrameworkElementLogical
    {
        private readonly int seatNmb;
        private ShowdownSeatHudInfo showdownSeatHudInfo = null;
        private readonly StatisticsViewContext context;

        public readonly HudDeltaParams HudDeltaParams;
        public int SeatNmb => seatNmb;

        /// <summary>
        /// Info for other seats is ignored, so every seat view can be sent every update.
        /// </summary>
        public void OnShowdownSeatHudInfoChanged(ShowdownSeatHudInfo info)
        {
            if (info.SeatNmb == SeatNmb)
            {
                showdownSeatHudInfo = info;
                RequiresUpdate = true;
            }
        }

        public override FrameworkElement GetRootView()
        {
            // When there are no cards, no view is built and null is returned.
            if (showdownSeatHudInfo?.Cards != null)
            {
                StackPanel sp = new StackPanel()
                    .WithChildren(CardsStringToViewConverter
                    .Convert(showdownSeatHudInfo.Cards.AbbreviationAhJs)
                    .PackIntoBorder("#323232".ToBrush(), 3)
                    .WithPadding(4));

                // Equity is rounded to a whole percent, so 63.7 shows as 64%.
                if (showdownSeatHudInfo.AllinEquity != null)
                    sp.AddChild(new TextBlock()
                    {
                        Text = $"{showdownSeatHudInfo.AllinEquity.Value.Rounded(0)}%",
                        Foreground = Brushes.White,
                        FontSize = 13
                    }.AlignToCenter());

                Border border = sp.PackIntoBorder("#323232".ToBrush(), 0.7).WithPadding(4);

                border.ToolTip = showdownSeatHudInfo.Nickname;

                HudMovingHelper.BindToMovingEvents(border, OnControlMoved);

                // The view is passed to HideAfterLoaded with 8000, so it hides on its own some
                // time after it loads.
                return this.SetProperties(border).HideAfterLoaded(8000);
            }

            return null;
        }

        private void OnControlMoved(object sender, MovingHelper.MovedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // Nothing is published when there is no table manager or client area, or when the
            // element is not inside a Grid.
            Rect? tableRect = context.TableHudManager?.GetTablePrescaleClientArea();

            if (fe.Parent is Grid && tableRect.HasValue)
            {
                // The delta is made relative to the table's prescale size so that other views can
                // apply it at any table scale. If the view was dragged outside the grid, the delta
                // is first shifted back toward the visible area.
                Point delta = HudMovingHelper.GetDeltaRelativeSize(tableRect.Value, e.Delta);

                if (HudMovingHelper.IsOutParentGrid(fe))
                    delta = delta.Shift(HudMovingHelper.ShiftToVisibleArea(fe, tableRect.Value));

                EventAggregator.GetEvent<ShowdownSeatViewMoved>().Publish(new ShowdownSeatViewMovedEventArgs
                {
                    Delta = delta,
                    ViewLogical = this
                });
            }
        }

        private void OnControlMovedHandler(ShowdownSeatViewMovedEventArgs e)
        {
            // The sender is skipped because it has already moved. Views with no root view, or with
            // different HudDeltaParams, stay where they are.
            if (RootView != null && e.ViewLogical != this && e.ViewLogical.HudDeltaParams.Equals(HudDeltaParams))
            {
                Rect? tableRect = context.TableHudManager?.GetTablePrescaleClientArea();

                if (tableRect.HasValue)
                    HudMovingHelper.ShiftByRelativeDelta(RootView, tableRect.Value, e.Delta);
            }
        }
    }
}
