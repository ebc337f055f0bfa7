/*
 * Maps the per-street group id lists inherited from ConfigStreetGroups onto FlopGroups, TurnGroups
 * and RiverGroups of the new ZenreVex.Config.ConfigPostflopDiagram. Protobuf reads this type as
 * subtype tag 100 of its base.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class ConfigPostflopDiagramGroups : ConfigStreetGroups, IOldConvert<ZenreVex.Config.ConfigPostflopDiagram>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZenreVex.Config.ConfigPostflopDiagram Convert()
        {
            return new ZenreVex.Config.ConfigPostflopDiagram()
            {
                FlopGroups = this.FlopGroupsIds,
                TurnGroups = this.TurnGroupsIds,
                RiverGroups = this.RiverGroupsIds

            };
        }
    }
}
