/*
 * Builds the WPF content of the main statistics popup from the Data and Context properties and the
 * popup settings, and refreshes its visual tree when a new hand arrives. GetRootView makes the
 * view with its view model. ResetAnimationTicksOnNewHand acts only while auto import runs and the
 * hand includes the player named in Data.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Hud;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public partial class MainPopupLogical : PopupViewLogical
    {
        public StatisticsViewData Data { [MethodImpl(MethodImplOptions.NoInlining)]get { return _data; } [MethodImpl(MethodImplOptions.NoInlining)]set { _data = value; } }
        public StatisticsViewContext Context { [MethodImpl(MethodImplOptions.NoInlining)] get { return _context; } [MethodImpl(MethodImplOptions.NoInlining)] set { _context = value; } }

        private StatisticsViewData _data;
        private StatisticsViewContext _context;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FrameworkElement GetRootView()
        {
            // The tab strip side follows the popup setting: TopLeft gives Dock.Top, LeftTop gives
            // Dock.Left, and any other placement falls through to Dock.Bottom.
            var mainPopupView = new MainPopupView
            {
                DataContext = new MainPopupViewModel(Data, Context),
                Background = Popup.Background.ToBrush(),
                TabsPlacement = Popup.TabsPlacement,
                TabStripPlacement = Popup.TabsPlacement == PopupTabsPlacement.TopLeft ? System.Windows.Controls.Dock.Top :
                    Popup.TabsPlacement == PopupTabsPlacement.LeftTop ? System.Windows.Controls.Dock.Left : System.Windows.Controls.Dock.Bottom,
                IsContentSwitchAnimated = false,
            };

            return mainPopupView;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetAnimationTicksOnNewHand(Hand h)
        {
            // Data must already be set, since its Nickname is compared with every player; a hand
            // without that nickname leaves the view unchanged.
            if (!AutoImportWorker.IsStarted || !h.Players.Any(p => p.Nickname == Data.Nickname))
                return;

            Common.DispatcherHelper.Invoke(() =>
            {
                ManualTreeHelper.UpdateVisualTree(this);
            });
        }
    }
}
