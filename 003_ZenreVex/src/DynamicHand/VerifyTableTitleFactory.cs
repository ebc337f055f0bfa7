/*
 * Chooses a table-title check per room: PokerStars gets VerifyTableTitlePs, every other room
 * VerifyTableTitleAlwaysTrue; each call builds a new instance.
 */
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class VerifyTableTitleFactory
    {
        public static IVerifyTableTitle GetVerifyTableTitle(Rooms room)
        {
            if (room == Rooms.PokerStars)
                return new VerifyTableTitlePs();
            else
                return new VerifyTableTitleAlwaysTrue();
        }
    }
}
