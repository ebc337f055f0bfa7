/*
 * Creates the root view as a hands counter view over the stored cell content, room and statistics
 * context, at least 15 wide, passed through SetProperties.
 */
using ZenreVex.Model;
using ZenreVex.Poker;
using System.Windows;

namespace ZenreVex.DataView
{
  public partial class HandsCounterViewLogical: FrameworkElementLogical
  {
    private readonly HandsCounterCellContent model_;
    private readonly NicknameRoom room_;
    private readonly StatisticsViewContext statisticsViewContext_;

    public override FrameworkElement GetRootView()
    {
      return SetProperties(new HandsCounterManualView(model_, room_, statisticsViewContext_)
      {
        MinWidth = 15
      });
    }
  }
}
