using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.DataModel
{
  [ProtoContract]
  public class PreflopCellHandCountData
  {
    [ProtoMember(1)]
    public byte CellNmb;

    //16th bit - high bit; 15-th bit: 0 - if we store only hand count, 1 - if we also store raise count
    //15-th - 1st bits: number of hands
    [ProtoMember(2)]
    public short HandsCountMask;

    public bool StoresRaiseCount
    {
      // The ushort cast stops the shift from sign-extending a negative mask, so only the top bit
      // decides whether raise counts are stored.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (ushort)HandsCountMask >> 15 > 0; }
    }

    public int HandsCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return ((int)HandsCountMask).GetBits(15, 0); }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void IncrementHandsCount()
    {
      HandsCountMask = (short)((int)HandsCountMask).SetBits(HandsCount + 1, 15, 0);
    }
  }
}
