using System.Collections.Concurrent;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// Frozen brushes by their colour string ("#262626", "Red", ...), made once and shared by the views that draw them.
    /// </summary>
    public class BrushCache
    {
        public static readonly BrushCache Default = new BrushCache();

        private readonly ConcurrentDictionary<string, Brush> brushes = new ConcurrentDictionary<string, Brush>();

        public Brush GetBrush(string color)
        {
            if (string.IsNullOrEmpty(color))
                return Brushes.Transparent;
            return brushes.GetOrAdd(color, CreateBrush);
        }

        private static Brush CreateBrush(string color)
        {
            var brush = (Brush)new BrushConverter().ConvertFromString(color);
            if (brush.CanFreeze)
                brush.Freeze();
            return brush;
        }
    }
}
