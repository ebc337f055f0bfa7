/*
 * Opens a hand history window whose view model is built from the given text; Show returns without
 * waiting for it to close.
 */
using Common;

namespace ZenreVex.Replayer
{
    public class ShowHandHistoryService : IShowHandHistoryService
    {
        public void ShowHandHistory(string hh, bool topMost = false)
        {
            new HandHistoryWindow { DataContext = new HandHistoryWindowViewModel(hh) }
                .TopMost(topMost)
                .SetOpenInCenterMouse()
                .Show();
        }
    }
}
