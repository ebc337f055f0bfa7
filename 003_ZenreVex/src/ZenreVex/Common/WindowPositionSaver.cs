/*
 * Restores a window's placement once its native handle exists and stores and saves it on closing,
 * keyed by the window's full type name, so windows of one class share an entry.
 */
namespace ZenreVex.Common
{
	using System.Windows;

	public class WindowPositionSaver
	{
		public static readonly DependencyProperty EnableProperty =
			DependencyProperty.RegisterAttached("Enable", typeof (bool), typeof (WindowPositionSaver), new PropertyMetadata(false, OnSaveEnableChanged));

		public static bool GetEnable(DependencyObject obj)
		{
			return (bool) obj.GetValue(EnableProperty);
		}

		public static void SetEnable(DependencyObject obj, bool value)
		{
			obj.SetValue(EnableProperty, value);
		}

		private static void OnSaveEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if ((bool) e.NewValue)
			{
				(d as Window).SourceInitialized += (s, a) =>
				{
					var w = d as Window;
					WindowPlacement.SetPlacement(new System.Windows.Interop.WindowInteropHelper(w).Handle, ConfigWindowsPositions.I.GetPlacement(w.GetType().ToString()));
				};

				(d as Window).Closing += (s, a) =>
				{
					var w = d as Window;
					// Closing runs before the window is destroyed, so the handle is still valid
					// here.
					ConfigWindowsPositions.I.SetPlacement(w.GetType().ToString(), WindowPlacement.GetPlacement(new System.Windows.Interop.WindowInteropHelper(w).Handle));
					ConfigWindowsPositions.I.Save();
				};
			}
		}
	}
}
