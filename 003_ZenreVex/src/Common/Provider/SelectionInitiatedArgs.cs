/*
 * Carries a selection request's modifier keys, mouse button and source, plus a Handled flag.
 */
namespace ZenreVex.Common {

  public partial class SelectionInitiatedArgs {

    public bool IsShiftPressed;
    public bool IsControlPressed;
    public bool IsRightButtonPressed;
    public ISelectable Source;
    public bool Handled;

  }

}
