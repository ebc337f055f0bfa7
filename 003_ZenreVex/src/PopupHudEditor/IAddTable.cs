namespace ZenreVex.PopupHudEditor
{
    public interface IAddTable
    {
        void AddTable(int columns, int rows);
    }
}
