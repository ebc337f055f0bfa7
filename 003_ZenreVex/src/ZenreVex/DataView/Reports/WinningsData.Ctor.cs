using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class WinningsData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData(bool isTourney, Currencies currency)
        {
            _currency = currency;
            _amountUnits = isTourney ? AmountUnits.Chip : currency.ToAmountUnits();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData(ReportHandData reportHandData)
            : this(reportHandData.IsTourney, ConfigCurrencies.I.MainCurrency)
        {
            Add(reportHandData);
        }
    }
}
