/*
 * One action step in a filter row, plus a flag for whether it is the row's last.
 */
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public class ReportFilterActionViewModel
	{
		public bool IsLastAction { get; set; }
		public ActionTypes ActionType { get; set; }
	}
}
