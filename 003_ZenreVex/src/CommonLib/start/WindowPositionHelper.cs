using System;
using System.Windows;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// Places windows when they open: near the mouse or centred on it, and kept inside the screens' area.
    /// OpenNearMouseToFitMonitor and AdjustPositionToFitMonitor are attached properties set on the window.
    /// </summary>
    public static class WindowPositionHelper
    {
        public static readonly DependencyProperty OpenNearMouseToFitMonitorProperty = DependencyProperty.RegisterAttached(
            "OpenNearMouseToFitMonitor", typeof(bool), typeof(WindowPositionHelper), new PropertyMetadata(false, OnOpenNearMouseToFitMonitorChanged));

        public static readonly DependencyProperty AdjustPositionToFitMonitorProperty = DependencyProperty.RegisterAttached(
            "AdjustPositionToFitMonitor", typeof(bool), typeof(WindowPositionHelper), new PropertyMetadata(false, OnAdjustPositionToFitMonitorChanged));

        public static bool GetOpenNearMouseToFitMonitor(DependencyObject element) => (bool)element.GetValue(OpenNearMouseToFitMonitorProperty);

        public static void SetOpenNearMouseToFitMonitor(this Window window, bool value) => window.SetValue(OpenNearMouseToFitMonitorProperty, value);

        public static bool GetAdjustPositionToFitMonitor(DependencyObject element) => (bool)element.GetValue(AdjustPositionToFitMonitorProperty);

        public static void SetAdjustPositionToFitMonitor(this Window window, bool value) => window.SetValue(AdjustPositionToFitMonitorProperty, value);

        /// <summary>Opens the window with its top left corner at the mouse, shifted by shiftX/shiftY, inside the screens.</summary>
        public static T SetToOpenNearMouseToFitMonitor<T>(this T window, double shiftX = 0, double shiftY = 0) where T : Window
        {
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Loaded += (s, e) =>
            {
                Point mouse = GetMousePosition(window);
                MoveInsideScreens(window, mouse.X + shiftX, mouse.Y + shiftY);
            };
            return window;
        }

        /// <summary>Opens the window centred on the mouse, inside the screens.</summary>
        public static T SetOpenInCenterMouse<T>(this T window) where T : Window
        {
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Loaded += (s, e) =>
            {
                Point mouse = GetMousePosition(window);
                MoveInsideScreens(window, mouse.X - window.ActualWidth / 2, mouse.Y - window.ActualHeight / 2);
            };
            return window;
        }

        private static void OnOpenNearMouseToFitMonitorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window && (bool)e.NewValue)
            {
                window.SetToOpenNearMouseToFitMonitor();
            }
        }

        private static void OnAdjustPositionToFitMonitorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                if ((bool)e.NewValue)
                    window.SizeChanged += KeepInsideScreens;
                else
                    window.SizeChanged -= KeepInsideScreens;
            }
        }

        private static void KeepInsideScreens(object sender, SizeChangedEventArgs e)
        {
            var window = (Window)sender;
            MoveInsideScreens(window, window.Left, window.Top);
        }

        private static void MoveInsideScreens(Window window, double left, double top)
        {
            double right = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth;
            double bottom = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight;

            window.Left = Math.Max(SystemParameters.VirtualScreenLeft, Math.Min(left, right - window.ActualWidth));
            window.Top = Math.Max(SystemParameters.VirtualScreenTop, Math.Min(top, bottom - window.ActualHeight));
        }

        /// <summary>The mouse in the window's units (device-independent pixels).</summary>
        private static Point GetMousePosition(Window window)
        {
            Point point = MousePositionProvider.GetMousePositionOnScreen();
            DpiScale dpi = VisualTreeHelper.GetDpi(window);
            return new Point(point.X / dpi.DpiScaleX, point.Y / dpi.DpiScaleY);
        }
    }
}
