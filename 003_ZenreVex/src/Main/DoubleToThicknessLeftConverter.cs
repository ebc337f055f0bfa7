/*
 * Turns a bound double into a Thickness with only the left side set, so 12.0 becomes Thickness(12,
 * 0, 0, 0).
 */
using System;
using System.Windows;
using System.Windows.Markup;
using Common;

namespace ZenreVex.Common
{
    public class DoubleToThicknessLeftConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new Thickness((double)value, 0, 0, 0);
        }
    }
}
