using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public partial class PlayersBadgeEventArgs
    {
        public PlayersBadgeEventArgs(NicknameRoom player, int badgeId, GameTypeOption gameTypeOption)
        {
            Player = player;
            BadgeId = badgeId;
            GameTypeOption = gameTypeOption;
        }
    }
}
