// Stand-in for Prism 4's IEventAggregator (no registry serves Prism 4).
namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
