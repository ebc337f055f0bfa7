using System.Windows;

namespace Common
{
    public static class RectExtensions
    {
        /// <summary>True when the two cell areas (column, row, column span, row span) share a cell.</summary>
        public static bool OverlayedBy(this Rect rect, Rect other)
        {
            return rect.Left < other.Right && other.Left < rect.Right && rect.Top < other.Bottom && other.Top < rect.Bottom;
        }
    }
}
