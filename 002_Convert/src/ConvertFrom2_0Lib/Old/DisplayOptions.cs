/*
 * Holds protobuf-tagged display conditions. These are numeric ranges for players, blinds, stacks,
 * hands, ante and chip sum, plus position and player-type flags. It also has lists of included and
 * excluded filter ids with their OR switches, room flags, and per-street visibility flags that
 * ToShowOnStreet reads.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class DisplayOptions
    {
        [ProtoMember(1)]
        public Range PlayersRange;
        [ProtoMember(2)]
        public Range BBRange;
        [ProtoMember(3)]
        public Range StacksizeInMRange;
        [ProtoMember(4)]
        public Range EffStacksizeInMRange;
        [ProtoMember(5)]
        public Range StacksizeInBBRange;
        [ProtoMember(6)]
        public Range EffStacksizeInBBRange;
        [ProtoMember(7)]
        public Range HandsRange;
        /// <summary>
        /// Tag 8 is unused, and the stored data is keyed by these numbers, so existing tags must
        /// keep their meaning and new members need unused numbers. Members marked IsRequired are
        /// written by protobuf-net even when they hold their default value.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public bool ConsiderStacksizeInTheEndOfLastHands;
        [ProtoMember(10, IsRequired = true)]
        public Positions EstimatedPosition;
        [ProtoMember(11, IsRequired = true)]
        public Positions EstimatedPositionOfHero;
        [ProtoMember(12)]
        public bool InPositionToHero;
        [ProtoMember(13)]
        public bool OutOfPositionToHero;
        [ProtoMember(14)]
        public bool IsReg;
        [ProtoMember(15)]
        public bool IsFish;
        [ProtoMember(16)]
        public List<int> FiltersToHit;
        [ProtoMember(17, IsRequired = true)]
        public bool ShowOnPreflop;
        [ProtoMember(18, IsRequired = true)]
        public bool ShowOnFlop;
        [ProtoMember(19, IsRequired = true)]
        public bool ShowOnTurn;
        [ProtoMember(20, IsRequired = true)]
        public bool ShowOnRiver;
        [ProtoMember(21)]
        public Range HerosStacksizeInBBRange;
        [ProtoMember(22)]
        public Range HerosStacksizeInMRange;
        [ProtoMember(23)]
        public bool IsInPositionToHeroPreflop;
        [ProtoMember(24)]
        public bool IsOutOfPositionToHeroPreflop;
        [ProtoMember(25)]
        public List<int> ExcludingFilters;
        [ProtoMember(26)]
        public Range PlayersLeftRange;
        [ProtoMember(27)]
        public bool IsZoom;
        [ProtoMember(28)]
        public bool IsPacific;
        [ProtoMember(29)]
        public Range Ante;
        [ProtoMember(30)]
        public Range EffStackVsHeroInBB;
        [ProtoMember(31)]
        public Range EffStackVsHeroInM;
        [ProtoMember(32)]
        public Range Chipsum;
        [ProtoMember(33)]
        public bool IsNotPacific;
        [ProtoMember(34)]
        public bool DoNotShowIfPlayerFolds;
        [ProtoMember(35)]
        public bool IsIncludingFiltersOR;
        [ProtoMember(36, IsRequired = true)]
        public bool IsExcludingFiltersOR;

        /// <summary>
        /// Maps a street to its matching ShowOn flag; for example, Streets.Turn returns ShowOnTurn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ToShowOnStreet(Streets street)
        {
            switch (street)
            {
                case Streets.Preflop:
                    return ShowOnPreflop;
                case Streets.Flop:
                    return ShowOnFlop;
                case Streets.Turn:
                    return ShowOnTurn;
                case Streets.River:
                    return ShowOnRiver;
            }

            // Any Streets value outside the four listed cases counts as not shown instead of
            // throwing, unlike ConfigStreetGroups.GetGroups.
            return false;
        }
    }
}
