using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace Common
{
    /// <summary>Placing of the program's windows on screen.</summary>
    public static class WindowExtensions
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct CursorPoint
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out CursorPoint point);

        public static T TopMost<T>(this T window, bool topMost) where T : Window
        {
            window.Topmost = topMost;
            return window;
        }

        /// <summary>Moves the window so that its centre is at the mouse.</summary>
        public static void MoveCenterToMouse(this Window window)
        {
            if (!GetCursorPos(out CursorPoint cursor))
                return;
            Matrix fromDevice = PresentationSource.FromVisual(window)?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
            Point mouse = fromDevice.Transform(new Point(cursor.X, cursor.Y));
            window.Left = mouse.X - window.ActualWidth / 2;
            window.Top = mouse.Y - window.ActualHeight / 2;
        }
    }
}
