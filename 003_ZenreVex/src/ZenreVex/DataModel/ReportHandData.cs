using System;
using System.Linq;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// One hand of one player as the reports (graphs, sessions, winnings, report filters) see it.
    /// Amounts are in cents (chips for tournaments), ordered by date then hand id in <see cref="PlayerReportData"/>.
    /// </summary>
    [ProtoContract]
    public class ReportHandData : IComparable<ReportHandData>
    {
        [ProtoMember(1)]
        public int HandId;
        [ProtoMember(2)]
        public DateTime Date;
        [ProtoMember(3)]
        public Rooms Room;
        [ProtoMember(4)]
        public Currencies Currency;
        [ProtoMember(5)]
        public bool IsTourney;
        [ProtoMember(6)]
        public int TournamentId;
        [ProtoMember(7)]
        public string TableNameMask;
        [ProtoMember(8)]
        public int BBAmount;
        [ProtoMember(9)]
        public int AmountWon;
        [ProtoMember(10)]
        public int AllInEvDiff;
        [ProtoMember(11)]
        public int RakePaid;
        [ProtoMember(12)]
        public int InitialStackSize;
        [ProtoMember(13)]
        public Positions Position;
        [ProtoMember(14)]
        public Positions? PositionOfFirstRaiser;
        [ProtoMember(15)]
        public int InitialPlayersCount;
        [ProtoMember(16)]
        public int TableSize;
        [ProtoMember(17)]
        public bool IsZoom;
        [ProtoMember(18)]
        public bool IsCap;
        [ProtoMember(19)]
        public bool IsRegularTable;
        [ProtoMember(20)]
        public bool IsLimit;
        [ProtoMember(21)]
        public bool IsPotLimit;
        [ProtoMember(22)]
        public bool IsOmaha;
        [ProtoMember(23)]
        public bool WentToSd;
        [ProtoMember(24)]
        public bool IsInPositionFlop;
        [ProtoMember(25)]
        public bool IsOutOfPositionFlop;
        [ProtoMember(26)]
        public int FishCount;
        [ProtoMember(27)]
        public Positions FishPositions;
        [ProtoMember(28)]
        public double MaxFishVpip;
        [ProtoMember(29)]
        public int? HoleCardsCellNmb;
        [ProtoMember(30)]
        public PreflopActionFacing PreflopActionFacing;
        [ProtoMember(31)]
        public PreflopActionRows PreflopActionRow;
        [ProtoMember(32)]
        public PostflopActionRows FlopActionRow;
        [ProtoMember(33)]
        public PostflopActionRows TurnActionRow;
        [ProtoMember(34)]
        public PostflopActionRows RiverActionRow;
        [ProtoMember(35)]
        public Streets? AllInStreet;
        [ProtoMember(36)]
        public Streets LastStreet;
        [ProtoMember(37)]
        public PlayersCountOnFlop? PlayersCountOnFlop;

        public double AmountWonInBb => BBAmount == 0 ? 0 : (double)AmountWon / BBAmount;

        public double BbAmountInDollarsOrChips => BBAmount / 100.0;

        public static ReportHandData FromHand(Hand hand, PlayerInHand player, int handId, PlayersBaseStatsRepository baseStatsRepository)
        {
            if (hand == null)
                throw new ArgumentNullException(nameof(hand));
            if (player == null)
                throw new ArgumentNullException(nameof(player));

            var fishes = hand.Players.Where(x => x != player && !x.IsSittingOut && !x.IsReg).ToList();
            int sawFlop = hand.Players.Count(x => x.SawFlop);

            return new ReportHandData
            {
                HandId = handId,
                Date = hand.DatePlayed,
                Room = hand.Room,
                Currency = hand.Currency,
                IsTourney = hand.IsTourney,
                TournamentId = hand.TournamentInfo?.TournamentId ?? 0,
                TableNameMask = hand.TableName,
                BBAmount = ToCents(hand.BBAmount),
                AmountWon = ToCents(player.AmountWonInHand),
                AllInEvDiff = ToCents(player.AllInEvDiff),
                RakePaid = ToCents(player.RakePaid),
                InitialStackSize = ToCents(player.InitialStacksize),
                Position = player.Position,
                PositionOfFirstRaiser = hand.PositionOfFirstRaiser,
                InitialPlayersCount = hand.ActivePlayersCount,
                TableSize = hand.TableSize,
                IsZoom = hand.IsZoom,
                IsCap = hand.IsCap,
                IsRegularTable = !hand.IsZoom && !hand.IsCap && !hand.IsAnonimousTable,
                IsLimit = hand.IsLimit,
                IsPotLimit = hand.IsPotLimit,
                IsOmaha = hand.IsOmaha,
                WentToSd = player.WentToSd,
                IsInPositionFlop = player.IsInPositionFlop,
                IsOutOfPositionFlop = player.IsOutOfPositionFlop,
                FishCount = fishes.Count,
                FishPositions = fishes.Aggregate((Positions)0, (positions, x) => positions | x.Position),
                MaxFishVpip = baseStatsRepository == null ? 0 : fishes.Select(x => baseStatsRepository.Get(x.Nickname, hand.Room)?.Vpip ?? 0).DefaultIfEmpty(0).Max(),
                HoleCardsCellNmb = player.IsCardsKnown && !hand.IsOmaha ? player.PreflopCardsNmb : (int?)null,
                PreflopActionFacing = player.PreflopActionFacing,
                PreflopActionRow = player.PreflopActionRow,
                FlopActionRow = player.FlopActionRow,
                TurnActionRow = player.TurnActionRow,
                RiverActionRow = player.RiverActionRow,
                AllInStreet = player.AllinStreet,
                LastStreet = player.LastSeenStreet,
                PlayersCountOnFlop = sawFlop < 2 ? (PlayersCountOnFlop?)null : PlayersCountOnFlopHelper.ToPlayersCountOnFlop(sawFlop),
            };
        }

        static int ToCents(double amount) => (int)Math.Round(amount * 100);

        public int CompareTo(ReportHandData other)
        {
            if (other == null)
                return 1;

            int byDate = Date.CompareTo(other.Date);
            return byDate != 0 ? byDate : HandId.CompareTo(other.HandId);
        }

        public override string ToString() => $"ReportHandData [{HandId}] {Date} {AmountWon}";
    }
}
