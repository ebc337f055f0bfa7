/*
 * Adds an attached flag that marks an element as the empty background of a stat page. When the
 * flag is set to true, presses that land directly on the element are forwarded to the
 * StatPageViewModel held in its DataContext.
 */
using System.Windows;
using Common;

namespace ZenreVex.PopupHudEditor
{
    public class StatPageEmptySpaceHelper
    {
        public static readonly DependencyProperty IsEmptySpaceProviderProperty =
            DependencyProperty.RegisterAttached("IsEmptySpaceProvider", typeof(bool), typeof(StatPageEmptySpaceHelper), new PropertyMetadata(false, IsEmptySpaceProviderChanged));

        private static void IsEmptySpaceProviderChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // Only a change to true subscribes. Setting the flag back to false adds nothing and
            // removes nothing.
            if ((bool)b.NewValue)
            {
                var el = (FrameworkElement)a;
                el.PreviewMouseDown += (s, e1) =>
                {
                    // A routed event's Source is the element that was actually hit. It equals el
                    // only when the press misses every child, so clicks on page contents are not
                    // treated as empty space.
                    if (Equals(e1.Source, el))
                        el.DataContext.Cast<StatPageViewModel>().OnEmptySpaceClick();
                };
            }
        }

        public static bool GetIsEmptySpaceProvider(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsEmptySpaceProviderProperty);
        }

        public static void SetIsEmptySpaceProvider(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEmptySpaceProviderProperty, value);
        }
    }
}
