/*
 * Maps a bound boolean to a font weight, so true shows bold text and false normal text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;

namespace ZenreVex.Common.Controls.Converters
{
    public class BoolToBoldConverter : MarkupConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast requires a bool; null or another type throws.
            return (bool)value ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
