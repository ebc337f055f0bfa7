using Microsoft.Practices.Prism.Events;
using HistoryModel;

namespace ZenreVex.Common
{
    public class TreeItemRemoved : CompositePresentationEvent<TreeItemEventArgs>
    {
    }
}
