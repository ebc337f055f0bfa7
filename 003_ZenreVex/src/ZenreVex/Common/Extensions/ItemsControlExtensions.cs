namespace ZenreVex.Common.Extensions
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Threading;

    public static class ItemsControlExtensions
    {
        /// <summary>
        ///     Centers an item (ListBoxItem or TreeViewItem) in a control
        /// </summary>
        /// <param name="itemsControl">The parent control of the item (ListBox or TreeView)</param>
        /// <param name="item">The item (ListBoxItem or TreeViewItem)</param>
        public static void ScrollToCenterOfView(this ItemsControl itemsControl, object item)
        {
            // Scroll immediately if possible
            if (!itemsControl.ScrollIntoView(item))
            {
                // Apply the scrolling when loaded if not possible now
                if (itemsControl is ListView)
                {
                    (itemsControl as ListView).ScrollIntoView(item);
                }
                // Retried at Loaded priority, after layout, when no container exists yet. The
                // retry's result is ignored.
                itemsControl.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => { itemsControl.ScrollIntoView(item); }));
            }
        }

        /// <summary>
        ///     Scrolls a specific item in an ItemsControl to the center.
        /// </summary>
        /// <param name="control">The ItemsControl in which the item needs to be centered.</param>
        /// <param name="item">
        ///     The item to be centered. This can be the actual item, or a derived UIElement if ItemsSource isn't
        ///     set.
        /// </param>
        /// <returns>True if item could be scrolled into view, false if not or impossible.</returns>
        private static bool ScrollIntoView(this ItemsControl control, object item)
        {
            // Find the child element
            var container = control.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
            // No container exists while the item is not realized, for example when it is
            // virtualized away.
            if (container == null) return false;
            
            ScrollContentPresenter scrollContentPresenter = null;

            // Scroll panes
            for (Visual child = container; child != null && child != control; child = VisualTreeHelper.GetParent(child) as Visual)
                if ((scrollContentPresenter = child as ScrollContentPresenter) != null) break;

            if (scrollContentPresenter == null) return false;

            IScrollInfo scrollInfo;
            // The content scrolls itself
            if (scrollContentPresenter.CanContentScroll)
            {
                scrollInfo = scrollContentPresenter.Content as IScrollInfo;

                if (scrollInfo == null)
                {
                    // most likely the child is a decendant of ItemPresenter
                    scrollInfo = VisualTreeHelperUp(scrollContentPresenter.Content as ItemsPresenter) as IScrollInfo;
                    if (scrollInfo == null) scrollInfo = scrollContentPresenter;
                }
            }
            // Scroll the presenter
            else
                scrollInfo = scrollContentPresenter;

            // Figure out the size of the item
            var size = container.RenderSize;

            // Figure out where the center of the element is
            var offset = container.TransformToAncestor((Visual)scrollInfo).Transform(new Point(size.Width / 2, size.Height / 2));

            // The transform gives a position relative to the visible area. Adding the current
            // offsets turns it into a position within the whole extent.
            offset.Y += scrollInfo.VerticalOffset;
            offset.X += scrollInfo.HorizontalOffset;

            // Stack panels scroll by items
            if (scrollInfo is StackPanel || scrollInfo is VirtualizingStackPanel)
            {
                // Stack panels that scroll by items measure offsets in items, not pixels. The
                // centre of item 7 is therefore 7.5.
                var index = control.ItemContainerGenerator.IndexFromContainer(container) + .5;
                if ((scrollInfo is StackPanel ? ((StackPanel)scrollInfo).Orientation : ((VirtualizingStackPanel)scrollInfo).Orientation) == Orientation.Horizontal)
                {
                    offset.X = index;
                }
                else
                {
                    offset.Y = index;
                }
            }

            // Scroll there
            if (scrollInfo.CanVerticallyScroll)
            {
                // Don't scroll outside the scrollable area
                scrollInfo.SetVerticalOffset(
                    GeneralCenter(offset.Y, scrollInfo.ViewportHeight, scrollInfo.ExtentHeight));
            }
            if (scrollInfo.CanHorizontallyScroll)
            {
                // Don't scroll outside the scrollable area
                scrollInfo.SetHorizontalOffset(
                    GeneralCenter(offset.X, scrollInfo.ViewportWidth, scrollInfo.ExtentWidth));
            }
            
            return true;
        }

        private static double GeneralCenter(double x, double viewportHeight, double extentHeight)
        {
            // Don't scroll outside the scrollable area
            return System.Math.Min(extentHeight - viewportHeight, System.Math.Max(0, x - viewportHeight / 2));
        }

        private static DependencyObject VisualTreeHelperUp(Visual visual)
        {
            if (visual == null)
                return null;
            if (VisualTreeHelper.GetChildrenCount(visual) == 0)
                return null;
            // Only the first visual child is looked at.
            return VisualTreeHelper.GetChild(visual, 0);
        }
    }
}
