namespace ZenreVex.PopupHudEditor
{
    public interface IHasCloneAndReplaceExecute
    {
        object CloneAndReplaceExecute();
    }
}
