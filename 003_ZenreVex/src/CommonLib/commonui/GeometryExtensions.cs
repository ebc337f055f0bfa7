using System;
using System.Windows;

namespace Common
{
    /// <summary>
    /// Arithmetic on points and rectangles.
    /// </summary>
    public static class GeometryExtensions
    {
        public static Point Shift(this Point point, double dx, double dy)
        {
            return new Point(point.X + dx, point.Y + dy);
        }

        public static Point Shift(this Point point, Point delta)
        {
            return point.Shift(delta.X, delta.Y);
        }

        public static Rect Shift(this Rect rect, double dx, double dy)
        {
            return new Rect(rect.X + dx, rect.Y + dy, rect.Width, rect.Height);
        }

        public static Rect GetIntersectionWith(this Rect rect, Rect other)
        {
            return Rect.Intersect(rect, other);
        }

        public static Point GetMultiplied(this Point point, double factor)
        {
            return new Point(point.X * factor, point.Y * factor);
        }

        /// <summary>
        /// The point of the rectangle nearest to the given point.
        /// </summary>
        public static Point GetNearestPointTo(this Rect rect, Point point)
        {
            return new Point(Math.Max(rect.Left, Math.Min(rect.Right, point.X)), Math.Max(rect.Top, Math.Min(rect.Bottom, point.Y)));
        }
    }
}
