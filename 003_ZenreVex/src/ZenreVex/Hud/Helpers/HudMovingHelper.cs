/*
 * Attaches drag behaviour to HUD elements and converts moves between pixels and fractions of the
 * table client area. GetDeltaRelativeSize and ShiftByRelativeDelta are inverses, so a fraction
 * taken on one table size replays proportionally on another. IsOutParentGrid and
 * ShiftToVisibleArea treat the margin as the position inside the nearest parent Grid, and both
 * throw without one.
 */
using Common;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Config;

namespace ZenreVex.Hud.Helpers
{
    public class HudMovingHelper
    {
        public static void BindToMovingEvents(UIElement el, MovingHelper.MovedEventHandler handler)
        {
            MovingHelper.SetMoveByLeftMouse(el, true);
            MovingHelper.SetMoveByRightMouse(el, true);
            MovingHelper.SetContainerType(el, MovingHelper.ContainerTypes.None);
            // This is a lambda, so the lock setting is read each time the condition is checked
            // instead of being fixed at binding.
            MovingHelper.SetCondition(el, () => !ConfigHudGeneral.I.IsHudLocked);
            MovingHelper.SetPublishBoolEventContinuosly(el, true);

            MovingHelper.AddMovedHandler(el, handler);
            MovingHelper.SetEnabled(el, true);
        }

        public static Point GetDeltaRelativeSize(Rect tableArea, Point delta)
        {
            // For an 800x600 area, a (40, -30) pixel drag becomes (0.05, -0.05); a zero-size area
            // gives infinite or NaN parts.
            var result = new Point(delta.X/tableArea.Width, delta.Y/tableArea.Height);

            return result;
        }

        public static bool IsOutParentGrid(FrameworkElement el)
        {
            var parentGrid = el.FindParent<Grid>();
            if (parentGrid == null) throw new InvalidOperationException("Parent grid can't be null");

            var margin = el.Margin;
            // The -1 lets the element touch the edge: in a 500 wide grid, a 100 wide element is
            // still inside at Left 400 but outside at 402.
            if (margin.Left < 0 || margin.Top < 0 || margin.Left + el.ActualWidth - 1 > parentGrid.ActualWidth || margin.Top + el.ActualHeight - 1 > parentGrid.ActualHeight)
                return true;
            return false;
        }

        public static Point ShiftToVisibleArea(FrameworkElement el, Rect tableArea)
        {
            Grid parentGrid = el.FindParent<Grid>();
            if (parentGrid == null) throw new InvalidOperationException("Parent grid can't be null");

            var oldMargin = el.Margin;

            el.Margin = new Thickness(
                Math.Min(parentGrid.ActualWidth - el.ActualWidth - 2, Math.Max(0, el.Margin.Left)),
                Math.Min(parentGrid.ActualHeight - el.ActualHeight - 2, Math.Max(0, el.Margin.Top)),
                0,
                0);
            var delta = new Point((el.Margin.Left - oldMargin.Left) / tableArea.Width, (el.Margin.Top - oldMargin.Top) / tableArea.Height);

            return delta;
        }

        public static void ShiftByRelativeDelta(FrameworkElement el, Rect tableArea, Point delta)
        {
            el.ShiftMargin(tableArea.Width * delta.X, tableArea.Height * delta.Y);
        }
    }
}
