/*
 * Opens a replayer window bound to a new view model built from the props, optionally placed at a
 * given screen point, and returns it after Show. Autoplay and HUD setup wait for the window's
 * Loaded event.
 */
using System.Windows;
using System.Windows.Interop;
using Common;
using ZenreVex.Hud;

namespace ZenreVex.Replayer
{
	public class ReplayerService
	{
		public static ReplayerWindow ShowReplayer(ReplayerViewProps props, System.Windows.Point? startPoint = null)
		{
			ReplayerViewModel replayerViewModel = null;
			var wnd = new ReplayerWindow(fake: true) {
				DataContext = replayerViewModel = new ReplayerViewModel(props)
			};

			if (startPoint != null) {
				wnd.Left = startPoint.Value.X;
				wnd.Top = startPoint.Value.Y;
			}

			if (props.Options.AutoPlay) {
				wnd.Loaded += (s, e) => wnd.DataContext.Cast<ReplayerViewModel>().Navigation.OnPlay();
			}

			if (props.Options.ShowHud) {
				// The HUD controller is created in Loaded because WindowInteropHelper gives a zero
				// handle until the window has been shown.
				wnd.Loaded += (s, e) => {
					wnd.HudController = new ReplayerHudController(new WindowInteropHelper(wnd).Handle, replayerViewModel, props.Options.HudProfile) {
						IsEditorsPreview = props.Context.IsEditorsPreview
					};
					wnd.HudController.OnHandStarted(props.CurrentHand.Hand, props.CurrentHand.PlayerInFocus);
				};
			}

			wnd.Show();

			return wnd;
		}
	}
}
