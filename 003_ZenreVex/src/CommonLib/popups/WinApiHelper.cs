using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace Common
{
    /// <summary>
    /// The Win32 calls the HUD makes on the poker rooms' table windows: finding a table by its title and class,
    /// reading titles, the client area (in device independent pixels, as WPF places its windows) and moving a window.
    /// </summary>
    public static class WinApiHelper
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "IsWindow")]
        private static extern bool IsWindowNative(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        private static extern bool MoveWindowNative(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        private static double? dpiScaleX;
        private static double? dpiScaleY;

        /// <summary>
        /// The first visible top-level window whose title matches (and whose class is className, when given).
        /// </summary>
        public static nint FindTable(Func<string, bool> isTitleMatch, string className = null)
        {
            return FindVisibleWindow(hwnd => isTitleMatch(GetWindowTitle(hwnd)), className);
        }

        /// <summary>
        /// As FindTable, but Pacific's tables may carry the table's name in one of their child windows, not in the
        /// title of the top-level window: these count too (the top-level window is returned).
        /// </summary>
        public static nint FindTablePacific(Func<string, bool> isTitleMatch, string className = null)
        {
            return FindVisibleWindow(hwnd => isTitleMatch(GetWindowTitle(hwnd)) || IsAnyChildTitleMatch(hwnd, isTitleMatch), className);
        }

        /// <summary>
        /// The top-level windows of the processes named processName (without ".exe").
        /// </summary>
        public static List<nint> GetWindowsByProcess(string processName)
        {
            var processIds = new HashSet<uint>();
            foreach (var process in Process.GetProcessesByName(processName))
            {
                processIds.Add((uint)process.Id);
                process.Dispose();
            }

            var windows = new List<nint>();
            if (processIds.Count == 0)
                return windows;

            EnumWindows((hwnd, l) =>
            {
                GetWindowThreadProcessId(hwnd, out uint processId);
                if (processIds.Contains(processId))
                    windows.Add(hwnd);
                return true;
            }, IntPtr.Zero);
            return windows;
        }

        /// <summary>
        /// The window's title, an empty string when it has none or the handle is no window.
        /// </summary>
        public static string GetWindowTitle(nint hwnd)
        {
            if (hwnd == 0)
                return string.Empty;

            int length = GetWindowTextLength(hwnd);
            if (length <= 0)
                return string.Empty;

            var sb = new StringBuilder(length + 1);
            GetWindowText(hwnd, sb, sb.Capacity);
            return sb.ToString();
        }

        public static bool IsWindow(nint hwnd)
        {
            return hwnd != 0 && IsWindowNative(hwnd);
        }

        /// <summary>
        /// The window's client area on screen in device independent pixels, null when the window is gone.
        /// </summary>
        public static Rect? GetClientArea(nint hwnd)
        {
            if (!IsWindow(hwnd) || !GetClientRect(hwnd, out RECT rect))
                return null;

            var topLeft = new POINT { X = rect.Left, Y = rect.Top };
            if (!ClientToScreen(hwnd, ref topLeft))
                return null;

            return new Rect(
                topLeft.X / DpiScaleX,
                topLeft.Y / DpiScaleY,
                Math.Max(0, rect.Right - rect.Left) / DpiScaleX,
                Math.Max(0, rect.Bottom - rect.Top) / DpiScaleY);
        }

        /// <summary>
        /// Moves and sizes the window (coordinates in device pixels).
        /// </summary>
        public static bool MoveWindow(nint hwnd, int x, int y, int width, int height, bool repaint)
        {
            return MoveWindowNative(hwnd, x, y, width, height, repaint);
        }

        /// <summary>
        /// A length in device independent pixels as device pixels of the system's DPI.
        /// </summary>
        public static int FromDpiPixelsToPixels(this int dpiPixels)
        {
            return (int)Math.Round(dpiPixels * DpiScaleX);
        }

        internal static double DpiScaleX => dpiScaleX ?? ReadDpiScales().x;

        internal static double DpiScaleY => dpiScaleY ?? ReadDpiScales().y;

        private static (double x, double y) ReadDpiScales()
        {
            IntPtr hdc = GetDC(IntPtr.Zero);
            try
            {
                int dpiX = hdc == IntPtr.Zero ? 96 : GetDeviceCaps(hdc, LOGPIXELSX);
                int dpiY = hdc == IntPtr.Zero ? 96 : GetDeviceCaps(hdc, LOGPIXELSY);
                dpiScaleX = dpiX > 0 ? dpiX / 96d : 1d;
                dpiScaleY = dpiY > 0 ? dpiY / 96d : 1d;
            }
            finally
            {
                if (hdc != IntPtr.Zero)
                    ReleaseDC(IntPtr.Zero, hdc);
            }

            return (dpiScaleX.Value, dpiScaleY.Value);
        }

        private static nint FindVisibleWindow(Func<IntPtr, bool> isMatch, string className)
        {
            nint found = 0;
            EnumWindows((hwnd, l) =>
            {
                if (!IsWindowVisible(hwnd) || !IsClassMatch(hwnd, className) || !isMatch(hwnd))
                    return true;

                found = hwnd;
                return false;
            }, IntPtr.Zero);
            return found;
        }

        private static bool IsClassMatch(IntPtr hwnd, string className)
        {
            if (string.IsNullOrEmpty(className))
                return true;

            var sb = new StringBuilder(256);
            GetClassName(hwnd, sb, sb.Capacity);
            return string.Equals(sb.ToString(), className, StringComparison.Ordinal);
        }

        private static bool IsAnyChildTitleMatch(IntPtr hwnd, Func<string, bool> isTitleMatch)
        {
            bool isMatch = false;
            EnumChildWindows(hwnd, (child, l) =>
            {
                isMatch = isTitleMatch(GetWindowTitle(child));
                return !isMatch;
            }, IntPtr.Zero);
            return isMatch;
        }
    }
}
