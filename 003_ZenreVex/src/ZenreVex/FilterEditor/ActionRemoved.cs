/*
 * Prism event type whose subscribers receive an ActionInFilterViewModel payload.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    public class ActionRemoved : CompositePresentationEvent<ActionInFilterViewModel> { }
}
