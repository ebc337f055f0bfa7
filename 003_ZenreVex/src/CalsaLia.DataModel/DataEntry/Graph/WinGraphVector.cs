/*
 * Keeps a running total of poker results for a win graph as a value type. Each ReportHandData hand
 * is folded in by the hand-plus-vector operator, which adds its winnings in the main currency and
 * as a multiple of that hand's big blind. Two vectors combine field by field. Subtracting an
 * earlier total from a later one gives the change between them, with the hand count scaled by the
 * share of Period that remains. The other methods read a total back in chip, big-blind or currency
 * units, and MaxAmount and MinAmount bound only the series that WinGraphOptions marks as shown.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A struct is copied on assignment, so each operator builds its result in a local copy and
    /// leaves its operands unchanged.
    /// </summary>
    public struct WinGraphVector : IEquatable<WinGraphVector>
    {
        /// <summary>
        /// Adding a hand leaves Period and TimePlayed as they were; only the vector-plus-vector and
        /// subtraction operators change them.
        /// </summary>
        public TimeSpan Period;
        public int HandsCount;
        /// <summary>
        /// Main-currency totals: each hand adds its winnings to AmountWon and to exactly one of
        /// AmountWonAtSD or AmountWonWithoutSD, so with hand additions alone the two split totals
        /// sum to AmountWon.
        /// </summary>
        public double AmountWon;
        public double AmountWonAtSD;
        public double AmountWonWithoutSD;
        /// <summary>
        /// Winnings plus each hand's AllInEvDiff, so it matches AmountWon when every diff is zero.
        /// </summary>
        public double AllinEV;
        /// <summary>
        /// Big-blind totals are sums of per-hand ratios, each taken against that hand's own big
        /// blind, so hands at different stakes add up as blinds rather than as money.
        /// </summary>
        public double AmountWonInBB;
        public double AmountWonAtSDInBB;
        public double AmountWonWithoutSDInBB;
        public double AllinEVInBB;
        public TimeSpan TimePlayed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() => $"{HandsCount}; {AmountWon};";
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WinGraphVector operator +(WinGraphVector vector, ReportHandData data)
        {
            // Money totals are kept in the main currency, so the hand's winnings are converted
            // from the hand's currency first.
            double amountWonMainCurrency = data.AmountWon.InMainCurrency(data.Currency);
            // Winnings and big blind are both in the hand's own currency, so the ratio needs no
            // conversion; for example, 200 won at a big blind of 50 adds 4.
            double amountWonInBB = (double)data.AmountWon / data.BBAmount;

            WinGraphVector addition = vector;
            addition.HandsCount = vector.HandsCount + 1;
            addition.AmountWon = vector.AmountWon + amountWonMainCurrency;
            addition.AmountWonInBB = vector.AmountWonInBB + amountWonInBB;
            // All-in EV adds the hand's AllInEvDiff on top of its winnings; with 200 won, a diff
            // of -100 and a big blind of 50, AllinEVInBB grows by 4 - 2 = 2.
            addition.AllinEV = vector.AllinEV + amountWonMainCurrency + data.AllInEvDiff.InMainCurrency(data.Currency);
            addition.AllinEVInBB = vector.AllinEVInBB + amountWonInBB + (double)data.AllInEvDiff / data.BBAmount;

            WinGraphVector result = addition;
            // A hand counts toward either the showdown split or the non-showdown split, never
            // both.
            if (data.WentToSd)
            {
                result.AmountWonAtSD += amountWonMainCurrency;
                result.AmountWonAtSDInBB += amountWonInBB;
            }
            else
            {
                result.AmountWonWithoutSD += amountWonMainCurrency;
                result.AmountWonWithoutSDInBB += amountWonInBB;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WinGraphVector operator +(WinGraphVector vector1, WinGraphVector vector2)
        {
            WinGraphVector result;
            result.Period = vector1.Period + vector2.Period;
            result.HandsCount = vector1.HandsCount + vector2.HandsCount;
            result.AmountWon = vector1.AmountWon + vector2.AmountWon;
            result.AmountWonAtSD = vector1.AmountWonAtSD + vector2.AmountWonAtSD;
            result.AmountWonWithoutSD = vector1.AmountWonWithoutSD + vector2.AmountWonWithoutSD;
            result.AllinEV = vector1.AllinEV + vector2.AllinEV;
            result.AmountWonInBB = vector1.AmountWonInBB + vector2.AmountWonInBB;
            result.AmountWonAtSDInBB = vector1.AmountWonAtSDInBB + vector2.AmountWonAtSDInBB;
            result.AmountWonWithoutSDInBB = vector1.AmountWonWithoutSDInBB + vector2.AmountWonWithoutSDInBB;
            result.AllinEVInBB = vector1.AllinEVInBB + vector2.AllinEVInBB;
            result.TimePlayed = vector1.TimePlayed + vector2.TimePlayed;

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WinGraphVector operator -(WinGraphVector vector1, WinGraphVector vector2)
        {
            // vector1 must be the later, larger total; a Period shorter than vector2's is rejected
            // because the difference would be negative.
            if (vector1.Period < vector2.Period)
            {
                throw new InvalidOperationException($"{nameof(WinGraphVector)} can't has negative {nameof(Period)}");
            }

            var result = new WinGraphVector();
            result.Period = vector1.Period - vector2.Period;
            // The hand count is not subtracted but scaled by the share of vector1's Period left
            // after removing vector2's: 100 hands over 10 hours minus 4 hours gives Math.Round(100
            // * 6/10) = 60. A single-hand vector keeps its count of 1.
            result.HandsCount = vector1.HandsCount == 1 ? 1 : (int)Math.Round(vector1.HandsCount * (vector1.Period - vector2.Period).Divide(vector1.Period));
            result.AmountWon = vector1.AmountWon - vector2.AmountWon;
            result.AmountWonAtSD = vector1.AmountWonAtSD - vector2.AmountWonAtSD;
            result.AmountWonWithoutSD = vector1.AmountWonWithoutSD - vector2.AmountWonWithoutSD;
            result.AllinEV = vector1.AllinEV - vector2.AllinEV;
            result.AmountWonInBB = vector1.AmountWonInBB - vector2.AmountWonInBB;
            result.AmountWonAtSDInBB = vector1.AmountWonAtSDInBB - vector2.AmountWonAtSDInBB;
            result.AmountWonWithoutSDInBB = vector1.AmountWonWithoutSDInBB - vector2.AmountWonWithoutSDInBB;
            result.AllinEVInBB = vector1.AllinEVInBB - vector2.AllinEVInBB;
            result.TimePlayed = vector1.TimePlayed - vector2.TimePlayed;

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(WinGraphVector other)
        {
            // Period, HandsCount and TimePlayed must match exactly, while the double totals need
            // only be close under IsAlmostEqual, so small rounding differences between sums do not
            // break equality.
            return Period.Equals(other.Period) 
                   && AmountWon.IsAlmostEqual(other.AmountWon)
                   && AmountWonAtSD.IsAlmostEqual(other.AmountWonAtSD)
                   && AmountWonWithoutSD.IsAlmostEqual(other.AmountWonWithoutSD)
                   && AllinEV.IsAlmostEqual(other.AllinEV)
                   && AmountWonInBB.IsAlmostEqual(other.AmountWonInBB)
                   && AmountWonAtSDInBB.IsAlmostEqual(other.AmountWonAtSDInBB)
                   && AmountWonWithoutSDInBB.IsAlmostEqual(other.AmountWonWithoutSDInBB)
                   && AllinEVInBB.IsAlmostEqual(other.AllinEVInBB)
                   && HandsCount == other.HandsCount
                   && TimePlayed.Equals(other.TimePlayed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double AmountWonInUnits(AmountUnits units)
        {
            // Chip returns the stored main-currency total and BigBlind returns the big-blind total
            // unchanged; any other unit is treated as a currency.
            if (units == AmountUnits.Chip)
            {
                return AmountWon;
            }

            if (units == AmountUnits.BigBlind)
            {
                return AmountWonInBB;
            }

            // The main-currency total is converted to the unit's currency, and the result is
            // divided by 100.
            return AmountWon.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, units.ToCurrency()) / 100d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double AllInEvInUnits(AmountUnits units)
        {
            if (units == AmountUnits.Chip)
            {
                return AllinEV;
            }

            if (units == AmountUnits.BigBlind)
            {
                return AllinEVInBB;
            }

            return AllinEV.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, units.ToCurrency()) / 100d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ToUnits(double value, AmountUnits units)
        {
            // Chip returns the value as is; every other unit goes through the main-currency
            // conversion with no further division, unlike AmountWonInUnits.
            if (units == AmountUnits.Chip)
            {
                return value;
            }

            return value.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, units.ToCurrency());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double MaxAmount(WinGraphOptions options)
        {
            if (options.AmountUnits == AmountUnits.BigBlind)
            {
                // A hidden series is replaced by double.MinValue so it can never be the maximum;
                // with no series shown, the result is double.MinValue itself.
                return ComparisonHelper.Max((options.IsNetWonShown ? AmountWonInBB : double.MinValue),
                    (options.IsWonAtSdShown ? AmountWonAtSDInBB : double.MinValue),
                    (options.IsWonWithoutSdShown ? AmountWonWithoutSDInBB : double.MinValue),
                    (options.IsAllinEvShown ? AllinEVInBB : double.MinValue));
            }

            if (options.AmountUnits == AmountUnits.Chip)
            {
                return ComparisonHelper.Max((options.IsNetWonShown ? AmountWon : double.MinValue),
                    (options.IsWonAtSdShown ? AmountWonAtSD : double.MinValue),
                    (options.IsWonWithoutSdShown ? AmountWonWithoutSD : double.MinValue),
                    (options.IsAllinEvShown ? AllinEV : double.MinValue));
            }

            // Currency units pick the maximum from the main-currency totals first and convert only
            // that one value.
            return ComparisonHelper.Max((options.IsNetWonShown ? AmountWon : double.MinValue),
                (options.IsWonAtSdShown ? AmountWonAtSD : double.MinValue),
                (options.IsWonWithoutSdShown ? AmountWonWithoutSD : double.MinValue),
                (options.IsAllinEvShown ? AllinEV : double.MinValue))
                .ConvertCurrencies(ConfigCurrencies.I.MainCurrency, options.AmountUnits.ToCurrency());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double MinAmount(WinGraphOptions options)
        {
            if (options.AmountUnits == AmountUnits.BigBlind)
            {
                // Mirrors MaxAmount: hidden series become double.MaxValue so they never win the
                // minimum, and with none shown the result is double.MaxValue.
                return ComparisonHelper.Min((options.IsNetWonShown ? AmountWonInBB : double.MaxValue),
                    (options.IsWonAtSdShown ? AmountWonAtSDInBB : double.MaxValue),
                    (options.IsWonWithoutSdShown ? AmountWonWithoutSDInBB : double.MaxValue),
                    (options.IsAllinEvShown ? AllinEVInBB : double.MaxValue));
            }

            if (options.AmountUnits == AmountUnits.Chip)
            {
                return ComparisonHelper.Min((options.IsNetWonShown ? AmountWon : double.MaxValue),
                    (options.IsWonAtSdShown ? AmountWonAtSD : double.MaxValue),
                    (options.IsWonWithoutSdShown ? AmountWonWithoutSD : double.MaxValue),
                    (options.IsAllinEvShown ? AllinEV : double.MaxValue));
            }

            return ComparisonHelper.Min((options.IsNetWonShown ? AmountWon : double.MaxValue),
                    (options.IsWonAtSdShown ? AmountWonAtSD : double.MaxValue),
                    (options.IsWonWithoutSdShown ? AmountWonWithoutSD : double.MaxValue),
                    (options.IsAllinEvShown ? AllinEV : double.MaxValue))
                .ConvertCurrencies(ConfigCurrencies.I.MainCurrency, options.AmountUnits.ToCurrency());
        }
    }
}
