/*
 * Builds a row's display title for a WPF multi-binding, where the first bound value is the row
 * item and the second an optional object that formats it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Converters;

namespace ZenreVex.DataView
{
    public class ReportRowTitleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            IReportRowTitleConverter converter = values[1] as IReportRowTitleConverter;
            // Without that formatter, or when it declines the item, the title falls back to the
            // item's ToString.
            if (converter != null && converter.CanConvert(values[0]))
            {
                return converter.Convert(values[0]);
            }
            return values[0].ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
