/*
 * Supplies the chip and heap limits for a multi-value binding converter; only the forward
 * direction is usable, since converting back always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenreVex.Replayer.Chips
{
    public partial class BetAmountToChipsViewConverter : IMultiValueConverter
    {
        public int MaxChipCount { get; set; }

        public int MaxHeapCount { get; set; }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
