/*
 * Links a player, given as a NicknameRoom, to a ColorMarker; both fields are null after the empty
 * constructor.
 */
using ZenreVex.Poker;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    public class PlayerColorMarker
    {
        public NicknameRoom Player;
        public ColorMarker ColorMarker;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerColorMarker()
        {
        }
    }
}
