using System.Collections.Generic;
using Common;

namespace ZenreVex.Common
{
    public partial class TreesSyncManager<T>
    {
        public TreesSyncManager()
        {
            Trees = new List<MultiEntityRootFolder<T>>();

            Workflow.EventAggregator.GetEvent<MultiEntityCreated<T>>().Subscribe(OnEntityCreated);
            Workflow.EventAggregator.GetEvent<MultiEntityCloned<T>>().Subscribe(OnEntityCloned);
            Workflow.EventAggregator.GetEvent<MultiEntityDeleted<T>>().Subscribe(RemoveEntity);
        }
    }
}
