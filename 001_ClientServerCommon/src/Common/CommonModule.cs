using Microsoft.Practices.Prism.Events;

namespace Common
{
    /// <summary>
    /// Sets up the Common library: the event hub the program hands in replaces the default one.
    /// </summary>
    public class CommonModule
    {
        public void Initialize(IEventAggregator eventAggregator = null)
        {
            if (eventAggregator != null)
                Workflow.EventAggregator = eventAggregator;
        }
    }
}
