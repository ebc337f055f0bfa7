using System.Runtime.InteropServices;
using System.Windows;

namespace Common
{
    /// <summary>
    /// The working area (screen less the task bar) of the monitor the mouse cursor is on
    /// </summary>
    public static class WorkingAreaProvider
    {
        private const uint MONITOR_DEFAULTTONEAREST = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MonitorInfo
        {
            public int Size;
            public NativeRect Monitor;
            public NativeRect WorkArea;
            public uint Flags;
        }

        [DllImport("user32.dll")]
        private static extern System.IntPtr MonitorFromPoint(MousePositionProvider.NativePoint point, uint flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(System.IntPtr monitor, ref MonitorInfo info);

        public static Rect GetMonitorAreaUnderMouse()
        {
            Point mouse = MousePositionProvider.GetMousePositionOnScreen();
            var monitor = MonitorFromPoint(new MousePositionProvider.NativePoint { X = (int)mouse.X, Y = (int)mouse.Y }, MONITOR_DEFAULTTONEAREST);

            var info = new MonitorInfo { Size = Marshal.SizeOf(typeof(MonitorInfo)) };
            if (monitor == System.IntPtr.Zero || !GetMonitorInfo(monitor, ref info))
                return SystemParameters.WorkArea;

            double scaleX = WinApiHelper.DpiScaleX;
            double scaleY = WinApiHelper.DpiScaleY;
            return new Rect(info.WorkArea.Left / scaleX, info.WorkArea.Top / scaleY,
                (info.WorkArea.Right - info.WorkArea.Left) / scaleX, (info.WorkArea.Bottom - info.WorkArea.Top) / scaleY);
        }
    }
}
