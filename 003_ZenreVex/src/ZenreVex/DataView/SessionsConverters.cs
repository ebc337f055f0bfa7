/*
 * Turns session time data into display text for WPF bindings: a start/end pair becomes a date
 * range, and a session or a TimeSpan becomes a length in hours and minutes. The range converter's
 * ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class SessionsDateRangeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays MaxValue unless both bound values are DateTime, which selects the all-time
            // label; a bound end of DateTime.MaxValue gives the same label.
            DateTime dateEnds = DateTime.MaxValue;

            if (values[0] is DateTime && values[1] is DateTime)
            {
                dateEnds = (DateTime)values[1];
            }

            DateTime start = values[0] is DateTime ? (DateTime)values[0] : DateTime.MinValue;

            if (dateEnds == DateTime.MaxValue)
                return Properties.Common.AllTime;

            // Spans under 24 hours, negative ones included, also print clock times, so a 09:00 to
            // 17:30 range shows both times; longer spans print dates only.
            TimeSpan difference = dateEnds - start;

            //This check is useful for Sessions window
            if (difference.TotalHours < 24)
                return $"{start.ToString("dd.MM.yyyy H:mm")} - {dateEnds.ToString("dd.MM.yyyy H:mm")}";

            return $"{start.ToString("dd.MM.yyyy")} - {dateEnds.ToString("dd.MM.yyyy")}";

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class SessionsDateToStringConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }
    }

    public class SessionToSessionLengthConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a CashSessionViewModel, or the cast throws
            // InvalidCastException.
            CashSessionViewModel sessionViewModel = (CashSessionViewModel)value;
            TimeSpan totalLengthTimeSpan = sessionViewModel.DateEnds - sessionViewModel.DateStarts;

            // TotalHours is truncated and includes days, while Minutes is only the minute part, so
            // 26 hours 10 minutes prints "26h 10m" and 45 minutes prints "45m".
            if ((int)totalLengthTimeSpan.TotalHours > 0)
                return string.Format("{0}h {1}m", (int)totalLengthTimeSpan.TotalHours, totalLengthTimeSpan.Minutes);

            return string.Format("{0}m", totalLengthTimeSpan.Minutes);
        }
    }

    public class TimeSpanToLengthInHoursConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimeSpan totalLengthTimeSpan = (TimeSpan)value;

            // Same hours-and-minutes rule as the session converter, applied to a TimeSpan bound
            // directly.
            if ((int)totalLengthTimeSpan.TotalHours > 0)
                return string.Format("{0}h {1}m", (int)totalLengthTimeSpan.TotalHours, totalLengthTimeSpan.Minutes);

            return string.Format("{0}m", totalLengthTimeSpan.Minutes);
        }
    }
}
