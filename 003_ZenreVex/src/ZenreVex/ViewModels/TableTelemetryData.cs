/*
 * Holds a table's game and stake flags, filled from a parsed hand by FromHand. It exposes them as
 * GameType and LimitInfo objects, and a new object is built on each read. Buy-in is kept only for
 * tournaments and the big blind only for cash games, both in cents. The other amount stays zero.
 */
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class TableTelemetryData
    {
        public bool IsLimit;
        public bool IsNoLimit;
        public bool IsPotLimit;
        public bool IsCap;
        public bool IsOmaha;
        public int TableSize;
        public bool IsTourney;
        public bool IsZoom;

        public int BuyInInCents;
        public int BigBlindInCents;
        public Rooms Room;

        /// <summary>
        /// Hold'em and cash are the inverses of the Omaha and tourney flags. The player range is
        /// pinned to exactly the table size, for example 6 to 6.
        /// </summary>
        public GameType GameType => new GameType
        {
            IsHoldem = !IsOmaha,
            IsOmaha = IsOmaha,
            IsNoLimit = IsNoLimit,
            IsLimit = IsLimit,
            IsPotLimit = IsPotLimit,
            IsCash = !IsTourney,
            IsTourney = IsTourney,
            IsZoom = IsZoom,
            IsCap = IsCap,
            IsNoLimitOrPotLimit = IsNoLimit || IsPotLimit,
            PlayersInHandRange = new Range(TableSize, TableSize)
        };

        public LimitInfo LimitInfo => new LimitInfo
        {
            IsTourney = IsTourney,
            IsLimitCash = IsLimit && !IsTourney,
            IsNoLimitCash = IsNoLimit && !IsTourney,
            BuyInInCents = BuyInInCents,
            BbInCents = BigBlindInCents
        };

        public static TableTelemetryData FromHand(Hand hand)
        {
            // No-limit is inferred when the hand is neither pot-limit nor limit. Amounts are
            // multiplied by 100 and cast to int, so a 0.25 big blind gives 25. A tourney hand with
            // no TournamentInfo gets a buy-in of 0.
            return new TableTelemetryData
            {
                IsLimit = hand.IsLimit,
                IsNoLimit = !hand.IsPotLimit && !hand.IsLimit,
                IsPotLimit = hand.IsPotLimit,
                IsCap = hand.IsCap,
                IsOmaha = hand.IsOmaha,
                TableSize = hand.TableSize,
                IsTourney = hand.IsTourney,
                IsZoom = hand.IsZoom,
                BuyInInCents = hand.IsTourney
                    ? (hand.TournamentInfo != null ? (int) (hand.TournamentInfo.BuyIn * 100) : 0)
                    : 0,
                BigBlindInCents = hand.IsTourney ? 0 : (int) (hand.BBAmount * 100),
                Room = hand.Room
            };
        }
    }
}
