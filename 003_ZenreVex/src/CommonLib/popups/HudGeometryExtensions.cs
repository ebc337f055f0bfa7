using System;
using System.Windows;

namespace Common
{
    /// <summary>
    /// Arithmetic on points and rectangles for placing HUDs on tables (as GeometryExtensions).
    /// </summary>
    public static class HudGeometryExtensions
    {
        /// <summary>
        /// A relative point (0..1 of an area) scaled to the area's size.
        /// </summary>
        public static Point Scale(this Point point, double scaleX, double scaleY)
        {
            return new Point(point.X * scaleX, point.Y * scaleY);
        }

        /// <summary>
        /// The rectangle shrunk by the margin on every side.
        /// </summary>
        public static Rect SubsctractMargin(this Rect rect, double margin)
        {
            return new Rect(rect.X + margin, rect.Y + margin, Math.Max(0, rect.Width - 2 * margin), Math.Max(0, rect.Height - 2 * margin));
        }

        /// <summary>
        /// The rectangle with its top edge moved up by delta (down when delta is negative), the bottom kept.
        /// </summary>
        public static Rect ExtentTop(this Rect rect, double delta)
        {
            return new Rect(rect.X, rect.Y - delta, rect.Width, Math.Max(0, rect.Height + delta));
        }
    }
}
