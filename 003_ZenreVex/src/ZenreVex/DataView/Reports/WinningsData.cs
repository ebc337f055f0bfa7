/*
 * Accumulates money and big-blind totals for a group of poker hands, together with the hand count,
 * and derives win rates per 100 hands from them. Single hands are added through
 * Add(ReportHandData), while Add(WinningsData) merges another accumulator; both change this
 * instance and return it, so calls can be chained. AmountWon, AllinEv and RakePaid are held in
 * this object's AmountUnits and Currency, so those should be set before anything is added. The BB
 * totals and the hand count do not depend on them.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class WinningsData
    {
        private double _amountWon;
        private double _allinEv;
        private double _amountWonInBB;
        private double _allInEvInBB;
        private double _rakePaid;
        private int _handsCount;
        /// <summary>
        /// Compared in Add(WinningsData): equal units are summed directly, and differing units must
        /// both be currencies.
        /// </summary>
        private AmountUnits _amountUnits;
        private Currencies _currency;

        public double AmountWon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _amountWon;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _amountWon = value;
        }
        public double AllinEv
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _allinEv;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _allinEv = value;
        }
        public double AmountWonInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _amountWonInBB;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _amountWonInBB = value;
        }
        public double AllInEvInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _allInEvInBB;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _allInEvInBB = value;
        }
        public double RakePaid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _rakePaid;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _rakePaid = value;
        }
        public int HandsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _handsCount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _handsCount = value;
        }
        public AmountUnits AmountUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _amountUnits;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _amountUnits = value;
        }
        public Currencies Currency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _currency;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _currency = value;
        }

        /// <summary>
        /// Big blinds won per 100 hands, passed through Rounded(1); with no hands it returns 0
        /// instead of dividing by zero. Example: AmountWonInBB 15 over HandsCount 300 gives 15 *
        /// 100 / 300 = 5.
        /// </summary>
        public double WinRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (HandsCount <= 0)
                {
                    return 0;
                }
                else
                {
                    return (AmountWonInBB * 100 / HandsCount).Rounded(1);
                }
            }
        }

        /// <summary>
        /// Uses the same formula as WinRate, but on the all-in EV total, so the two rates can be
        /// compared directly.
        /// </summary>
        public double EvWinRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (HandsCount <= 0)
                {
                    return 0;
                }
                else
                {
                    return (AllInEvInBB * 100 / HandsCount).Rounded(1);
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData Add(ReportHandData reportHandData)
        {
            // Tournament hands add AmountWon as it is, with no currency conversion and no rake.
            // Cash hands are converted from the hand's Currency into this object's Currency and
            // divided by 100.
            if (reportHandData.IsTourney)
            {
                AmountWon += reportHandData.AmountWon;
                // The all-in EV total is the real result plus the hand's AllInEvDiff; for example,
                // 500 won with a diff of -200 adds 300.
                AllinEv += reportHandData.AmountWon + reportHandData.AllInEvDiff;
            }
            else
            {
                AmountWon += reportHandData.AmountWon.ConvertCurrencies(reportHandData.Currency, Currency) / 100.0;
                AllinEv += (reportHandData.AmountWon + reportHandData.AllInEvDiff).ConvertCurrencies(reportHandData.Currency, Currency) / 100.0;

                RakePaid += reportHandData.RakePaid.ConvertCurrencies(reportHandData.Currency, Currency) / 100.0;
            }
            // The cast makes this a floating-point division, so 250 won at a BBAmount of 100 adds
            // 2.5 rather than 2. For both kinds of hand, the BB totals come from the unconverted
            // amounts.
            AmountWonInBB += (double) reportHandData.AmountWon / reportHandData.BBAmount;
            AllInEvInBB += (double) (reportHandData.AmountWon + reportHandData.AllInEvDiff) / reportHandData.BBAmount;
            HandsCount = HandsCount + 1;
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData Add(WinningsData data)
        {
            // Matching units are added without conversion. Otherwise both sides must be
            // currencies, or InvalidOperationException is thrown; amounts are then converted from
            // data.Currency to Currency, here without the division by 100 used when adding a
            // single hand.
            if (data.AmountUnits == AmountUnits)
            {
                AmountWon += data.AmountWon;
                RakePaid += data.RakePaid;
                AllinEv += data.AllinEv;
            }
            else
            {
                if (data.AmountUnits.IsCurrency() == false
                    || AmountUnits.IsCurrency() == false)
                {
                    throw new InvalidOperationException(
                        $"Trying to combine WinningsData in {this.AmountUnits} with  {data.AmountUnits}");
                }

                AmountWon += data.AmountWon.ConvertCurrencies(data.Currency, Currency);
                RakePaid += data.RakePaid.ConvertCurrencies(data.Currency, Currency);
                AllinEv += data.AllinEv.ConvertCurrencies(data.Currency, Currency);
            }

            // BB totals and hand counts are summed in every case, since they do not depend on
            // units.
            AmountWonInBB += data.AmountWonInBB;
            AllInEvInBB += data.AllInEvInBB;
            HandsCount += data.HandsCount;
            return this;
        }
    }
}
