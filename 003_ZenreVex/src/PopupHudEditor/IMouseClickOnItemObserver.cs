namespace ZenreVex.PopupHudEditor
{
    public interface IMouseClickOnItemObserver
    {
        void OnMouseClickOnItem(object item);
    }
}
