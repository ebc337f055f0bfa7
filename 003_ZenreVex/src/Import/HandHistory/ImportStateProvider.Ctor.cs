using Common;

namespace ZenreVex.Import
{
	public partial class ImportStateProvider
	{
		/// <summary>Knows whether a manual import runs, from the manual import's start and stop.</summary>
		public ImportStateProvider()
		{
			Workflow.EventAggregator.GetEvent<ManualImportStarted>().Subscribe(OnManualImportStartedEventHandler);
			Workflow.EventAggregator.GetEvent<ManualImportStopped>().Subscribe(OnManualImportFinishedEventHandler);
		}
	}
}
