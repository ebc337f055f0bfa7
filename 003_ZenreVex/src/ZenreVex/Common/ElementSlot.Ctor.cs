using System.Windows;

namespace ZenreVex.Common
{
    public partial class ElementSlot
    {
        // The element's place is its margin; its measured size includes the margin.
        public ElementSlot(FrameworkElement element)
        {
            Element = element;
            Bounds = new Rect(element.Margin.Left, element.Margin.Top,
                element.DesiredSize.Width - element.Margin.Left, element.DesiredSize.Height - element.Margin.Top);
        }
    }
}
