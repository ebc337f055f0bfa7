/*
 * Shared base class holding flop, turn and river group id lists as protobuf fields 1 to 3.
 * ProtoInclude tags 100 and 101 let data written as the base type carry either subclass, so those
 * tags must not change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    [ProtoInclude(100, typeof(ConfigPostflopDiagramGroups))]
    [ProtoInclude(101, typeof(ConfigBoardGroups))]
    public class ConfigStreetGroups
    {
        [ProtoMember(1)]
        public List<int> FlopGroupsIds;
        [ProtoMember(2)]
        public List<int> TurnGroupsIds;
        [ProtoMember(3)]
        public List<int> RiverGroupsIds;
        /// <summary>
        /// Returns the stored list for Flop, Turn or River, and that list may itself be null; any
        /// other street, such as Preflop, throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetGroups(ZenreVex.Poker.Streets street)
        {
            switch (street)
            {
                case ZenreVex.Poker.Streets.Flop:
                    return this.FlopGroupsIds;
                case ZenreVex.Poker.Streets.Turn:
                    return this.TurnGroupsIds;
                case ZenreVex.Poker.Streets.River:
                    return this.RiverGroupsIds;
                default:
                    throw new ArgumentException("no groups for preflop streets");
            }
        }
    }
}
