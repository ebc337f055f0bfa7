/*
 * Prism composite event whose subscribers receive a TreeItemEventArgs payload.
 */
using Microsoft.Practices.Prism.Events;


namespace ZenreVex.Common
{
    public class TreeItemInserted : CompositePresentationEvent<TreeItemEventArgs>
    {
    }
}
