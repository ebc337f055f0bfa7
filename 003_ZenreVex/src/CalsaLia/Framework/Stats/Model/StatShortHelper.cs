/*
 * Pairs a NicknameRoom player with a ColorMarker; both fields start null.
 */
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.Model
{
    public class PlayerColorMarker
    {
        public NicknameRoom Player;
        public ColorMarker ColorMarker;
    }
}
