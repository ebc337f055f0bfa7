/*
 * Turns a TimeSpan into a column width. The text that TimeSpanToLengthInHoursConverter produces
 * for it is measured in Roboto at size 14, and 4 units of padding are added.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
	public class SessionLengthMinColumnWidthConverter : MarkupConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			TimeSpan timeSpan = (TimeSpan)value;

			TimeSpanToLengthInHoursConverter toLengthInHoursConverter = new TimeSpanToLengthInHoursConverter();
			string text = (string) toLengthInHoursConverter.Convert(timeSpan, null, null, null);

			FormattedText formattedText = new FormattedText( text,
				CultureInfo.InvariantCulture,
				FlowDirection.LeftToRight,
				FontProvider.Roboto,
				14,
				Brushes.Black );
			return formattedText.Width + 4d;
		}
	}
}
