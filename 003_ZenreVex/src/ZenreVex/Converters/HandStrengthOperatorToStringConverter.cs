/*
 * Converts a HandStrengthOperators value into the matching localized FilterEditor resource text,
 * in upper case, for display.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.Model;


namespace ZenreVex.FilterEditor
{
    public class HandStrengthOperatorToStringConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((HandStrengthOperators)value)
            {
                case HandStrengthOperators.And:
                    // ToUpper with no argument uses the current thread culture, not the culture
                    // parameter passed to Convert.
                    return Properties.FilterEditor.And.ToUpper();
                case HandStrengthOperators.Or:
                    return Properties.FilterEditor.Or.ToUpper();
                case HandStrengthOperators.Not:
                    return Properties.FilterEditor.Not.ToUpper();
                case HandStrengthOperators.AndNot:
                    return Properties.FilterEditor.AndNot.ToUpper();
                case HandStrengthOperators.OrNot:
                    return Properties.FilterEditor.OrNot.ToUpper();
                // Any value outside the five handled operators throws rather than returning a
                // fallback string.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }
    }
}
