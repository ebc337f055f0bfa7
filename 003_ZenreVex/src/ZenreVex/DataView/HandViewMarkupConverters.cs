/*
 * Converters for WPF bindings that turn a parsed poker hand into a HandView, and numbers into
 * display text. The hand converter builds its HandView through the HandViewProps builder. The
 * amount converters format a double with a unit abbreviation through WinGraphHelper.GetTitle. The
 * count converter picks a singular or plural label.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Common;
using ZenreVex.Common;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
    #region hand to dataview hand convert

    public class HandToHandViewConverter : MarkupConverter
    {
        public bool DisplayDatePlayed { get; set; }

        public string Heroname { get; set; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes the cast and yields null, but any other non-Hand value throws
            // InvalidCastException.
            ParseAndProcess.Hand hand = (ParseAndProcess.Hand) value;
            if (hand == null)
                return null;

            // A set Heroname takes precedence over the hand's own hero name.
            return new HandView(HandViewProps.Create(hand)
                .Player(Heroname ?? hand.Heroname)
                .DisplayDatePlayed(DisplayDatePlayed)
                .Build());
        }
    }

    #endregion

    public class DoubleToAmountInUnitsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Yields null unless the first value is a double and the second an AmountUnits, such
            // as while a binding still supplies an unset value.
            if (values[0] is double && values[1] is AmountUnits)
            {
                var value = (double) values[0];
                var units = ((AmountUnits) values[1]).ToAbbreviation();
                return WinGraphHelper.GetTitle(value, units);
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way binding is supported.
            throw new NotImplementedException();
        }
    }

    public class DoubleToDollarConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is rounded to two decimals and always labelled as USD, and it must be a
            // boxed double, since a boxed int fails the unboxing cast.
            string title = WinGraphHelper.GetTitle(((double)value).Rounded(2), AmountUnits.USD.ToAbbreviation());
            return title;
        }
    }

    public class DoubleToAmountInCurrencyConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] is double && values[1] is Poker.Currencies)
            {
                var value = (double) values[0];
                var units = ((Poker.Currencies) values[1]).ToAbbreviation();
                return WinGraphHelper.GetTitle(value, units);
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class HandsCountToStringConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int for this unboxing cast to succeed.
            int handsCount = (int) value;
            
            // Only exactly 1 takes the singular, so 0 gives "0" with the plural label.
            if(handsCount == 1)
                return $"1 {Properties.Common.Hand}";

            return $"{handsCount.ToStringWithComma()} {Properties.Common.Hands}";
        }
    }
}
