/*
 * Holds a titled flag whose IsSelected setter notifies the IsSelectedChanged subscribers and
 * records an undo step when the value actually flips; PropertyChanged is raised on every
 * assignment.
 */
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using System;

namespace ZenreVex.FilterEditor {
  public partial class HandStrengthFlagViewModel : ObservableObject {
    private readonly UndoRedoManager undoRedoManager;

    private Action<HandStrengthFlagViewModel> isSelectedChanged;

    public event Action<HandStrengthFlagViewModel> IsSelectedChanged {
      add { isSelectedChanged += value; }
      remove { isSelectedChanged -= value; }
    }

    private string title;

    public string Title {
      get => title;
      set => title = value;
    }

    private bool isSelected;

    public bool IsSelected {
      get => isSelected;
      set {
        var changed = isSelected != value;
        isSelected = value;
        if (changed) {
          // Invoked without a null check, so an IsSelectedChanged handler must be attached before
          // the value first changes.
          isSelectedChanged(this);
          if (undoRedoManager != null) {
            // The undo step assigns the opposite of the new value, so undoing a switch to true
            // sets the flag back to false.
            undoRedoManager.Push(new UndoRedoOperation<HandStrengthFlagViewModel>(x => x.IsSelected = !value), this, "");
          }
        }
        RaisePropertyChanged(nameof(IsSelected));
      }
    }

  }
}
