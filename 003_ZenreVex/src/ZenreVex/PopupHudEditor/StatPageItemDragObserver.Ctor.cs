namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemDragObserver
    {
        public StatPageItemDragObserver(StatPageItemViewModel draggedItem)
        {
            _draggedItem = draggedItem;
        }
    }
}
