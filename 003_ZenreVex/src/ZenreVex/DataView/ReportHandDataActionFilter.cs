/*
 * Decides whether one hand's action data matches a set of report criteria. Each criterion is
 * optional: an empty list or a null value places no limit on that aspect. Hits checks the criteria
 * in turn and returns false at the first one that fails. HitsAllHands reports whether no limit is
 * set at all, and Equals compares two filters field by field. The fields are serialized with
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataView
{
    [ProtoContract]
    public partial class ReportHandDataActionFilter : IEquatable<ReportHandDataActionFilter>
    {
        [ProtoMember(1)]
        public List<PreflopActionRows> PreflopActionRows;
        [ProtoMember(2)]
        public List<PostflopActionRows> FlopActionRows;
        [ProtoMember(3)]
        public List<PostflopActionRows> TurnActionRows;
        [ProtoMember(4)]
        public List<PostflopActionRows> RiverActionRows;
        [ProtoMember(5)]
        public List<PreflopActionFacing> PreflopActionFacing;
        [ProtoMember(6)]
        public Streets? AllInStreet;
        [ProtoMember(9)]
        public Streets? LastStreet;
        [ProtoMember(10)]
        public PlayersCountOnFlop? PlayersCountOnFlop;
        /// <summary>
        /// IsRequired makes protobuf-net write the flag even when it is false, so false values are
        /// kept in the serialized form.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public bool IsLastPlayersActionOnStreetPreflop;
        [ProtoMember(12, IsRequired = true)]
        public bool IsLastPlayersActionOnStreetFlop;
        [ProtoMember(13, IsRequired = true)]
        public bool IsLastPlayersActionOnStreetTurn;
        [ProtoMember(14, IsRequired = true)]
        public bool IsLastPlayersActionOnStreetRiver;

        public bool Hits(ReportHandData data)
        {
            // A hand passes if its preflop facing action equals any of the listed values.
            if (PreflopActionFacing.Count != 0 && !PreflopActionFacing.Any(x => x == data.PreflopActionFacing))
                return false;

            if (PreflopActionRows.Count != 0)
            {
                // When the flag is set, the hand's preflop row must equal one of the listed rows.
                // Otherwise it passes if ActionRowsHelper.StartsWith, called with the hand's row
                // first, matches any listed row.
                bool preflopActionRowsHits = IsLastPlayersActionOnStreetPreflop ? PreflopActionRows.Any(x => x == data.PreflopActionRow) : 
                    PreflopActionRows.Any(x => ActionRowsHelper.StartsWith(data.PreflopActionRow, x));

                if (!preflopActionRowsHits)
                    return false;
            }

            if (FlopActionRows.Count != 0)
            {
                // Same rule as preflop, using the flop list and its own flag.
                bool flopActionRowsHits = IsLastPlayersActionOnStreetFlop ?
                    FlopActionRows.Any(x => x == data.FlopActionRow) :
                    FlopActionRows.Any(x => ActionRowsHelper.StartsWith(data.FlopActionRow, x));

                if (!flopActionRowsHits)
                    return false;
            }

            if (TurnActionRows.Count != 0)
            {
                // Same rule as preflop, using the turn list and its own flag.
                bool turnActionRowsHits = IsLastPlayersActionOnStreetTurn ?
                    TurnActionRows.Any(x => x == data.TurnActionRow) :
                    TurnActionRows.Any(x => ActionRowsHelper.StartsWith(data.TurnActionRow, x));

                if (!turnActionRowsHits)
                    return false;
            }

            if (RiverActionRows.Count != 0)
            {
                // Same rule as preflop, using the river list and its own flag.
                bool riverActionRowsHits = IsLastPlayersActionOnStreetRiver ?
                    RiverActionRows.Any(x => x == data.RiverActionRow) :
                    RiverActionRows.Any(x => ActionRowsHelper.StartsWith(data.RiverActionRow, x));

                if (!riverActionRowsHits)
                    return false;
            }

            // A null filter value accepts any all-in street, including hands with none.
            if (AllInStreet != null && AllInStreet != data.AllInStreet)
                return false;

            if(LastStreet != null && data.LastStreet != LastStreet)
                return false;

            // This is the last check, so its result becomes the answer directly.
            if (PlayersCountOnFlop != null)
                return data.PlayersCountOnFlop == PlayersCountOnFlop.Value;

            return true;
        }

        /// <summary>
        /// The four IsLastPlayersActionOnStreet flags are not checked here. They only affect
        /// matching when their street's list is non-empty, so a filter with empty lists still
        /// matches every hand whatever the flags are.
        /// </summary>
        public bool HitsAllHands()
        {
            if (PreflopActionRows.Count != 0)
                return false;

            if (FlopActionRows.Count != 0)
                return false;

            if (TurnActionRows.Count != 0)
                return false;

            if (RiverActionRows.Count != 0)
                return false;

            if (PreflopActionFacing.Count != 0)
                return false;

            if (AllInStreet.HasValue)
                return false;

            if (LastStreet.HasValue)
                return false;

            return PlayersCountOnFlop.HasValue == false;
        }

        public bool Equals(ReportHandDataActionFilter other)
        {
            // List criteria are compared without regard to order, so filters listing rows A,B and
            // B,A are equal; nullable criteria use object.Equals, so two nulls match.
            return PreflopActionFacing.ContainstSameElementsRegardlessOrder(other.PreflopActionFacing) && 
                PreflopActionRows.ContainstSameElementsRegardlessOrder(other.PreflopActionRows) && 
                FlopActionRows.ContainstSameElementsRegardlessOrder(other.FlopActionRows) && 
                TurnActionRows.ContainstSameElementsRegardlessOrder(other.TurnActionRows) && 
                RiverActionRows.ContainstSameElementsRegardlessOrder(other.RiverActionRows) && 
                object.Equals(AllInStreet, other.AllInStreet) && 
                object.Equals(LastStreet, other.LastStreet) && 
                object.Equals(PlayersCountOnFlop, other.PlayersCountOnFlop) && 
                IsLastPlayersActionOnStreetPreflop == other.IsLastPlayersActionOnStreetPreflop && 
                IsLastPlayersActionOnStreetFlop == other.IsLastPlayersActionOnStreetFlop && 
                IsLastPlayersActionOnStreetTurn == other.IsLastPlayersActionOnStreetTurn && 
                IsLastPlayersActionOnStreetRiver == other.IsLastPlayersActionOnStreetRiver;
        }
    }
}
