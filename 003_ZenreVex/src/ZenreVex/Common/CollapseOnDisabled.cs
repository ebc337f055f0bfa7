/*
 * Attached property that, once set to true on an element, ties its Visibility to IsEnabled:
 * Collapsed while disabled and Visible while enabled. The change callback subscribes to
 * IsEnabledChanged and also applies the rule once right away.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Class for Visibility CollapseOnDisabled attached property
    /// </summary>
    public class CollapseOnDisabled
    {
        /// <summary>
        /// Apply CollapseOnDisabled property
        /// </summary>
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(CollapseOnDisabled),
                new PropertyMetadata(false, ChangedCallback));

        /// <summary>
        /// Called when property change is returned
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as UIElement;

            if ((bool)e.NewValue == true)
            {
                // The handler runs again on each later enabled-state change, so disabling a Button
                // collapses it and enabling it shows it again.
                el.IsEnabledChanged += (s, args) =>
                {
                    if (!el.IsEnabled)
                        el.Visibility = Visibility.Collapsed;
                    else
                        el.Visibility = Visibility.Visible;
                };
                // IsEnabledChanged fires only when the value changes, so the element's current
                // state is applied here at attach time.
                if (!el.IsEnabled)
                    el.Visibility = Visibility.Collapsed;
                else
                    el.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// This static Get/Set pair lets XAML use the property as CollapseOnDisabled.Enable.
        /// </summary>
        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }
        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }
    }
}
