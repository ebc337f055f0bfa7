using System.IO;
using Common;
using Xunit;
using ZenreVex.DataView;
using ZenreVex.DataView.Reports;

namespace ZenreVex.Tests.DataView
{
	public class ReportFilterFileSharedTests
	{
		[Fact]
		public void AFilterFileSavedFromOneReportReachesAnotherReportWithItActive()
		{
			// DataViewModule registers the repository; each report loads its filters (ReportViewModel: ReportFiltersState.Load)
			// and its ReportFilterStateViewModel re-applies the active file when ReportFilterFileInfoChanged brings that same
			// info with a filter other than the one applied (HandleFilterFileContentsChanged). That view model makes the preflop
			// range's cells with a WPF Thickness, so here the event is heard as it hears it.
			string path = Path.Combine(Directory.CreateTempSubdirectory("repf").FullName, "a.repf");
			new ReportFilterSaveLoad().Save(new ReportFilterFileInfo(new ReportFilter(), path));
			Workflow.RegisterInstance(new ReportFilterFileInfoRepository(new ReportFilterSaveLoad()));
			ReportFiltersState tournamentsResults = ReportFiltersState.Load(new ReportFiltersStateInfo { ActiveFilterFile = path });
			ReportFilterFileInfo changed = null;
			Workflow.EventAggregator.GetEvent<ReportFilterFileInfoChanged>().Subscribe(x => changed = x);

			var fullRing = new ReportFilter();
			fullRing.ReportHandDataFilter.TableSize = new ZenreVex.Common.Range(9, 10);
			var cashResults = new ReportFilterFileDialogViewModel(new ActiveFilterFile(fullRing, path));
			cashResults.FilterSaved += x => { }; // as its filter state listens (HandleFilterFileChanged): the dialog saves inside FilterSaved?.Invoke
			cashResults.SaveFilterCommand.Execute(null);

			Assert.Same(tournamentsResults.ActiveFileFilter, changed);
			Assert.Equal(fullRing, changed.Filter);
		}

		private class ActiveFilterFile : IActiveReportFilterProvider
		{
			public ActiveFilterFile(ReportFilter filter, string path)
			{
				ActiveFilter = filter;
				ActiveFilterFilePath = path;
			}

			public ReportFilter ActiveFilter { get; }
			public string ActiveFilterFilePath { get; }
		}
	}
}
