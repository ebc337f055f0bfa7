// Stand-in for Prism 4's EventBase (no registry serves Prism 4): the base of the events the aggregator holds.
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public abstract class EventBase
    {
        /// <summary>The UI context that ThreadOption.UIThread subscribers are called through; the aggregator sets it.</summary>
        public SynchronizationContext SynchronizationContext { get; set; }
    }
}
