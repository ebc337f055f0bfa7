/*
 * Serves an IColorMarkersProvider that gives every player the same new default ColorMarker,
 * whatever player or game type is asked. Setting a marker or reading a user-set one throws
 * NotSupportedException, so callers can only use GetMarker.
 */
using ZenreVex.Model;
using Gurock.SmartInspect;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;
using ZenreVex.Database;

namespace ZenreVex
{
    public partial class ColorMarkerResult
    {
        public ColorMarker ColorMarker;
        public bool IsAutomated;
    }

    public class ColorMarkerProvider_AllRed : IColorMarkersProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMarker(NicknameRoom player, ColorMarker marker)
        {
            throw new System.NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorMarkerResult GetMarker(NicknameRoom player, GameTypeOption gametypeToCheckReg)
        {
            // Neither the player nor the game type is consulted, so each call builds a fresh,
            // identical marker result.
            return new ColorMarkerResult(new ColorMarker(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorMarker GetMarkerSetByUser(NicknameRoom player)
        {
            throw new System.NotSupportedException();
        }
    }
}
