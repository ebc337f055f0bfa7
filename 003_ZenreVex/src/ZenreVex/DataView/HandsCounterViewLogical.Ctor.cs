using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
  public partial class HandsCounterViewLogical
  {
    public HandsCounterViewLogical(HandsCounterCellContent model, NicknameRoom room, StatisticsViewContext statisticsViewContext)
    {
      model_ = model;
      room_ = room;
      statisticsViewContext_ = statisticsViewContext;
      HorizontalAlignment = model.HorizontalAlignment;
      VerticalAlignment = model.VerticalAlignment;
    }
  }
}
