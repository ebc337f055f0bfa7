/*
 * Caches ReportFilterFileInfo objects by path, loading them through the save/load service on first
 * lookup and writing through on save. Get and Save both hold one lock around the dictionary and
 * the storage call. Save publishes ReportFilterFileInfoChanged only after the lock is released.
 */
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
		
		/// <summary>
		/// If Load returns null, the null is cached, but the next Get calls Load again because
		/// GetValueOrDefault yields null for it.
		/// </summary>
		public ReportFilterFileInfo Get(string path)
		{
			lock (_lock)
				return FileInfos.GetValueOrDefault(path) ?? (FileInfos[path] = _saveLoad.Load(path));
		}

		public ReportFilterFileInfo Save(string path, ReportFilter filter)
		{
			ReportFilterFileInfo reportFilterFileInfo;
			lock (_lock)
			{
				// An existing cached entry is reused, so anyone already holding it sees the new
				// filter. It stores the copy from CloneByProto rather than the caller's object.
				reportFilterFileInfo = FileInfos.GetValueOrDefault(path) ?? (FileInfos[path] = new ReportFilterFileInfo { FileName = path });
				reportFilterFileInfo.Filter = filter.CloneByProto();
				_saveLoad.Save(reportFilterFileInfo);
			}
			Workflow.EventAggregator.GetEvent<ReportFilterFileInfoChanged>().Publish(reportFilterFileInfo);
			return reportFilterFileInfo;
		}
	}
}
