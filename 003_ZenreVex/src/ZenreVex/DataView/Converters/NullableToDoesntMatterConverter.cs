/*
 * Shows the localized "doesn't matter" text in place of a null value and turns that text back into
 * null, so a nullable setting survives the round trip.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.Properties;

namespace ZenreVex.DataView;

public class NullableToDoesntMatterConverter : MarkupConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return Properties.Common.DoesntMatter;
        }

        return value;
    }

    public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only this exact resource value maps back to null; any other value passes through
        // unchanged.
        if (Equals(value, Properties.Common.DoesntMatter))
        {
            return null;
        }

        return value;
    }
}
