/*
 * Prism event that carries a payload of type T and adds no members of its own.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Common
{
    public class SelectedItemChangedInItemsPool<T> : CompositePresentationEvent<T>
    {
    }
}
