using System.Collections.Generic;
using Newtonsoft.Json;
using Common;

namespace ZenreVex.DataView.Reports
{
	public partial class ReportFilterFileInfoRepository
	{
		private readonly IReportFilterSaveLoad _saveLoad;

		public Dictionary<string, ReportFilterFileInfo> FileInfos;
		private object _lock = new object();
		
		public ReportFilterFileInfo Get(string path)
		{
			return _saveLoad.Load(path);
		}

		public ReportFilterFileInfo Save(string path, ReportFilter filter)
		{
			ReportFilterFileInfo reportFilterFileInfo = new ReportFilterFileInfo { Filter = filter, FileName = path };
			_saveLoad.Save(reportFilterFileInfo);
			return reportFilterFileInfo;
		}
	}
}
