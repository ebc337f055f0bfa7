/*
 * Multi-binding converter that turns two doubles into a margin whose left and top are the X and Y
 * values, offsetting an element by that amount.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZenreVex.Common
{
    public class XYToMarginConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both values must be boxed doubles in X, Y order; for example (12, 30) gives left 12,
            // top 30, with zero right and bottom.
            return new Thickness((double)values[0], (double)values[1], 0, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
