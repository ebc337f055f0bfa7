using Common;

namespace ZenreVex.DataView
{
    public partial class FiltersDataChangedEventAggregator
    {
        /// <summary>Tells the views of each filter whose data changed for a player.</summary>
        public FiltersDataChangedEventAggregator()
        {
            Workflow.EventAggregator.GetEvent<PsdChanged>().Subscribe(OnPlayerStatisticDataChanged);
        }
    }
}
