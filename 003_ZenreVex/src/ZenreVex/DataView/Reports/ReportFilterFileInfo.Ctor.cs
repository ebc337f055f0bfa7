namespace ZenreVex.DataView.Reports
{
	public partial class ReportFilterFileInfo
	{
		public ReportFilterFileInfo()
		{
		}

		public ReportFilterFileInfo(ReportFilter filter, string fileName)
		{
			_filter = filter;
			_fileName = fileName;
		}
	}
}
