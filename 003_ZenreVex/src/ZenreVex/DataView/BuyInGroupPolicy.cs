/*
 * Groups tournament results by their buy-in, rake and currency, all rounded to two decimals, and
 * stores the three values in a BuyinRake struct that serves as the report row title.
 * BuyinReportSorter orders those rows by combined cost, and BuyinsReportRowTitleConverter turns
 * the struct into display text.
 */
using System;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
    public class BuyInGroupPolicy : ITournamentSummaryGroupPolicy
    {
        public object GetGroup(PlayerTournamentSummary summary, TournamentInfo tournamentInfo)
        {
            return new BuyinRake()
            {
                BuyIn = tournamentInfo.BuyIn.HasValue ? ((double)(tournamentInfo.BuyIn - tournamentInfo.Rake).Value).Rounded(2) : (double?)null,
                Rake = tournamentInfo.BuyIn.HasValue ? (Math.Round(tournamentInfo.Rake.Value, 2)) : (double?)null,
                Currency = tournamentInfo.Currency,
            };
        }
    }

    public struct BuyinRake : IHasCurrency
    {
        public double? BuyIn;

        public double? Rake;
        public Currencies Currency { get; set; }

        /// <summary>
        /// Null if either part is null; otherwise 10 + 1 gives 11.
        /// </summary>
        public double? BuyInTotal => (BuyIn + Rake)?.Rounded(2);
    }

    public class BuyinReportSorter : ICustomSorter, System.Collections.IComparer
    {
        public System.ComponentModel.ListSortDirection SortDirection { get; set; }
        public int Compare(object x, object y)
        {
            var xBuyinRake = ((TournamentWinningsRow)x).Title.Cast<BuyinRake>();
            var yBuyinRake = ((TournamentWinningsRow)y).Title.Cast<BuyinRake>();
            // Rows without a known total sort as if they cost 0.
            double xTotal = xBuyinRake.BuyInTotal ?? 0;
            double yTotal = yBuyinRake.BuyInTotal ?? 0;
            // Multiplying by -1 flips the order for descending sorts.
            return xTotal.CompareTo(yTotal) * (SortDirection == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1);
        }
    }

    public class BuyinsReportRowTitleConverter : IReportRowTitleConverter
    {
        public string Convert(object rowTitle)
        {
            var buyinRake = (BuyinRake)rowTitle;
            string currencyAbbreviation = buyinRake.Currency.ToAbbreviation();
            // No buy-in means no usable amount, so a generic undefined label is shown.
            if(!buyinRake.BuyIn.HasValue)
                return Properties.Common.Undefined;

            // Points tournaments show only the buy-in, without the rake part.
            if (buyinRake.Currency == Currencies.Points)
                return $"{buyinRake.Currency.ToAbbreviation()}{buyinRake.BuyIn}";

            return $"{currencyAbbreviation}{buyinRake.BuyIn}+{currencyAbbreviation}{buyinRake.Rake}";
        }

        public bool CanConvert(object rowTitle)
        {
            return rowTitle is BuyinRake;
        }
    }
}
