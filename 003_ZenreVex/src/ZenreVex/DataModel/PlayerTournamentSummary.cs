/*
 * Records one player's result in one tournament and turns it into money figures using a
 * TournamentInfo supplied by the caller. NetWon subtracts the buy-in and rebuys from the prize,
 * and TotalMoneyInvested adds them up; the dollar variants convert those results from the
 * tournament's currency. Each money method returns null when the tournament has no buy-in. Add
 * merges another summary of the same tournament into this one.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Serialized with protobuf-net: the ProtoMember numbers identify each value in stored data, so
    /// changing or reusing a number breaks reading data written before.
    /// </summary>
    [ProtoContract]
    public class PlayerTournamentSummary
    {
        [ProtoMember(1)]
        public int TournamentId { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(2)]
        public int Place { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(3)]
        public float Prize { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }        

        [ProtoMember(5)]
        public short RebuysCount { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(6)]
        public DateTime DateStart { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [ProtoMember(7)]
        public DateTime DateEnd { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }        

        [ProtoMember(8)]
        public short HandsCount { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// Computed from the two dates and not serialized; a DateEnd earlier than DateStart gives a
        /// negative span.
        /// </summary>
        public TimeSpan Duration { [MethodImpl(MethodImplOptions.NoInlining)]get => DateEnd - DateStart; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double? NetWon(TournamentInfo info)
        {
            if (info.BuyIn == null)
            {
                return null;
            }

            var won = this.Prize - info.BuyIn.Value;
            // The product is a nullable double, so a null operand leaves netWon null. For example,
            // a prize of 50, a buy-in of 10 and 2 rebuys at 5 give 50 - 10 - 10 = 30.
            var rebuys = (double?)this.RebuysCount * info.RebuyAmount;
            var netWon = won - rebuys;

            return netWon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double? NetWonInDollar(TournamentInfo info)
        {
            // Dollar tournaments need no conversion, so NetWon's result, null included, is
            // returned directly.
            if (info.Currency == Currencies.Dollar)
            {
                return this.NetWon(info);
            }

            if (info.BuyIn == null)
            {
                return null;
            }

            var won = this.NetWon(info);
            return won.Value.ToDollar(info.Currency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double? TotalMoneyInvested(TournamentInfo info)
        {
            if (info.BuyIn == null)
            {
                return null;
            }

            double? buyIn = info.BuyIn;
            // The investment is the buy-in plus every rebuy: a buy-in of 10 with 2 rebuys of 5
            // gives 20.
            double? rebuys = this.RebuysCount * info.RebuyAmount;
            double? totalMoneyInvested = buyIn + rebuys;

            return totalMoneyInvested;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double? TotalMoneyInvestedInDollar(TournamentInfo info)
        {
            if (info.BuyIn == null)
            {
                return null;
            }

            var cost = this.TotalMoneyInvested(info);
            return cost.Value.ToDollar(info.Currency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(PlayerTournamentSummary summary)
        {
            // Only summaries of the same tournament may be merged; any other TournamentId throws
            // before any field is changed.
            if (summary.TournamentId != this.TournamentId)
            {
                throw new InvalidOperationException(
                    $"Trying to union two {nameof(PlayerTournamentSummary)} with different {nameof(this.TournamentId)} : {this.TournamentId}, {summary.TournamentId}");
            }

            // Rebuys, prize, place and hands are summed, while the date range widens to cover both
            // summaries.
            this.RebuysCount += summary.RebuysCount;
            this.DateEnd = DateTimeHelper.Max(this.DateEnd, summary.DateEnd);
            this.DateStart = DateTimeHelper.Min(this.DateStart, summary.DateStart);
            this.Prize += summary.Prize;
            this.Place += summary.Place;
            this.HandsCount += summary.HandsCount;
        }
    }
}
