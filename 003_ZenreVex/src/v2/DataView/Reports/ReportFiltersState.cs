/*
 * Holds the report filter selection: an optional custom filter, a filter taken from a file, and
 * recently used filter files. ActiveFilter prefers the custom filter over the file's filter. Load
 * rebuilds the state from ReportFiltersStateInfo by resolving each stored path through the cached
 * repository.
 */
using System.Collections.Generic;
using Common;
using System.Linq;

namespace ZenreVex.DataView.Reports
{
	public class ReportFiltersState
	{
		public ReportFilter CustomFilter;
		public ReportFilterFileInfo ActiveFileFilter;
		public List<ReportFilterFileInfo> LastFilters;

		public ReportFilter ActiveFilter => CustomFilter ?? ActiveFileFilter?.Filter;
		public bool IsCustomFilterSelected => CustomFilter != null;
		public bool IsEmpty => CustomFilter == null && ActiveFileFilter?.Filter == null;

		public static ReportFiltersState Load(ReportFiltersStateInfo filtersStateInfo)
		{
			// With null input the state is empty and LastFilters stays null rather than an empty
			// list.
			if (filtersStateInfo == null)
				return new ReportFiltersState();

			var rep = Workflow.GetOrThrow<ReportFilterFileInfoRepository>();

			var state = new ReportFiltersState
			{
				CustomFilter = filtersStateInfo.CustomFilter,
				ActiveFileFilter = filtersStateInfo.ActiveFilterFile != null ? rep.Get(filtersStateInfo.ActiveFilterFile) : null,
				LastFilters = filtersStateInfo.LastFiltersFiles.NotNull().Select(x => rep.Get(x)).NotNull().ToList()
			};
			// A file that resolved but holds no filter is dropped, so IsEmpty and ActiveFilter
			// behave as if no file had been chosen.
			if (state.ActiveFileFilter != null && state.ActiveFileFilter.Filter == null)
				state.ActiveFileFilter = null;
			return state;
		}
	}
}
