/*
 * Builds a compact game-type descriptor from a hand row and formats it as a short table label such
 * as a limit type, blind amount, currency abbreviation and table size.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public struct ReportGameType
    {
        public int BBAmount;
        public bool IsCap;
        public bool IsCash;
        public bool IsHoldem;
        public bool IsLimit;
        public bool IsNoLimit;
        public bool IsPotLimit;
        public bool IsTourney;
        public bool IsZoom;
        public int PlayersInHand;
        public int TableSize;
        public Currencies Currency;
      
        public static ReportGameType FromReportHandData(ReportHandData data)
        {
            bool isTourney = data.IsTourney;
            // Any hand that started with two players is recorded as a two-seat table, whatever its
            // real table size. PlayersInHand and IsHoldem are left at their defaults.
            var gameType = new ReportGameType()
            {
                BBAmount = data.BBAmount,
                Currency = data.Currency,
                IsNoLimit = !data.IsLimit && !data.IsPotLimit,
                IsLimit = data.IsLimit,
                IsPotLimit = data.IsPotLimit,
                IsCash = !isTourney,
                IsTourney = isTourney,
                IsCap = data.IsCap,
                IsZoom = data.IsZoom,
                TableSize = data.InitialPlayersCount == 2 ? 2 : data.TableSize
            };
            return gameType;
        }

        public override string ToString()
        {
            // The limit type is chosen in this order: no-limit, then limit, else pot-limit. The
            // size part reads "HU" only when PlayersInHand is 2. Values built by
            // FromReportHandData leave it at 0, so a six-seat no-limit game with a 50 blind shows
            // "NL50", the currency abbreviation, then ", 6max".
            string fromTag = $"{(IsNoLimit ? "NL" : IsLimit ? "LIM" : "PL")}{BBAmount}" +
                             $"{Currency.ToAbbreviation()}, {(PlayersInHand == 2 ? "HU" : $"{TableSize}max")}";

            if (IsCap)
                fromTag += ", CAP";
            if (IsZoom)
                fromTag += ", Fast";

            return fromTag;
        }
    }
}
