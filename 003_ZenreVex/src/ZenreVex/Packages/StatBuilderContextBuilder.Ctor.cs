namespace ZenreVex.Packages
{
    public partial class StatBuilderContextBuilder
    {
        public StatBuilderContextBuilder(StatBuilderContext context)
        {
            Context = context;
        }
    }
}
