/*
 * Prism event type that publishes HandsCounterValueChangedArgs to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Import
{
    public class HandsCounterValueChanged : CompositePresentationEvent<HandsCounterValueChangedArgs>
    {
    }
}
