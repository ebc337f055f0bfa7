/*
 * Holds protobuf-serializable criteria for tournament-level data. Hits tests one tournament's info
 * against them, and HitsAllHands reports whether every criterion is still unrestricted.
 * ReportFilterHelper uses Hits when filtering hands by tournament info.
 */
using System;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
   [ProtoContract]
   public partial class TournamentInfoFilter : IEquatable<TournamentInfoFilter>
   {
       [ProtoMember(1)]
       public Range BuyIn;
       [ProtoMember(2)]
       public Range InitialStacksizeInBb;
       [ProtoMember(3)]
       public bool HasBounty;
       [ProtoMember(4)]
       public Rooms? Room;
       [ProtoMember(5)]
       public Range TableSize;
       [ProtoMember(6)]
       public Range TotalPlayers;
 
       public bool HitsAllHands()
       {
           // Table size counts as unrestricted only when its range overlaps 2 to 10.
           return  BuyIn.Overlaps(Range.ZeroToInf) && InitialStacksizeInBb.Overlaps(Range.ZeroToInf) && !HasBounty && !Room.HasValue && TableSize.Overlaps(new Range(2, 10)) && 
               TotalPlayers.Overlaps(Range.ZeroToInf);
       }

       public bool Hits(TournamentInfo info)
       {
           // A tournament with no buy-in value passes when the BuyIn range overlaps
           // Range.ZeroToInf, the same test HitsAllHands uses. HasBounty only adds a requirement
           // when set, and a null Room accepts any room.
           if ((info.BuyIn.HasValue ? BuyIn.Contains(info.BuyIn.Value) : BuyIn.Overlaps(Range.ZeroToInf)) &&
               InitialStacksizeInBb.Contains(info.InitialStacksizeInBb) && (!HasBounty || info.HasBounty) &&
               (!Room.HasValue || info.Room == Room.Value) &&
               TableSize.Contains(info.TableSize) &&
               TotalPlayers.Contains(info.TotalPlayers))
               return true;
           return false;
       }

       /// <summary>
       /// Compares all six criteria.
       /// </summary>
       public bool Equals(TournamentInfoFilter other)
       {
           if (BuyIn.Equals(other.BuyIn) &&
               InitialStacksizeInBb.Equals(other.InitialStacksizeInBb) && HasBounty == other.HasBounty &&
               Room == other.Room &&
               TableSize.Equals(other.TableSize) &&
               TotalPlayers.Equals(other.TotalPlayers))
               return true;
           return false;
       }
   }
}
