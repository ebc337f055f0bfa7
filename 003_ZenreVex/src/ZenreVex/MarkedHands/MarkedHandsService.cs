/*
 * Shows the marked-hands window, reusing one that is already open; a new window gets its own view
 * model and is placed at the mouse.
 */
using System.Windows;
using Common;
using ZenreVex.MarkedHands;

namespace ZenreVex.MarkedHands
{
	public class MarkedHandsService
	{
		public static void OpenMarkedHandsWindow()
		{
			var window = AppWindowsHelper.FindWindow(x => x.GetType() == typeof (MarkedHandsWindow));

			if (window == null)
			{
				window = WindowPositionHelper.SetOpenInCenterMouse(new MarkedHandsWindow {DataContext = new MarkedHandsWindowViewModel()});

				window.Show();

				return;
			}

			// Restore a minimized window first so that Activate brings it into view.
			if (window.WindowState == WindowState.Minimized)
				window.WindowState = WindowState.Normal;

			window.Activate();
		}
	}
}
