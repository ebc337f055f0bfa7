/*
 * Eight protobuf-serialized stat ranges used to filter cash-game players. IsDefault reports
 * whether every range is still at its own default span.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Database
{
    [ProtoContract]
    public partial class PlayersCashFilter
    {
        [ProtoMember(1)]
        public Range HandsRange;

        [ProtoMember(2)]
        public Range VpipRange;

        [ProtoMember(3)]
        public Range PfrRange;

        [ProtoMember(4)]
        public Range WonRange;

        [ProtoMember(5)]
        public Range WonEvRange;

        [ProtoMember(6)]
        public Range WinRateRange;

        [ProtoMember(7)]
        public Range EvWinRateRange;

        [ProtoMember(8)]
        public Range WonFromHeroRange;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDefault()
        {
            // The five money and win-rate ranges must be unbounded both ways, VPIP and PFR must
            // cover 0 to 100, and hands must run from zero upward. Any one narrowed range makes
            // the result false.
            return 
                WonRange.IsInfToInf &&
                WonEvRange.IsInfToInf && 
                WinRateRange.IsInfToInf && 
                EvWinRateRange.IsInfToInf &&
                VpipRange.IsFrom0To100 && 
                PfrRange.IsFrom0To100 && 
                HandsRange.IsZeroToInf && 
                WonFromHeroRange.IsInfToInf;
        }
    }
}
