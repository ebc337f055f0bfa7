using ZenreVex.Common;

namespace ZenreVex.DataView.HandList
{
    public partial class FirstHitePlayerProvider
    {
        public FirstHitePlayerProvider(IPlayersProvider playersProvider)
        {
            _playersProvider = playersProvider;
        }
    }
}
