/*
 * Adds an attached boolean property, Enable, to elements declared in XAML. Each time its value
 * changes, the element gets empty handlers for the bubbling and preview left-button down and up
 * events.
 */
using System.Windows;
using System.Windows.Controls;
using Common;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
    public class MenuDebug
    {

        /// <summary>
        /// The default is false. WPF calls EnableChanged whenever the effective value changes, so
        /// it runs both when the property turns on and when it turns back off.
        /// </summary>
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(MenuDebug), new PropertyMetadata(false, EnableChanged));

        /// <summary>
        /// Casts without a check, so the owner must be a FrameworkElement.
        /// </summary>
        private static void EnableChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            var el = (FrameworkElement)a;
            el.MouseLeftButtonDown += new MouseButtonEventHandler((s, e1) => { });
            el.PreviewMouseLeftButtonDown += new MouseButtonEventHandler((s, e1) => { });
            el.MouseLeftButtonUp += new MouseButtonEventHandler((s, e1) => { });
            el.PreviewMouseLeftButtonUp += new MouseButtonEventHandler((s, e1) => { });
        }

        /// <summary>
        /// XAML uses this Get/Set pair to read and write the attached value.
        /// </summary>
        public static bool GetEnable(DependencyObject obj)
        {
            return (bool) obj.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }
    }
}
