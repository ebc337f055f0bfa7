/*
 * Prism event type whose subscribers receive an ActionInFilterViewModel payload.
 */
using Common;
using ZenreVex.Model;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    public class ActionAdded : CompositePresentationEvent<ActionInFilterViewModel> { }
}
