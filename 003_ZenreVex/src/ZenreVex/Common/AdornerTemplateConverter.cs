/*
 * Subclasses choose the DataTemplate to use for a drag, based on its DragInfo.
 */
using System.Windows;

namespace ZenreVex.Common
{
    public abstract class AdornerTemplateConverter
    {
        public abstract DataTemplate Convert(DragInfo dragInfo);
    }
}
