/*
 * Turns a bound value into a description view: null gives null, a Filter is used as is, and
 * anything else is read as an integer and looked up as a Filter.
 */
#region

using System;
using System.Globalization;
using ZenreVex.Common;
using ZenreVex.Model;
using System.Windows.Controls;

#endregion

namespace ZenreVex.DataView
{
    public class FilterToDescriptionConverter : global::Common.MarkupConverter
    {
        #region Methods

        public override object Convert(object value, Type targetType, object parameter,
                                       CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Any value that is not a Filter must be a boxed Int32, or the cast throws
            // InvalidCastException.
            Filter filter = value is Filter
                                ? (Filter) value
                                : ((Int32) value).GetFilter();

            // When the integer lookup finds no filter, null is returned.
            if (filter != null) return new AutoDescriptionView(filter, true);
            return null;
        }

        #endregion
    }
}
