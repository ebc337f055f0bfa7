/*
 * Defines three WPF attached properties for scrolling. Setting EnableScrollingToUpBinding to true
 * subscribes to the ScrollViewer's ScrollChanged event, so IsScrolledToUp follows whether the view
 * is at the top. Setting IsScrolledToUp to true from outside scrolls the viewer to the top.
 * UseHorizontalScrolling makes Shift plus the mouse wheel scroll sideways. The static
 * scrollChanging flag links the first two properties, so the event's own writes are not taken as
 * scroll requests.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class ScrollViewerHelper
    {
        public static readonly DependencyProperty EnableScrollingToUpBindingProperty;
        public static readonly DependencyProperty IsScrolledToUpProperty;
        /// <summary>
        /// This flag is set only while OnScrollChanged writes IsScrolledToUp, so
        /// OnIsScrolledToUpChanged can tell that write apart from an outside request.
        /// </summary>
        private static bool scrollChanging = false;
        public static readonly DependencyProperty UseHorizontalScrollingProperty;

        public static bool GetEnableScrollingToUpBinding(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableScrollingToUpBindingProperty);
        }

        public static void SetEnableScrollingToUpBinding(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableScrollingToUpBindingProperty, value);
        }

        public static bool GetIsScrolledToUp(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsScrolledToUpProperty);
        }

        public static void SetIsScrolledToUp(DependencyObject obj, bool value)
        {
            obj.SetValue(IsScrolledToUpProperty, value);
        }

        private static void OnIsScrolledToUpChanged(DependencyObject target, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (scrollChanging)
            {
                return;
            }

            // Only a change to true scrolls, and the target must be a ScrollViewer or the cast
            // throws InvalidCastException. Because the default is true, setting true while the
            // value is already true raises no change and does not scroll.
            if ((bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                ((ScrollViewer)target).ScrollToTop();
            }
        }

        private static void OnScrollingToUpChanged(DependencyObject target, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Only a change to true subscribes, and the target must be a ScrollViewer.
            if ((bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                ((ScrollViewer)target).ScrollChanged += OnScrollChanged;
            }
        }

        private static void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            scrollChanging = true;
            var scrollViewer = (ScrollViewer)sender;
            // The offset counts as the top when it is within 1e-05 of zero, so any scroll away
            // from the top sets the property to false.
            SetIsScrolledToUp(scrollViewer, scrollViewer.VerticalOffset.IsAlmostZero(1e-05));
            scrollChanging = false;
        }

        private static void OnUseHorizontalScrollingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement el))
            {
                throw new ArgumentException("Element is not an FrameworkElement");
            }

            el.PreviewMouseWheel += (sender, args) =>
            {
                // Modifiers must equal Shift exactly, so Shift together with Ctrl keeps normal
                // wheel handling.
                if (System.Windows.Input.Keyboard.Modifiers != ModifierKeys.Shift)
                    return;
                ScrollViewer scroll = el.FindChild<ScrollViewer>();
                if (scroll == null)
                    return;

                // A negative Delta, where the wheel turns toward the user, scrolls right. Marking
                // the event handled stops the normal vertical scroll.
                if (args.Delta < 0)
                    scroll.LineRight();
                else
                    scroll.LineLeft();
                args.Handled = true;
            };
        }

        public static void SetUseHorizontalScrolling(System.Windows.Controls.ItemsControl element, bool value)
        {
            element.SetValue(UseHorizontalScrollingProperty, value);
        }

        public static bool GetUseHorizontalScrolling(System.Windows.Controls.ItemsControl element)
        {
            return (bool)element.GetValue(UseHorizontalScrollingProperty);
        }

        static ScrollViewerHelper()
        {
            EnableScrollingToUpBindingProperty = DependencyProperty.RegisterAttached("EnableScrollingToUpBinding", typeof(bool), typeof(ScrollViewerHelper), new PropertyMetadata(false, new PropertyChangedCallback(OnScrollingToUpChanged)));
            IsScrolledToUpProperty = DependencyProperty.RegisterAttached("IsScrolledToUp", typeof(bool), typeof(ScrollViewerHelper), new PropertyMetadata(true, new PropertyChangedCallback(OnIsScrolledToUpChanged)));
            UseHorizontalScrollingProperty = DependencyProperty.RegisterAttached("UseHorizontalScrolling", typeof(bool), typeof(ScrollViewerHelper), new PropertyMetadata(false, new PropertyChangedCallback(OnUseHorizontalScrollingChanged)));
        }
    }
}
