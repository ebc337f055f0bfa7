/*
 * Chooses the drag adorner template for a tree drag from the data carried in the DragInfo. A drag
 * with a Filter and at most one tree item gets the single-entity template; every other drag gets
 * the multi-selection template.
 */
using System.Collections.Generic;
using System.Windows;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public class TreeDragAdornerConverter : AdornerTemplateConverter
    {
        private DataTemplate entityTemplate;
        private DataTemplate multiSelectionTemplate;

        public DataTemplate EntityTemplate
        {
            get
            {
                return entityTemplate;
            }

            set
            {
                entityTemplate = value;
            }
        }

        public DataTemplate MultiSelectionTemplate
        {
            get
            {
                return multiSelectionTemplate;
            }

            set
            {
                multiSelectionTemplate = value;
            }
        }

        public override DataTemplate Convert(DragInfo dragInfo)
        {
            // An empty item list (count 0) also takes the entity branch. Without a Filter, or
            // without a List<ITreeItem>, the result is MultiSelectionTemplate whatever the item
            // count.
            if (dragInfo.GetData<Filter>() != null &&
                dragInfo.GetData<List<ITreeItem>>() != null &&
                dragInfo.GetData<List<ITreeItem>>().Count < 2)
                return EntityTemplate;
            else
                return MultiSelectionTemplate;
        }
    }
}
