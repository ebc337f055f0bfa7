/*
 * Holds a protobuf-serializable set of criteria that a single hand row must meet to appear in a
 * report. Hits checks each criterion in turn and returns false at the first mismatch. HitsAllHands
 * tells whether every criterion is still at its unrestricting default, by comparing against a
 * freshly built instance. Equals compares the criteria field by field. Range fields are tested
 * with Contains against hand values, and with Overlaps against the default ranges.
 */
using System;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ZenreVex.Poker.Entities;
using JetBrains.Annotations;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    [ProtoContract]
    public partial class ReportHandDataFilter : IEquatable<ReportHandDataFilter>
    {
        [ProtoMember(1)] [CanBeNull] public Rooms? Room;
        [ProtoMember(2)] public Range FishCount;
        [ProtoMember(3)] public Range BbAmount;
        [ProtoMember(4)] public bool IsZoom;
        [ProtoMember(5)] public bool IsCap;
        [ProtoMember(6)] public bool IsLimit;
        [ProtoMember(7)] public bool IsPotLimit;
        [ProtoMember(8)] public Range PlayersInHand;
        [ProtoMember(9)] public Range TableSize;
        [ProtoMember(10)] public Range InitialStacksize;
        [ProtoMember(11)] public bool? WentToShowdown;
        [ProtoMember(12)] public int? DistanceToFish;
        [ProtoMember(13)] public Range MaxFishVpip;
        [ProtoMember(14)] public bool IsNoLimit;
        [ProtoMember(15)] public bool IsHoldem;
        [ProtoMember(16)] public bool IsOmaha;
        [ProtoMember(17)] public Range CurrentSessionLengthMinutes;
        [ProtoMember(18)] [CanBeNull] public PreflopRangeHoldem PreflopRange;
        [ProtoMember(19)] public bool WonHand;
        [ProtoMember(20)] public bool SomeonePostedBlindsOutOfQueue;
        [ProtoMember(21)] public ReportHandDataActionFilter ActionFilter;
        [ProtoMember(22)] public Positions PlayerPositions;
        [ProtoMember(23)] public Positions PositionsOfFirstRaiser;
        [ProtoMember(24)] public bool IsInPositionFlop;
        [ProtoMember(25)] public bool IsOutOfPositionFlop;
        [ProtoMember(26)] public bool IsRegularTable;

        public static ReportHandDataFilter Default = new ReportHandDataFilter();

        public bool Hits(ReportHandData data)
        {
            // The nested action filter is checked first, before any field here.
            if(!ActionFilter.Hits(data))
                return false;

            // A zero flag set means no position restriction. Otherwise the hand's position must
            // share a flag with the chosen set.
            if (PlayerPositions != 0)
            {
                if (!PositionExtensions.Intersect(PlayerPositions, data.Position))
                    return false;
            }

            if (PositionsOfFirstRaiser != 0)
            {
                // When first-raiser positions are restricted, hands with no first raiser are
                // excluded.
                if (data.PositionOfFirstRaiser == null || !PositionExtensions.Intersect(PositionsOfFirstRaiser, data.PositionOfFirstRaiser.Value))
                    return false;
            }


            if ((IsInPositionFlop && !data.IsInPositionFlop) || (IsOutOfPositionFlop && !data.IsOutOfPositionFlop) ||
                (Room.HasValue && data.Room != Room.Value) || !FishCount.Contains(data.FishCount))
                return false;


            // IsNoLimit rejects limit and pot-limit hands, and IsHoldem only rejects Omaha hands.
            // The initial stack is measured in big blinds: a 2000 stack with a 20 blind gives 100.
            if (!(BbAmount.Contains(data.BbAmountInDollarsOrChips)) || (IsZoom && !data.IsZoom) ||
                (IsCap && !data.IsCap) || (IsRegularTable && !data.IsRegularTable) || (IsLimit && !data.IsLimit) ||
                (IsPotLimit && !data.IsPotLimit) || (IsNoLimit && (data.IsLimit || data.IsPotLimit)) ||
                (IsHoldem && data.IsOmaha) || (IsOmaha && !data.IsOmaha) ||
                !PlayersInHand.Contains(data.InitialPlayersCount) || (!TableSize.Contains(data.TableSize)) ||
                (!InitialStacksize.Contains((double)data.InitialStackSize / data.BBAmount)))
                return false;

            if (WentToShowdown.HasValue && data.WentToSd != WentToShowdown.Value)
                return false;


            if (!MaxFishVpip.Overlaps(Range.ZeroTo100))
            {
                if (data.FishCount <= 0 || !MaxFishVpip.Contains(data.MaxFishVpip))
                    return false;
            }

            // A set distance applies only when the hand has exactly one fish, checked in
            // IntersectsWithFishPositions.
            if (DistanceToFish.HasValue)
            {
                if (!IntersectsWithFishPositions(data.Position, data.FishPositions, data.InitialPlayersCount, data.FishCount))
                    return false;
            }


            if (PreflopRange != null)
            {
                // With a preflop range set, hands without known hole cards are excluded, and the
                // answer comes from the range cell alone.
                if (!data.HoleCardsCellNmb.HasValue)
                    return false;

                return PreflopRange.Range[data.HoleCardsCellNmb.Value];
            }

            return true;
        }

        /// <summary>
        /// A fresh instance supplies the default ranges, so any narrowed range makes this false.
        /// </summary>
        public bool HitsAllHands()
        {
            ReportHandDataFilter def = new ReportHandDataFilter();

            if (!ActionFilter.HitsAllHands())
                return false;

            if (IsInPositionFlop || IsOutOfPositionFlop || Room.HasValue || PositionsOfFirstRaiser != 0 ||
                PlayerPositions != 0 || !FishCount.Overlaps(def.FishCount) || !BbAmount.Overlaps(def.BbAmount) ||
                !PlayersInHand.Overlaps(def.PlayersInHand) || !TableSize.Overlaps(def.TableSize) ||
                !InitialStacksize.Overlaps(def.InitialStacksize))
                return false;

            if (DistanceToFish.HasValue)
                return false;

            if (!MaxFishVpip.Overlaps(def.MaxFishVpip) || WentToShowdown.HasValue || IsCap || IsLimit || IsZoom ||
                IsRegularTable || IsPotLimit || IsNoLimit || IsHoldem || IsOmaha ||
                !CurrentSessionLengthMinutes.Overlaps(def.CurrentSessionLengthMinutes))
                return false;

            // A null or empty preflop range does not restrict hands.
            if (PreflopRange == null)
                return true;

            return PreflopRange.IsEmpty;
        }

        /// <summary>
        /// Checks whether the seat shifted from the player's position by DistanceToFish is a fish
        /// seat. It requires exactly one fish, and it rejects distances beyond half the players:
        /// with 6 players a distance of 4 fails, since 4 &gt; 3.
        /// </summary>
        private bool IntersectsWithFishPositions(Positions position, Positions fishPositions, int playersCount, int fishCount)
        {
            if (fishPositions == 0 || fishCount != 1)
                return false;

            if (Math.Abs(DistanceToFish.Value) > playersCount / 2)
                return false;

            return (fishPositions & PositionExtensions.GetPositionShifted(position, DistanceToFish.Value, playersCount)) != 0;
        }


        /// <summary>
        /// PreflopRange is compared last with the static object.Equals, so two null ranges count as
        /// equal.
        /// </summary>
        public bool Equals(ReportHandDataFilter other)
        {
            if (FishCount.Equals(other.FishCount) && BbAmount.Equals(other.BbAmount) && IsZoom == other.IsZoom &&
                IsCap == other.IsCap && IsRegularTable == other.IsRegularTable && IsLimit == other.IsLimit &&
                IsPotLimit == other.IsPotLimit && IsNoLimit == other.IsNoLimit && IsHoldem == other.IsHoldem &&
                IsOmaha == other.IsOmaha && PlayersInHand.Equals(other.PlayersInHand) &&
                TableSize.Equals(other.TableSize) && InitialStacksize.Equals(other.InitialStacksize) &&
                ActionFilter.Equals(other.ActionFilter) && Room == other.Room &&
                PositionsOfFirstRaiser == other.PositionsOfFirstRaiser &&
                PlayerPositions == other.PlayerPositions && IsInPositionFlop == other.IsInPositionFlop &&
                IsOutOfPositionFlop == other.IsOutOfPositionFlop && WentToShowdown == other.WentToShowdown &&
                CurrentSessionLengthMinutes.Equals(other.CurrentSessionLengthMinutes) &&
               DistanceToFish==other.DistanceToFish &&
               MaxFishVpip.Equals(other.MaxFishVpip))
                return Equals(PreflopRange, other.PreflopRange);

            return false;
        }
    }
}
