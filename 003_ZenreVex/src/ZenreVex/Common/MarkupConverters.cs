/*
 * Builds the label for a create shortcut by joining the shared Create resource text, a space, and
 * the resource property named after the value's first generic type argument.
 */
using System;
using System.Globalization;
using System.Linq;
using Common;
using ZenreVex.Common.Controls;

namespace ZenreVex.Common
{
    class MultiEntityTreeToolbarCreateShortcutConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // The lookup needs a generic value type and a static property on the resource class
            // whose name matches that type argument; otherwise indexing or GetValue throws.
            return string.Concat(Properties.Common.Create, " ", typeof(Properties.Common).GetProperty(value.GetType().GetGenericArguments()[0].Name).GetValue(null));
        }
    }
}
