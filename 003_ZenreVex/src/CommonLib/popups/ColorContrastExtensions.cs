using System.Windows.Media;

namespace Common
{
    public static class ColorContrastExtensions
    {
        /// <summary>
        /// The brush that reads on a background of the colour string: black on light colours, white on dark ones.
        /// </summary>
        public static Brush ToContrastBrush(this string color)
        {
            var c = (Color)ColorConverter.ConvertFromString(color);
            double luminance = (0.299 * c.R + 0.587 * c.G + 0.114 * c.B) / 255;
            return luminance > 0.5 ? Brushes.Black : Brushes.White;
        }
    }
}
