/*
 * A focus provider that ignores the hand and returns the same stored nickname and room every time.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView.HandList
{
    public partial class SingleFocusedPlayerProvider : IFocusedPlayerProvider
    {
        private readonly NicknameRoom _nickname;
        public NicknameRoom GetFocusedPlayer(Hand hand)
        {
            return _nickname;
        }
    }
}
