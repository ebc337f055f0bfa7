namespace ZenreVex.Model
{
    public partial class StatCellContent
    {
        public StatCellContent()
        {
        }

        public StatCellContent(int entityId)
        {
            EntityId = entityId;
        }
    }

    public partial class PreflopDiagramOptions
    {
        public PreflopDiagramOptions()
        {
        }

        public PreflopDiagramOptions(int filterId)
        {
            FilterId = filterId;
        }
    }
}
