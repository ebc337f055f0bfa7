/*
 * Defines a Prism event-aggregator event with an untyped object payload and no members of its own.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    public class StatisticsCleared : CompositePresentationEvent<object>
    {
    }
}
