namespace ZenreVex.Common {

  public partial class SelectionInitiatedArgs {

    public SelectionInitiatedArgs(ISelectable source, bool isControlPressed, bool isShiftPressed, bool isRightButtonPressed) {
      Source = source;
      IsControlPressed = isControlPressed;
      IsShiftPressed = isShiftPressed;
      IsRightButtonPressed = isRightButtonPressed;
    }

  }

}
