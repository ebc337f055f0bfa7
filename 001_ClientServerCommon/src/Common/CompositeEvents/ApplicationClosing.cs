using Microsoft.Practices.Prism.Events;

namespace Common.CompositeEvents
{
    /// <summary>
    /// Published once when the application starts shutting down.
    /// </summary>
    public class ApplicationClosing : CompositePresentationEvent<object> { }
}
