using System;
using Common;
using Xunit;
using ZenreVex.Import;

namespace ZenreVex.Tests.Import
{
	/// <summary>The import state the player dialogs and the database page ask follows the manual import's start and stop.</summary>
	public class ImportStateTests
	{
		[Fact]
		public void ManualImportRunsFromItsStartToItsStop()
		{
			var state = new ImportStateProvider();
			GC.Collect(); // the players repositories of earlier tests, whose databases are dropped, stop reloading on ManualImportStopped

			Workflow.EventAggregator.GetEvent<ManualImportStarted>().Publish(null);
			Assert.True(state.IsManualImportRunning);

			Workflow.EventAggregator.GetEvent<ManualImportStopped>().Publish(null);
			Assert.False(state.IsManualImportRunning);
		}
	}
}
