using System.Windows.Media;

namespace Common
{
    public static class ColorStringExtensions
    {
        /// <summary>
        /// The shared brush of a colour string ("#323232", "Red").
        /// </summary>
        public static Brush ToBrush(this string color)
        {
            return BrushCache.Default.GetBrush(color);
        }

        /// <summary>
        /// A brush of the colour string with the given opacity (0..1).
        /// </summary>
        public static Brush ToBrush(this string color, double opacity)
        {
            var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color)) { Opacity = opacity };
            brush.Freeze();
            return brush;
        }
    }
}
