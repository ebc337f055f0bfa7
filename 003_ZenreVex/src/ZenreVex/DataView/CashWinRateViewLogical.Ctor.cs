using System;
using System.Globalization;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
	public partial class CashWinRateViewLogical
	{
		/// <summary>
		/// The player's cash win rate in bb/100 of the game type shown; one decimal below ten.
		/// </summary>
		public CashWinRateViewLogical(CashWinRateCellContent cellContent, StatisticsViewData data, StatisticsViewContext context)
			: base(cellContent, data, context)
		{
			var gameTypeData = data?.GameTypeStatData;
			if (gameTypeData == null || gameTypeData.HandsCount == 0)
			{
				Text = "--";
				return;
			}

			double winRate = gameTypeData.WinRate;
			Text = Math.Abs(winRate) < tenDol
				? Math.Round(winRate, 1).ToString(CultureInfo.InvariantCulture)
				: Math.Round(winRate).ToString(CultureInfo.InvariantCulture);

			string color = winRate >= 0 ? PositiveColor : NegativeColor;
			if (color != null)
				FontOptions.Foreground = color;
		}
	}
}
