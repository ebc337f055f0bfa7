/*
 * Picks the green brush for amounts of zero or more and the red one for negative amounts.
 */
using System;
using System.Globalization;
using Common;

namespace ZenreVex.DataView
{
    public class WonAmountToBrushConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double.
            return ((double)value) >= 0 ? "#11bb73".ToBrush() : "#e53e74".ToBrush();
        }
    }
}
