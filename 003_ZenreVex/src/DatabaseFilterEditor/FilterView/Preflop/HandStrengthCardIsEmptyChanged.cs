/*
 * Prism composite event type whose payload is a HandStrengthCardViewModel.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor {

  public class HandStrengthCardIsEmptyChanged : CompositePresentationEvent<HandStrengthCardViewModel> { }

}
