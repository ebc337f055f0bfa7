/*
 * Prism composite event type whose payload is a HandStrengthCardCellViewModel.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor {

  public class HandStrengthCellIsEmptyChanged : CompositePresentationEvent<HandStrengthCardCellViewModel> { }

}
