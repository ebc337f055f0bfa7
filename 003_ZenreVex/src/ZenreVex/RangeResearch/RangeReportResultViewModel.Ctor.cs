namespace ZenreVex.RangeResearch
{
	public partial class RangeReportResultViewModel
	{
		public RangeReportResultViewModel(RangeReportResult result)
		{
			Result = result;
		}
	}
}
