using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObteTia
{
    public static class UIElementExtensions
    {
        /// <summary>
        /// Set on an items control while one of its items is being moved to another index
        /// </summary>
        public static readonly DependencyProperty IsMovingItemProperty =
            DependencyProperty.RegisterAttached("IsMovingItem", typeof(bool), typeof(UIElementExtensions), new PropertyMetadata(false));

        public static bool GetIsMovingItem(this DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMovingItemProperty);
        }

        public static void SetIsMovingItem(this DependencyObject obj, bool value)
        {
            obj.SetValue(IsMovingItemProperty, value);
        }

        /// <summary>
        /// Animates the opacity of the element from one value to another
        /// </summary>
        /// <returns>the element</returns>
        public static T AnimateOpacity<T>(this T element, int durationMs, double from, double to,
            IEasingFunction easingFunction = null, FillBehavior fillBehavior = FillBehavior.HoldEnd) where T : UIElement
        {
            var animation = new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(durationMs))
            {
                EasingFunction = easingFunction,
                FillBehavior = fillBehavior
            };
            element.BeginAnimation(UIElement.OpacityProperty, animation);
            return element;
        }

        /// <summary>
        /// Whether a logical parent of the element, below <paramref name="until"/>, matches the predicate
        /// </summary>
        public static bool ContainsLogicalParentUntil(this DependencyObject element, DependencyObject until, Func<DependencyObject, bool> predicate)
        {
            for (var parent = LogicalTreeHelper.GetParent(element); parent != null && parent != until; parent = LogicalTreeHelper.GetParent(parent))
            {
                if (predicate(parent))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether a visual parent of the element, below <paramref name="until"/>, matches the predicate
        /// </summary>
        public static bool ContainsParentUntil(this DependencyObject element, DependencyObject until, Func<DependencyObject, bool> predicate)
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null && parent != until; parent = VisualTreeHelper.GetParent(parent))
            {
                if (predicate(parent))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Moves an item of the items control from one index to another, keeping it selected.
        /// The items control is marked as moving an item meanwhile.
        /// </summary>
        /// <param name="finalSlotBounds">bounds of the slot the item lands in, where the selection marker goes</param>
        public static void MoveItem(this ItemsControl itemsControl, int fromIndex, int toIndex, Rect finalSlotBounds)
        {
            var items = itemsControl.ItemsSource == null ? itemsControl.Items : itemsControl.ItemsSource as IList;
            if (items == null || fromIndex == toIndex)
                return;

            var item = items[fromIndex];
            var selector = itemsControl as Selector;
            bool wasSelected = selector != null && Equals(selector.SelectedItem, item);
            itemsControl.SetIsMovingItem(true);
            try
            {
                items.RemoveAt(fromIndex);
                items.Insert(toIndex, item);
                if (wasSelected)
                    selector.SelectedItem = item;
            }
            finally
            {
                itemsControl.SetIsMovingItem(false);
            }

            if (wasSelected && itemsControl is IMaterialItemsControl materialItemsControl)
                materialItemsControl.AnimateSelectionMarker(finalSlotBounds);
        }
    }
}
