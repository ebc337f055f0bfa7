namespace ZenreVex.PopupHudEditor
{
    public interface IHasEditExecute
    {
        void EditExecute();
    }
}
