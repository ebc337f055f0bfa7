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
    }
}
