using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.FilterEditor {
  public partial class HandStrengthFlagViewModel {
    /// <summary>
    /// A flag of a hand strength card cell; its selection changes are undoable through the cell's manager.
    /// </summary>
    public HandStrengthFlagViewModel(bool isSelected, string title, UndoRedoManager undoRedoManager) {
      this.isSelected = isSelected;
      this.title = title;
      this.undoRedoManager = undoRedoManager;
    }
  }
}
