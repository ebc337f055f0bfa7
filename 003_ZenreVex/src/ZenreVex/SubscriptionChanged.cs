/*
 * A Prism event carrying an object payload, identified by type alone since it adds no members.
 */
namespace ZenreVex
{
    using System.Runtime.CompilerServices;
    using Microsoft.Practices.Prism.Events;

    public class SubscriptionChanged : CompositePresentationEvent<object>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubscriptionChanged()
        {
        }
    }
}
