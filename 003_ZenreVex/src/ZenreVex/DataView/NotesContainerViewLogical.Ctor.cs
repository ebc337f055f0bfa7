using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class NotesContainerViewLogical
    {
        public NotesContainerViewLogical(NotesContainer container, StatisticsViewData data, StatisticsViewContext context, double width)
        {
            this.container = container;
            this.data = data;
            this.context = context;
            this.width = width;
        }
    }
}
