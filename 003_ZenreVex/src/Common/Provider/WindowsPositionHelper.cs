/*
 * Places WPF windows near the mouse cursor within the monitor under it. GetStartingPointBounds
 * turns a working area and window size into the range of allowed top-left corners, and the Loaded
 * handlers move the window to the point picked from that range.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;

namespace ZenreVex.Common {

  public static class WindowsPositionHelper {

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Rect GetStartingPointBounds(double wndWidth, double wndHeight, Rect workingArea) {
      // Left edges span X to X + Width - wndWidth, e.g. 1920 - 400 gives 1520; Math.Max keeps the
      // size at least 1 when the window is larger.
      return new Rect(
        workingArea.X,
        workingArea.Y,
        Math.Max(1, workingArea.Width - wndWidth),
        Math.Max(1, workingArea.Height - wndHeight)
      );
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Point GetStartPointToFitScreen(double wndWidth, double wndHeight) {
      Rect workingArea = WorkingAreaProvider.GetMonitorAreaUnderMouse();
      Point cursorPos = MousePositionProvider.GetMousePositionOnScreen();
      return GetStartingPointBounds(wndWidth, wndHeight, workingArea).GetNearestPointTo(cursorPos);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Window SetOpenToFitWorkingArea(this Window wnd) {
      // The handler waits for Loaded because ActualWidth and ActualHeight stay zero until layout.
      wnd.Loaded += (s, e) => {
        Point position = GetStartPointToFitScreen(wnd.ActualWidth, wnd.ActualHeight);
        wnd.Left = position.X;
        wnd.Top = position.Y;
      };
      return wnd;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Window SetOpenToFitWorkingArea(this Window wnd, double dx, double dy) {
      wnd.Loaded += (s, e) => {
        Rect workingArea = WorkingAreaProvider.GetMonitorAreaUnderMouse();
        Point cursorPos = MousePositionProvider.GetMousePositionOnScreen();
        DpiScale dpi = System.Windows.Media.VisualTreeHelper.GetDpi(wnd);
        // Unlike the overload above, this divides the cursor by the DPI scale, e.g. 1500 at 1.5
        // gives 1000.
        cursorPos = new Point(cursorPos.X / dpi.DpiScaleX, cursorPos.Y / dpi.DpiScaleY);
        Point dest = GetStartingPointBounds(wnd.ActualWidth, wnd.ActualHeight, workingArea).
          GetNearestPointTo(cursorPos.Shift(dx, dy));
        wnd.Left = dest.X;
        wnd.Top = dest.Y;
      };
      return wnd;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CanBeMoved(this Window wnd) {
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Window ReduceHeightToFitWorkingArea(this Window wnd) {
      // Uses the monitor under the mouse when this is called, not when the window loads.
      wnd.MaxHeight = PopupHeightHelper.GetPopupMaxHeight(WorkingAreaProvider.GetMonitorAreaUnderMouse().Height);
      return wnd;
    }

  }

}
