using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace Common
{
    public static class AdornerExtensions
    {
        /// <summary>Removes from the element's adorner layer every adorner of the element that is of <paramref name="adornerType"/>.</summary>
        public static void RemoveAdornersByType(this UIElement element, Type adornerType)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(element);
            Adorner[] adorners = layer?.GetAdorners(element);
            if (adorners == null)
                return;

            foreach (Adorner adorner in adorners.Where(adornerType.IsInstanceOfType))
                layer.Remove(adorner);
        }
    }
}
