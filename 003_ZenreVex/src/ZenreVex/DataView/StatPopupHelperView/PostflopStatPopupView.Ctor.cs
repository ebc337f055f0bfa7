using System.Windows;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class PostflopStatPopupView
    {
        public PostflopStatPopupView(int filterId, StatisticsViewData data, StatisticsViewContext context)
            : base(filterId, data, context)
        {
            AddCommonStats();
            if (Data.StatData == null || Filter == null)
                return;

            this.AddChild(CreateDiagramView()).WithMargin(0.0, 8.0, 0.0, 0.0);
            AddBetSizingStats();
            AddBoardStats();
        }
    }
}
