using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.DataView
{
    public class ScrollingObserverHelper
    {
        public static readonly DependencyProperty VerticalScrollingObserverProperty =
            DependencyProperty.RegisterAttached("VerticalScrollingObserver", typeof(IVerticalScrollingObserver),
                typeof(ScrollingObserverHelper), new PropertyMetadata(null, OnScrollerChanged));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IVerticalScrollingObserver GetVerticalScrollingObserver(DependencyObject obj)
        {
            return (IVerticalScrollingObserver)obj.GetValue(VerticalScrollingObserverProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetVerticalScrollingObserver(DependencyObject obj, IVerticalScrollingObserver value)
        {
            obj.SetValue(VerticalScrollingObserverProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnScrollerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }
            ScrollViewer scrollViewer = d as ScrollViewer ?? ((FrameworkElement)d).FindChild<ScrollViewer>();
            if (scrollViewer == null)
            {
                return;
            }
            scrollViewer.ScrollChanged += (s, e1) =>
            {
                if (e1.VerticalChange > 0)
                {
                    GetVerticalScrollingObserver(d)?.OnVerticalScroll(scrollViewer.ExtentHeight, scrollViewer.VerticalOffset, scrollViewer.ViewportHeight);
                }
            };
        }
    }
}
