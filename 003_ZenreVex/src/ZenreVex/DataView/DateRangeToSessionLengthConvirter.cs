/*
 * Formats the time between two DateTime bindings, start first and end second, as whole hours and
 * minutes.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenreVex.DataView
{
	public class DateRangeToSessionLengthConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			DateTime starts = (DateTime)values[0];
			TimeSpan timeSpan = ( (DateTime)values[1] ) - starts;
			
			// Hours are truncated: 90 minutes gives "1h 30m", and 45 minutes gives "45m".
			if ((int)timeSpan.TotalHours > 0)
				return $"{(int)timeSpan.TotalHours}h {timeSpan.Minutes}m";
			
			return $"{timeSpan.Minutes}m";
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
