using ZenreVex.Poker;

namespace ZenreVex.DataView.HandList
{
    public partial class SingleFocusedPlayerProvider
    {
        public SingleFocusedPlayerProvider(NicknameRoom nickname)
        {
            _nickname = nickname;
        }
    }
}
