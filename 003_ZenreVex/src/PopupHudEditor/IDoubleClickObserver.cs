namespace ZenreVex.PopupHudEditor
{
    public interface IDoubleClickObserver
    {
        void OnDoubleClick();
    }
}
