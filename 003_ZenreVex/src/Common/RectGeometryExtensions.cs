using System.Windows;

namespace Common
{
    /// <summary>
    /// The centre, rounding and covering of rectangles.
    /// </summary>
    public static class RectGeometryExtensions
    {
        public static Point Center(this Rect rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        /// <summary>
        /// The rectangle with its position and size rounded as <see cref="DoubleCompareExtensions.Rounded"/> rounds.
        /// </summary>
        public static Rect Rounded(this Rect rect, int digits = 2)
        {
            return new Rect(rect.X.Rounded(digits), rect.Y.Rounded(digits), rect.Width.Rounded(digits), rect.Height.Rounded(digits));
        }

        /// <summary>
        /// True when the other rectangle holds the whole rectangle.
        /// </summary>
        public static bool IsCoveredBy(this Rect rect, Rect other)
        {
            return other.Contains(rect);
        }
    }
}
