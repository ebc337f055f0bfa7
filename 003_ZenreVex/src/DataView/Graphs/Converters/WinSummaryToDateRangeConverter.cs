/*
 * Formats a WinGraphSummary as a date range, using day.month.year with dots for its start and end
 * dates.
 */
using System;
using System.Globalization;
using Common;

namespace ZenreVex.DataView
{
    public class WinSummaryToDateRangeConverter : MarkupConverter
    {
        #pragma warning disable 108
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is a direct cast, so any other value type throws InvalidCastException.
            WinGraphSummary summary = (WinGraphSummary)value;

            return string.Format("{0} - {1}", summary.DateStarts.ToString("dd.MM.yyyy"), summary.DateEnds.ToString("dd.MM.yyyy"));
        }
        #pragma warning restore 108
    }
}
