/*
 * Picks a red brush for a negative amount and a green one otherwise.
 */
using System;
using System.Globalization;
using Common;

namespace ZenreVex.DataView;

public class WonAmountToBrushLightBackgroundConverter : MarkupConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var amount = (double)value;
        // Written as !(amount >= 0), so NaN also gets the red brush; a non-double value fails at
        // the cast above.
        if (!(amount >= 0))
        {
            return "#d63c0c".ToBrush();
        }

        return "#53ae45".ToBrush();
    }
}
