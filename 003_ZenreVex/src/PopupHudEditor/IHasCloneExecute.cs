namespace ZenreVex.PopupHudEditor
{
    public interface IHasCloneExecute
    {
        object CloneExecute();
    }
}
