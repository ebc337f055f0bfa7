/*
 * WPF value converter that shows an integer zero as the word "none" and any other integer as its
 * decimal text; values that are not int pass through unchanged.
 */
using System;
using System.Globalization;
using Common;

namespace ZenreVex.PopupHudEditor
{
    public class NicknameMaxLengthConverter : MarkupConverter
    {
        #region Overrides

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int)) return value;
            int val = (int)value;

            return val == 0 ? "none" : value.ToString();
        }

        #endregion
    }
}
