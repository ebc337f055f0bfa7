using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	public partial class ReportFilter
	{
		/// <summary>
		/// The filter that hits every hand and tournament, which the reports show when none is applied and compare a filter
		/// with (HitsAllHands, IsRebuysRangeDefault, the filter cells); protobuf fills what a saved filter holds.
		/// </summary>
		public ReportFilter()
		{
			ReportHandDataFilter = new ReportHandDataFilter();
			TournamentInfoFilter = new TournamentInfoFilter();
			RebuysRange = Range.ZeroToInf;
		}
	}
}
