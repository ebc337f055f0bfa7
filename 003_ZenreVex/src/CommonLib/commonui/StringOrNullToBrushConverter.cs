using System;
using System.Globalization;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// Colour string to its shared brush; no colour gives no brush.
    /// </summary>
    public class StringOrNullToBrushConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = value as string;
            return string.IsNullOrEmpty(color) ? null : BrushCache.Default.GetBrush(color);
        }
    }
}
