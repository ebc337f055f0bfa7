/*
 * Lays every child over the whole panel, like a single-cell Grid. Each child is measured with all
 * the available space, and the panel asks for the widest and tallest child sizes.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class SimpleGrid : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            var max = new Size();
            foreach (var item in InternalChildren)
            {
                var it = (UIElement)item;
                it.Measure(availableSize);
                var ds = it.DesiredSize;

                max.Height = System.Math.Max(ds.Height, max.Height);
                max.Width = System.Math.Max(ds.Width, max.Width);
            }

            return max;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Each child gets the full final rectangle at 0,0, so later children draw over earlier
            // ones.
            foreach (var item in InternalChildren)
                ((UIElement)item).Arrange(new Rect(finalSize));

            return finalSize;
        }
    }
}
