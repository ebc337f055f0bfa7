/*
 * A Prism aggregator event carrying TreeItemEventArgs payloads. It adds no members of its own.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Common
{
    public class TreeItemRemoved : CompositePresentationEvent<TreeItemEventArgs>
    {
    }
}
