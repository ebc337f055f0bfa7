/*
 * Report cell that reuses the base text-cell view and adds a tooltip naming the metric as cash win
 * rate in big blinds per 100 hands.
 */
using Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class CashWinRateViewLogical : TextCellContentViewLogical
	{
		public string PositiveColor;
		public string NegativeColor;

		const double tenDol = 10.0;

		public override System.Windows.FrameworkElement GetRootView()
		{
			var uiControl = base.GetRootView();
			uiControl.ToolTip = "Cash Win Rate (bb/100)";
			return uiControl;
		}
	}
}
