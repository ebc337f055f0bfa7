using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class HandsCounterManualView
	{
		/// <summary>
		/// The count of the player's unchecked hands of the counter's filter; a long press marks them checked.
		/// </summary>
		public HandsCounterManualView(HandsCounterCellContent handsCounter, NicknameRoom player, StatisticsViewContext statisticsViewContext)
		{
			_handsCounter = handsCounter;
			_player = player;
			_provider = global::Common.Workflow.Get<HandsCounterDataProvider>();

			_textblock = new TextBlock().WithFontOptions(handsCounter.FontOptions);
			Child = _textblock;
			HorizontalAlignment = handsCounter.HorizontalAlignment;
			VerticalAlignment = handsCounter.VerticalAlignment;

			SetVisibility(_provider.GetUncheckedHandsCount(handsCounter.FilterId, player));

			global::Common.Workflow.EventAggregator.GetEvent<ZenreVex.Import.HandsCounterValueChanged>().Subscribe(HandsCounterValueChanged);
			MouseLeftButtonDown += (sender, e) => HandsCounterManualView_OnMouseDown();
			MouseLeftButtonUp += (sender, e) => HandsCounterManualView_OnMouseUp();
		}
	}
}
