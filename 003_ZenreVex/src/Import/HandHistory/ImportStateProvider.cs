/*
 * Tracks whether a manual import is running: the start handler sets the flag to true and the
 * finish handler sets it to false.
 */
using Common;

namespace ZenreVex.Import
{
	public partial class ImportStateProvider
	{
		public bool IsManualImportRunning
		{
			get;
			set;
		}

		private void OnManualImportStartedEventHandler(object sender)
		{
			IsManualImportRunning = true;
		}

		private void OnManualImportFinishedEventHandler(object sender)
		{
			IsManualImportRunning = false;
		}
	}
}
