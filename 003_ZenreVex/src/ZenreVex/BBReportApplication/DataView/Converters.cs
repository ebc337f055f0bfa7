/*
 * Two WPF value converters: one returns Auto grid sizing for a null value and a single star share
 * of the remaining space otherwise, and the other turns a tournament count into a label.
 */
using System;
using System.Globalization;
using System.Windows;
using Common;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
    public class NullToGridLengthConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? GridLength.Auto : new GridLength(1, GridUnitType.Star);
        }
    }
    
    public class TournamentsCountToStringConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var count = (int)value;

            // Only a count of exactly 1 takes the singular label; 0 and larger counts use the
            // plural, with the number formatted by ToStringWithComma.
            if (count == 1)
                return "1 " + Properties.Poker.Tournament;
                
            return count.ToStringWithComma() + " " + Properties.Poker.Tournaments;
        }
    }
}
