using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenreVex.Replayer.Chips
{
    public partial class BetAmountToChipsViewConverter
    {
        /// <summary>
        /// values: the bet amount and the chips it may be paid with; gives the heaps of chips that show it.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 2 || !(values[1] is List<ReplayerChip> possibleChips))
                return null;
            double amount = System.Convert.ToDouble(values[0], CultureInfo.InvariantCulture);
            return ChipHelper.GetChipHeaps(ChipHelper.GetChips(amount, possibleChips), MaxHeapCount, MaxChipCount);
        }
    }
}
