using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.DataModel
{
  [ProtoContract]
  public struct PreflopCellHandData
  {
    public PreflopCellHandData(int cellNmb, int handId, bool vsHero, int datePlayed, bool IsRaise, int betSizinId, double actionProfit):
      this()
    {

      CellDataMask = (betSizinId.PushBits(IsRaise ? 1 : 0, 1).PushBits(cellNmb, 8).PushBits(vsHero ? 1 : 0, 1).PushBits(datePlayed, 14));

      HandId = handId;
      ActionProfit = (float)actionProfit;
    }

    //first 14 bits stores number of day played (max value of number of days is 2^14)
    //second 15th bit store decision if hero played against hand
    //third 16th - 23th bits store cell number
    //4th 24th bit stores information if it was a raise
    //5th 25-29th bits store betsizing id
    [ProtoMember(1)]
    public int CellDataMask;

    [ProtoMember(2)]
    public int HandId;

    [ProtoMember(3)]
    public float ActionProfit;    

    public byte CellNmb
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (byte)CellDataMask.GetBits(8, 15); }
    }

    public bool StoresRaisedHand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return CellDataMask.GetBits(1, 23) > 0; }
    }

    public bool IsVsHero
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return CellDataMask.GetBits(1, 14) > 0; }
    }

    public ushort DatePlayed
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (ushort)CellDataMask.GetBits(14, 0); }
    }

    public byte BetSizingId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (byte)CellDataMask.GetBits(5, 24); }
    }
  }
}
