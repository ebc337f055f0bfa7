namespace Common
{
    /// <summary>Walks a view model tree upwards along <see cref="IHasParent.Parent"/>.</summary>
    public static class ViewModelTreeHelper
    {
        /// <summary>The nearest parent of the item that is a T (the item itself not counted), or null.</summary>
        public static T FindParent<T>(object item) where T : class
        {
            var parent = (item as IHasParent)?.Parent;
            while (parent != null)
            {
                if (parent is T found)
                {
                    return found;
                }

                parent = (parent as IHasParent)?.Parent;
            }

            return null;
        }

        /// <summary>The uppermost item of type T in the chain from the item itself up to its root, or null.</summary>
        public static T FindRootParent<T>(object item) where T : class
        {
            T root = null;
            for (var current = item; current != null; current = (current as IHasParent)?.Parent)
            {
                if (current is T found)
                {
                    root = found;
                }
            }

            return root;
        }
    }
}
