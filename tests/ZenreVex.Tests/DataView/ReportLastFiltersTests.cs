using System;
using System.IO;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.DataView.Reports;

namespace ZenreVex.Tests.DataView
{
	public class ReportLastFiltersTests
	{
		[Fact]
		public void AFreshInstallKeepsTheFilterFilesLastSwitchedTo()
		{
			SingleFileObject<ConfigReports>.ConfigDirectory = Path.Combine(Path.GetTempPath(), "zenrevex-config-" + Guid.NewGuid().ToString("N"));
			var dialog = new ReportLastFiltersDialogViewModel(null);

			dialog.HandleActiveFilterSwitched(new ReportFilterFileInfo(null, "a.repf"));
			dialog.HandleActiveFilterSwitched(new ReportFilterFileInfo(null, "b.repf"));

			Assert.Equal(new[] { "b.repf", "a.repf" }, dialog.LastFilters.Select(x => x.Model.FileName));
			Assert.Equal("b.repf", dialog.ActiveFilter.Model.FileName);
		}
	}
}
