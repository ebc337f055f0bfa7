using System;
using System.Windows;
using System.Windows.Threading;
using ZenreVex.Common;

namespace Common
{
    /// <summary>
    /// Fluent layout helpers for elements built in code.
    /// </summary>
    public static class LayoutExtensions
    {
        public static T WithMargin<T>(this T element, double left, double top, double right, double bottom) where T : FrameworkElement
        {
            element.Margin = new Thickness(left, top, right, bottom);
            return element;
        }

        public static void ShiftMargin(this FrameworkElement element, double dx, double dy)
        {
            element.Margin = element.Margin.Shift(dx, dy, 0, 0);
        }

        public static T AlignToStretchCenter<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Stretch, VerticalAlignment.Center);
        }

        public static T AlignToCenter<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Center, VerticalAlignment.Center);
        }

        public static T AlignToLeft<T>(this T element) where T : FrameworkElement
        {
            element.HorizontalAlignment = HorizontalAlignment.Left;
            return element;
        }

        public static T AlignLeftCenter<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Left, VerticalAlignment.Center);
        }

        public static T AlignLeftTop<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Left, VerticalAlignment.Top);
        }

        public static T AlignTopLeft<T>(this T element) where T : FrameworkElement
        {
            return element.AlignLeftTop();
        }

        public static T AlignLeftBottom<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Left, VerticalAlignment.Bottom);
        }

        public static T AlignRightCenter<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Right, VerticalAlignment.Center);
        }

        public static T AlignRightTop<T>(this T element) where T : FrameworkElement
        {
            return element.Align(HorizontalAlignment.Right, VerticalAlignment.Top);
        }

        private static T Align<T>(this T element, HorizontalAlignment horizontal, VerticalAlignment vertical) where T : FrameworkElement
        {
            element.HorizontalAlignment = horizontal;
            element.VerticalAlignment = vertical;
            return element;
        }

        /// <summary>
        /// The element hides itself the given time after it is loaded.
        /// </summary>
        public static T HideAfterLoaded<T>(this T element, int milliseconds) where T : FrameworkElement
        {
            element.Loaded += (s, e) =>
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
                timer.Tick += (ts, te) =>
                {
                    timer.Stop();
                    element.Visibility = Visibility.Collapsed;
                };
                timer.Start();
            };
            return element;
        }
    }
}
