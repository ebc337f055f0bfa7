using System.Windows;
using Common;

namespace ZenreVex.Replayer
{
    public partial class HandHistoryWindowViewModel
    {
        public HandHistoryWindowViewModel(string hh)
        {
            this.hh = hh;
            copyCommand = new RelayCommand(() => Clipboard.SetText(hh));
        }
    }
}
