using Microsoft.Practices.Prism.Events;

namespace Common.CompositeEvents
{
    /// <summary>
    /// Published with the new instance each time a single-file object (a config) is saved.
    /// </summary>
    public class SingletonChanged<T> : CompositePresentationEvent<T> { }
}
