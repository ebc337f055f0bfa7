using Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item that can be cloned by the mass clone dialog.
    /// </summary>
    public interface IMassCloneable
    {
        ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper);
    }
}
