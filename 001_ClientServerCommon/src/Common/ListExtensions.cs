using System.Collections.Generic;

namespace Common
{
    public static class ListExtensions
    {
        /// <summary>Removes the item if the collection holds it; true when it was removed.</summary>
        public static bool RemoveIfExists<T>(this ICollection<T> collection, T item)
        {
            return collection.Remove(item);
        }
    }
}
