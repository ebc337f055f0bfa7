/*
 * Declares two Prism events that share one payload type holding a player, a badge id and a game
 * type option; subscribers tell the two apart only by the event type they subscribe to.
 */
using ZenreVex.Model;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    public class PlayerBadgeActivated : CompositePresentationEvent<PlayersBadgeEventArgs>
    {
    }

    public class PlayerBadgeDeactivated : CompositePresentationEvent<PlayersBadgeEventArgs>
    {
    }

    public partial class PlayersBadgeEventArgs
    {
        public NicknameRoom Player;
        public int BadgeId;
        public GameTypeOption GameTypeOption;
    }
}
