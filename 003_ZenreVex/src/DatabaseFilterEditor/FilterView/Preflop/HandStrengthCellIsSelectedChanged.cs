using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor {

  /// <summary>
  /// Prism composite event type carrying a HandStrengthCardCellViewModel as payload.
  /// </summary>
  public class HandStrengthCellIsSelectedChanged : CompositePresentationEvent<HandStrengthCardCellViewModel> { }

}
