/*
 * A protobuf-serialized preflop diagram cell: its number, a hand count and the ids of its
 * available hands.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.DataModel
{
  [ProtoContract]
  public class PreflopDiagramCellData
  {
    [ProtoMember(1)]
    public int CellNmb { get; set; }

    [ProtoMember(2)]
    public int HandsCount { get; set; }

    [ProtoMember(3)]
    public List<int> ListAvailableHandsId { get; set; }
  }
}
