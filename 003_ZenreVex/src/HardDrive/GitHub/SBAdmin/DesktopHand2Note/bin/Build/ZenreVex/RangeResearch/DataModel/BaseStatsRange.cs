/*
 * Stores protobuf-serialized ranges for VPIP, PFR, their difference, limp and hand count, and
 * checks a player's base statistics against them. The hand-count range is left out of that check.
 * IsDefault reports whether every percentage range covers 0 to 100 and the hand range runs from
 * zero to infinity.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ProtoBuf;
using System;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.RangeResearch
{
//Диапазоны для базовой статистики
  [ProtoContract]
  public partial class BaseStatsRange : global::Common.IHasIsDefault
  {
    [ProtoMember(1)]
    public Range VpipRange;
    [ProtoMember(2)]
    public Range PfrRange;
    [ProtoMember(3)]
    public Range VpipPfrDifference;
    [ProtoMember(4)]
    public Range LimpRange;

    [ProtoMember(5)]
    public Range HandsRange;//Кол-во рук

    /// <summary>
    /// Returns false at the first range that fails. The difference is computed as Vpip minus Pfr:
    /// for example, Vpip 25 and Pfr 18 must fit VpipPfrDifference at 7.
    /// </summary>
    public bool HitsExceptHandsRange(BaseStats stats)
    {
      if(stats == null)
        throw new ArgumentNullException("stats");

      if(!VpipRange.Contains(stats.Vpip))
        return false;

      if(!PfrRange.Contains(stats.Pfr) ||
        !VpipPfrDifference.Contains(stats.Vpip - stats.Pfr))
        return false;

      return LimpRange.Contains(stats.Limp);
    }

    public bool IsDefault()
    {
      if(!VpipRange.Contains(Range.ZeroTo100Instance) ||
        !PfrRange.Contains(Range.ZeroTo100Instance) ||
        !VpipPfrDifference.Contains(Range.ZeroTo100Instance) ||
        !LimpRange.Contains(Range.ZeroTo100Instance))
        return false;

      return HandsRange.IsZeroToInf;
    }
  }
}
