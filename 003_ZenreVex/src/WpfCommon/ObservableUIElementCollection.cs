/*
 * A UIElement collection that raises events as children are added or removed, so listeners can
 * track its contents. RemoveAt raises PreviewItemRemoved before removal and ItemRemoved after it,
 * while Remove raises only ItemRemoved.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class ObservableUIElementCollection : UIElementCollection
    {
        public event Action<UIElement> ItemAdded;

        public event Action<UIElement> PreviewItemRemoved;

        public event Action<UIElement> ItemRemoved;

        public ObservableUIElementCollection(UIElement visualParent, FrameworkElement logicalParent) : base(visualParent, logicalParent)
        {
        }

        public override int Add(UIElement element)
        {
            // The event fires after base.Add, so handlers see the element already in the
            // collection, and the index from base.Add is returned unchanged.
            var result = base.Add(element);
            if (this.ItemAdded != null)
            {
                this.ItemAdded.Invoke(element);
            }
            return result;
        }

        public override void Remove(UIElement element)
        {
            base.Remove(element);
            if (this.ItemRemoved != null)
            {
                this.ItemRemoved.Invoke(element);
            }
        }

        public override void RemoveAt(int index)
        {
            // The element is read before removal because afterwards the index no longer refers to
            // it, and PreviewItemRemoved handlers can still find it at that index.
            var element = this[index];
            if (this.PreviewItemRemoved != null)
            {
                this.PreviewItemRemoved.Invoke(element);
            }
            base.RemoveAt(index);
            if (this.ItemRemoved != null)
            {
                this.ItemRemoved.Invoke(element);
            }
        }
    }
}
