/*
 * Holds old board-group settings using the three per-street group id lists inherited from
 * ConfigStreetGroups. Convert maps those lists onto the flop, turn and river groups of the new
 * ZenreVex.Config.ConfigBoardGroups.
 */
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class ConfigBoardGroups : ConfigStreetGroups, IOldConvert<ZenreVex.Config.ConfigBoardGroups>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZenreVex.Config.ConfigBoardGroups Convert()
        {
            return new ZenreVex.Config.ConfigBoardGroups()
            {
                FlopGroups = this.FlopGroupsIds,
                TurnGroups = this.TurnGroupsIds,
                RiverGroups = this.RiverGroupsIds
            };
        }
    }
}
