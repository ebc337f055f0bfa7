using System.Collections.Generic;

namespace ZenreVex.DataView.Reports
{
	public partial class ReportFilterFileInfoRepository
	{
		public ReportFilterFileInfoRepository(IReportFilterSaveLoad saveLoad)
		{
			_saveLoad = saveLoad;
			FileInfos = new Dictionary<string, ReportFilterFileInfo>();
		}
	}
}
