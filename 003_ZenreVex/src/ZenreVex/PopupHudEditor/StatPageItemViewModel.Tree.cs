using System.Collections.Generic;
using Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemViewModel
    {
        /// <summary>The view models above the item, nearest first.</summary>
        public IEnumerable<object> GetAllParents()
        {
            for (var parent = Parent; parent != null; parent = (parent as IHasParent)?.Parent)
            {
                yield return parent;
            }
        }

        /// <summary>The view models below the item (its content, a popup's tabs, their items, ...), depth first.</summary>
        public IEnumerable<object> GetAllChildren()
        {
            return GetDescendants(this);
        }

        private static IEnumerable<object> GetDescendants(object item)
        {
            IEnumerable<object> children;
            switch (item)
            {
                case StatPageItemViewModel pageItem:
                    children = pageItem.GetChildren();
                    break;
                case PopupViewModel popup:
                    children = popup.GetChildren();
                    break;
                case StatPageViewModel statPage:
                    children = statPage.GetChildren();
                    break;
                default:
                    yield break;
            }

            foreach (var child in children)
            {
                if (child == null) continue;
                yield return child;
                foreach (var descendant in GetDescendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
