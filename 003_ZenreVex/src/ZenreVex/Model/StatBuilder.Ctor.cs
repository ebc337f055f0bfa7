namespace ZenreVex.Model
{
    public partial class StatBuilder
    {
        /// <summary>Builds a new filter (Create); Clone sets the filter to a copy instead.</summary>
        public StatBuilder()
        {
            filter = new Filter();
        }
    }
}
