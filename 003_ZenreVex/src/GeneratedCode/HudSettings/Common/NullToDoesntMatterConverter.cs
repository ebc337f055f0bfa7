/*
 * Shows null as the localized "doesn't matter" text and any other value as its string. Converting
 * back turns that exact text into null and passes every other value through unchanged, still as
 * displayed.
 */
namespace ZenreVex.Common
{
    using System;
    using System.Globalization;
    using global::Common;
    using Properties;

    public class NullToDoesntMatterConverter : MarkupConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return Common.DoesntMatter;
			}

            return value.ToString();
		}

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string && Equals(value, Common.DoesntMatter))
            {
                return null;
            }

            return value;
        }
	}
}
