/*
 * Serializable stat cell content that holds a blinds-versus-steal action type and reports which
 * stats must be imported for it.
 */
using System.Collections.Generic;
using ZenreVex.Model.Interfaces;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class BlindsVsStealCellContent : StatCellContent, IHasRequiredStatsToImport
    {
        [ProtoMember(1)]
        public ActionTypes ActionType { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool IsDefault()
        {
            // Always false, whatever ActionType holds.
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<RequiredStats> GetRequiredStatsToImport()
        {
            // RequiredStatsHelper chooses the stat list from ActionType alone, so changing the
            // action type changes what gets imported.
            return RequiredStatsHelper.GetBlindsVsStealStats(ActionType);
        }
    }
}
