/*
 * Declares two protobuf-net contracts: a pair of Cases and Opps counts, and an Id paired with a
 * GameType, each keyed by wire tags 1 and 2.
 */
using ProtoBuf;
#pragma warning disable 1591
namespace ZenreVex.DataModel
{
    [ProtoContract]
    public struct CasesOpps
    {
        [ProtoMember(1)]
        public int Cases;
        [ProtoMember(2)]
        public int Opps;
    }

    [ProtoContract]
    public struct IdGametype
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public ZenreVex.Poker.GameType GameType;
    }
}
#pragma warning restore 1591
