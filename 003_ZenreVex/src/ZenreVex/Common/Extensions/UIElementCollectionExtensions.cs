/*
 * Returns the first child of a UIElementCollection that is a FrameworkElement and satisfies the
 * predicate, skipping other elements, or null when none matches or the collection is empty.
 */
namespace ZenreVex.Common.Extensions
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public static class UIElementCollectionExtensions
    {
        public static FrameworkElement FirstFrameworkElementOrDefault(this UIElementCollection coll, Func<FrameworkElement, bool> predicate)
        {
            foreach (var element in coll)
            {
                if (element is FrameworkElement && predicate((FrameworkElement)element))
                {
                    return (FrameworkElement)element;
                }
            }

            return null;
        }
    }
}
