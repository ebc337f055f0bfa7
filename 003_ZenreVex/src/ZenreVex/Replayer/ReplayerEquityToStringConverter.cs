/*
 * Formats a nullable equity number as a whole-number percentage string for WPF bindings, and
 * passes null through as null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Replayer
{
    public class ReplayerEquityToStringConverter : MarkupConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (((double?)value).HasValue == false)
            {
                return null;
            }

            // Math.Round defaults to round-half-to-even, so 62.5 gives "62%" and 63.5 gives "64%".
            // The number is not scaled, and ToString uses the current thread culture rather than
            // the culture argument.
            return System.Convert.ToString(Math.Round((double)value, 0)) + "%";
        }

    }
}
