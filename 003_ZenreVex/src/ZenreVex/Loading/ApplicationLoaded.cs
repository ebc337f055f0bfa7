/*
 * Prism composite event with an object payload and no added members.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex
{
    public class ApplicationLoaded : CompositePresentationEvent<object>
    {
        public ApplicationLoaded()
        {
        }
    }
}
