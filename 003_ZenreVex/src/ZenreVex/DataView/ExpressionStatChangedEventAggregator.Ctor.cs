using Common;

namespace ZenreVex.DataView
{
    public partial class ExpressionStatChangedEventAggregator
    {
        /// <summary>Tells the views of each expression stat built on a filter whose data changed for a player.</summary>
        public ExpressionStatChangedEventAggregator()
        {
            Workflow.EventAggregator.GetEvent<PsdChanged>().Subscribe(OnPsdChanged);
        }
    }
}
