/*
 * Registers an IsPinned attached boolean, false by default, that any DependencyObject can carry.
 * Nothing here reacts to the value, so its meaning rests with the code that reads it.
 */
using System.Windows;

namespace ZenreVex.Common
{
  public class PopupWindowHelper
  {
    public static readonly DependencyProperty IsPinnedProperty =
        DependencyProperty.RegisterAttached("IsPinned",
          typeof (bool),
          typeof (PopupWindowHelper),
          new PropertyMetadata(false));

    public static bool GetIsPinned(DependencyObject obj)
    {
      return (bool) obj.GetValue(IsPinnedProperty);
    }

    public static void SetIsPinned(DependencyObject obj, bool value)
    {
      obj.SetValue(IsPinnedProperty, value);
    }
  }
}
