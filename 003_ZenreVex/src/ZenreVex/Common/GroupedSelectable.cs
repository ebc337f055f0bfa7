/*
 * Declares an attached boolean, IsAllItemsInGroupSelected, that any DependencyObject can carry and
 * that defaults to false.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class GroupedSelectable
    {
        /// <summary>
        /// No change callback is registered, so setting the value only stores it for bindings,
        /// styles and triggers to read.
        /// </summary>
        public static readonly DependencyProperty IsAllItemsInGroupSelectedProperty = DependencyProperty.RegisterAttached(
            "IsAllItemsInGroupSelected",
            typeof(bool),
            typeof(GroupedSelectable),
            new PropertyMetadata(false));

        public static bool GetIsAllItemsInGroupSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAllItemsInGroupSelectedProperty);
        }

        public static void SetIsAllItemsInGroupSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAllItemsInGroupSelectedProperty, value);
        }
    }
}
