namespace ZenreVex.DataView
{
    public partial class PreflopStatPopupView
    {
        public PreflopStatPopupView(int filterId, StatisticsViewData data, StatisticsViewContext context)
            : base(filterId, data, context)
        {
            AddCommonStats();
            if (Data.StatData == null || Filter == null)
                return;

            AddPreflopDiagram();
            AddBetSizing();
        }
    }
}
