/*
 * Prism event type whose subscribers receive an ActionRowViewModel payload.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    public class ActionRowRemoved : CompositePresentationEvent<ActionRowViewModel> { }
}
