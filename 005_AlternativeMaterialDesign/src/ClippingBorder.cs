using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObteTia
{
    /// <summary>
    /// Border that clips its child to its rounded corners
    /// </summary>
    public class ClippingBorder : Border
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            var size = base.ArrangeOverride(finalSize);
            if (Child != null)
            {
                var radius = Math.Max(0, CornerRadius.TopLeft - BorderThickness.Left / 2);
                Child.Clip = new RectangleGeometry(new Rect(Child.RenderSize), radius, radius);
            }
            return size;
        }
    }
}
