using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace HudBase
{
    /// <summary>
    /// Shows a HUD as a top-level window owned by a poker table window (so it stays above it) and reports when a table window is resized,
    /// moved or closed (WinEvent hook on the tables it shows HUDs on).
    /// </summary>
    public class HudBaseController
    {
        private const int WS_POPUP = unchecked((int)0x80000000);
        private const int WS_VISIBLE = 0x10000000;
        private const uint EVENT_OBJECT_DESTROY = 0x8001;
        private const uint EVENT_OBJECT_LOCATIONCHANGE = 0x800B;
        private const uint WINEVENT_OUTOFCONTEXT = 0;
        private const int OBJID_WINDOW = 0;

        private delegate void WinEventDelegate(IntPtr hook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint thread, uint time);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr module, WinEventDelegate callback, uint process, uint thread, uint flags);

        [DllImport("user32.dll")]
        private static extern bool UnhookWinEvent(IntPtr hook);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint processId);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hwnd, out NativeRect rect);

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeRect
        {
            public int Left, Top, Right, Bottom;
        }

        private readonly WinEventDelegate _callback;
        private readonly Dictionary<IntPtr, IntPtr> _hooks = new Dictionary<IntPtr, IntPtr>();
        private readonly Dictionary<IntPtr, NativeRect> _lastRects = new Dictionary<IntPtr, NativeRect>();

        public event Action<IntPtr> WindowSizeChanged;

        public event Action<IntPtr> WindowMoved;

        public event Action<IntPtr> WindowClosed;

        public HudBaseController()
        {
            _callback = OnWinEvent;
        }

        /// <summary>
        /// Creates a window owned by the table window at the table's HUD area (screen coordinates) and puts the HUD in it
        /// </summary>
        public HwndSource ShowHudBaseOnWindow(IntPtr tableHwnd, Visual hud, Rect area, double gapX, double gapY)
        {
            var parameters = new HwndSourceParameters("HudBase")
            {
                ParentWindow = tableHwnd,
                WindowStyle = WS_POPUP | WS_VISIBLE,
                PositionX = (int)area.X,
                PositionY = (int)area.Y,
                Width = (int)area.Width,
                Height = (int)area.Height,
                UsesPerPixelOpacity = true
            };

            var source = new HwndSource(parameters) { RootVisual = hud };
            Watch(tableHwnd);
            return source;
        }

        private void Watch(IntPtr tableHwnd)
        {
            if (_hooks.ContainsKey(tableHwnd))
                return;

            uint thread = GetWindowThreadProcessId(tableHwnd, out uint process);
            IntPtr hook = SetWinEventHook(EVENT_OBJECT_DESTROY, EVENT_OBJECT_LOCATIONCHANGE, IntPtr.Zero, _callback, process, thread, WINEVENT_OUTOFCONTEXT);
            _hooks[tableHwnd] = hook;
            if (GetWindowRect(tableHwnd, out NativeRect rect))
                _lastRects[tableHwnd] = rect;
        }

        private void OnWinEvent(IntPtr hook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint thread, uint time)
        {
            if (idObject != OBJID_WINDOW || !_hooks.ContainsKey(hwnd))
                return;

            if (eventType == EVENT_OBJECT_DESTROY)
            {
                UnhookWinEvent(_hooks[hwnd]);
                _hooks.Remove(hwnd);
                _lastRects.Remove(hwnd);
                WindowClosed?.Invoke(hwnd);
                return;
            }

            if (eventType != EVENT_OBJECT_LOCATIONCHANGE || !GetWindowRect(hwnd, out NativeRect rect))
                return;

            _lastRects.TryGetValue(hwnd, out NativeRect last);
            _lastRects[hwnd] = rect;
            if (rect.Right - rect.Left != last.Right - last.Left || rect.Bottom - rect.Top != last.Bottom - last.Top)
                WindowSizeChanged?.Invoke(hwnd);
            else if (rect.Left != last.Left || rect.Top != last.Top)
                WindowMoved?.Invoke(hwnd);
        }
    }
}
