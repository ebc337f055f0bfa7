// Stand-in for Prism 4's CollectionExtensions (no registry serves Prism 4): AddRange on the report view models'
// ObservableCollections.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.Prism
{
    public static class CollectionExtensions
    {
        public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
            return collection;
        }
    }
}
