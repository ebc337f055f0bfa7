/*
 * Declares a Prism event whose payload is a single integer.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    public class PlayerBaseStatsLoaded : CompositePresentationEvent<int>
    {
    }
}
