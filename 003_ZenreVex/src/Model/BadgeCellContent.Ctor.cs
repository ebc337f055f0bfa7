namespace ZenreVex.Model
{
    public partial class BadgeCellContent
    {
        public BadgeCellContent()
        {
        }

        public BadgeCellContent(Badge badge)
        {
            Badge = badge;
        }
    }
}
