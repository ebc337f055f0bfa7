using System.Runtime.InteropServices;
using System.Windows;

namespace Common
{
    /// <summary>
    /// The mouse cursor's position on the screen (Win32 GetCursorPos, screen pixels)
    /// </summary>
    public static class MousePositionProvider
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct NativePoint
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out NativePoint point);

        public static Point GetMousePositionOnScreen()
        {
            GetCursorPos(out NativePoint point);
            return new Point(point.X, point.Y);
        }
    }
}
