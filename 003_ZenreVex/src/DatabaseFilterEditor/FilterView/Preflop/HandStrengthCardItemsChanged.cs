/*
 * Prism composite event type carrying a HandStrengthCardViewModel as payload.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor {

  public class HandStrengthCardItemsChanged : CompositePresentationEvent<HandStrengthCardViewModel> { }

}
