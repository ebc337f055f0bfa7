using System;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    public static class CurrencyExtensions
    {
        public static double DollarTo(this int amount, Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                case Currencies.PokerStarsCurrency:
                    return amount;
                case Currencies.Euro:
                    return amount / ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return amount / ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                default:
                    throw new NotImplementedException();
            }
        }

        public static double DollarTo(this double amount, Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                case Currencies.PokerStarsCurrency:
                    return amount;
                case Currencies.Euro:
                    return amount / ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return amount / ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only USD, EUR and GBP map back, and any other unit throws, including Chip. So PlayMoney,
        /// which ToAmountUnits turns into Chip, cannot be turned back.
        /// </summary>
        public static Currencies ToCurrency(this AmountUnits units)
        {
            switch (units)
            {
                case AmountUnits.USD:
                    return Currencies.Dollar;
                case AmountUnits.EUR:
                    return Currencies.Euro;
                case AmountUnits.GBP:
                    return Currencies.Pound;
                default:
                    throw new InvalidOperationException($"Can't amount unints {units} to currency. Probably rebuild stats required.");
            }
        }

        public static AmountUnits ToAmountUnits(this Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return AmountUnits.USD;
                case Currencies.Euro:
                    return AmountUnits.EUR;
                case Currencies.Pound:
                    return AmountUnits.GBP;
                case Currencies.PlayMoney:
                    return AmountUnits.Chip;
                default:
                    throw new InvalidOperationException($"Can't convert currency {currency} to amount units. Probably rebuild stats required.");
            }
        }

        /// <summary>
        /// Unlike DollarTo, this handles Points and Chips and returns 0 for them instead of
        /// throwing, so any amount in those currencies converts to nothing.
        /// </summary>
        public static double ToDollar(this double value, Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return value;
                case Currencies.Euro:
                    return value * ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return value * ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.Points:
                    return 0;
                case Currencies.PokerStarsCurrency:
                    return value;
                case Currencies.PlayMoney:
                    return 0;
                case Currencies.Chips:
                    return 0;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Widens to double, reuses the double conversion and narrows the result back, so the
        /// result has only float precision.
        /// </summary>
        public static float ToDollar(this float value, Currencies currency)
        {
            return (float)ToDollar((double)value, currency);
        }

        /// <summary>
        /// The target currency is read from configuration on each call, so a change of main
        /// currency affects every later call.
        /// </summary>
        public static double InMainCurrency(this int value, Currencies from)
        {
            return ConvertCurrencies(value, from, ConfigCurrencies.I.MainCurrency);
        }

        public static double ConvertCurrencies(this int value, Currencies from, Currencies to)
        {
            return ConvertCurrencies((double)value, from, to);
        }

        public static float ConvertCurrencies(this float value, Currencies from, Currencies to)
        {
            return (float)ConvertCurrencies((double)value, from, to);
        }

        public static double ConvertCurrencies(this double value, Currencies from, Currencies to)
        {
            // This check runs before any conversion, so a value whose two currencies match passes
            // through unchanged. That holds even for play money or points, which would otherwise
            // become 0 or throw.
            if (from == to)
            {
                return value;
            }

            // With a Euro ratio of 1.1 and a Pound ratio of 1.25, 10 euros become 11 dollars, and
            // then 11 / 1.25 = 8.8 pounds.
            return value.ToDollar(from).DollarTo(to);
        }

        /// <summary>
        /// The whole string must equal one symbol exactly, so null, surrounding spaces or any other
        /// text throws InvalidOperationException.
        /// </summary>
        public static Currencies ReadCurrency(this string str)
        {
            if (str == "$")
            {
                return Currencies.Dollar;
            }

            if (str == "€")
            {
                return Currencies.Euro;
            }

            if (str == "£")
            {
                return Currencies.Pound;
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Returns null for PokerStarsCurrency and Chips, so callers must allow for a missing
        /// symbol. Of these results, ReadCurrency accepts back only the three currency symbols.
        /// </summary>
        public static string ToAbbreviation(this Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return "$";
                case Currencies.Euro:
                    return "€";
                case Currencies.Pound:
                    return "£";
                case Currencies.Points:
                    return "Points";
                case Currencies.PlayMoney:
                    return "Play Money";
                case Currencies.PokerStarsCurrency:
                case Currencies.Chips:
                    return null;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
