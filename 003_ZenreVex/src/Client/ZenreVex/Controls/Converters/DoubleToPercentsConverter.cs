using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Common.Controls.Converters
{
    public class DoubleToPercentsConverter : MarkupConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (null == value)
            {
                value = 0D;
            }
            return ((double)value * 100D).Rounded(0) + "%";
        }
    }
}
