/*
 * Turns a Rooms value into its full display name. The input must be a Rooms value, or the cast
 * throws.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    public class RoomToFullNameConverter : MarkupConverter
    {
        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return ((Rooms)value).FullName();
        }
    }
}
