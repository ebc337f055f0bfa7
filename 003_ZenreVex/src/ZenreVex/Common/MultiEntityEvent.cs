/*
 * Prism events for saved, cloned, created and deleted notifications; only the saved event requires
 * its payload to be a MultiEntity.
 */
using Microsoft.Practices.Prism.Events;
    
namespace ZenreVex.Common
{
    public class MultiEntitySaved<T> : CompositePresentationEvent<T>
        where T : MultiEntity
    {

    }

    public class MultiEntityCloned<T> : CompositePresentationEvent<MultiEntityClonedEventArgs<T>>
    {
        
    }

    public class MultiEntityCreated<T> : CompositePresentationEvent<T>
    {

    }

    public class MultiEntityDeleted<T> : CompositePresentationEvent<T>
    {

    }

    /// <summary>
    /// Payload for MultiEntityCloned that pairs the source entity with Clon; the parameterless
    /// constructor leaves both at their default values.
    /// </summary>
    public class MultiEntityClonedEventArgs<T>
    {
        public T Source;
        public T Clon;

        public MultiEntityClonedEventArgs()
        {
        }

        public MultiEntityClonedEventArgs(T source, T clon)
        {
            Source = source;
            Clon = clon;
        }
    }
}
