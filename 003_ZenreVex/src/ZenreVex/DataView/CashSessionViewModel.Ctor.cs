using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class CashSessionViewModel
    {
        public CashSessionViewModel(CashSession cashSession, IPlayersProvider players)
        {
            Players = players;
            Init(cashSession, players);
            RefreshCommand = new RelayCommand(Refresh, CanRefresh);
        }
    }
}
