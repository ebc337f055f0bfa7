using System;
using System.Windows;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
  public static partial class PopupHelper
  {
    public static readonly DependencyProperty MouseMovedOnceProperty = DependencyProperty.RegisterAttached(
      "MouseMovedOnce", typeof(bool), typeof(PopupHelper), new PropertyMetadata(false));

    public static bool GetMouseMovedOnce(this Window wnd)
    {
      return (bool)wnd.GetValue(MouseMovedOnceProperty);
    }

    /// <summary>
    /// Marks the window (MouseMovedOnce) as soon as the mouse moves farther than a drag distance from where it was when monitoring began
    /// </summary>
    public static Window SetToMonitorMouseMove(this Window wnd, bool toMonitor)
    {
      if (!toMonitor)
        return wnd;

      Point initialPosition = MousePositionProvider.GetMousePositionOnScreen();
      MouseEventHandler onMouseMove = null;
      onMouseMove = (s, e) =>
      {
        Point position = MousePositionProvider.GetMousePositionOnScreen();
        if (Math.Abs(position.X - initialPosition.X) > SystemParameters.MinimumHorizontalDragDistance ||
            Math.Abs(position.Y - initialPosition.Y) > SystemParameters.MinimumVerticalDragDistance)
        {
          wnd.SetValue(MouseMovedOnceProperty, true);
          wnd.PreviewMouseMove -= onMouseMove;
        }
      };
      wnd.PreviewMouseMove += onMouseMove;

      return wnd;
    }
  }
}
