/*
 * Converts a value for display into a nullable container, showing the localized "doesn't matter"
 * text when the value or the value in its container is null. Converting back turns that text into
 * null and a container into its inner value.
 */
namespace ZenreVex.Common
{
    using System;
    using System.Globalization;
    using global::Common;
    using Properties;

    public class NullContainerToDoesntMatterConverter : MarkupConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
		    if (value is NullableContainer)
		    {
		        if (((NullableContainer)value).IsNull)
		        {
		            return Common.DoesntMatter;
		        }

		        // A non-null container is passed through as is, not wrapped again.
		        return value;
		    }

		    // Any other value is wrapped, so a non-null result is always a container.
		    NullableContainer data = new NullableContainer(value);
		    if (data.IsNull)
		    {
		        return Common.DoesntMatter;
		    }

		    return data;
		}

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string && Equals(value, Common.DoesntMatter))
            {
                return null;
            }

            // A value that is neither the text nor a container converts back to null.
            NullableContainer data = value as NullableContainer;
            if (data == null)
            {
                return null;
            }

            return data.Value;
        }
	}
}
