using Common;
using ZenreVex.Import;

namespace ZenreVex.Database
{
	public partial class PlayersRepository
	{
		/// <summary>The players follow each hand auto-imported, and are read again when the statistics are cleared and
		/// when a manual import (its build stats saved the players) stops.</summary>
		public PlayersRepository()
		{
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(UpdatePlayers);
			Workflow.EventAggregator.GetEvent<StatisticsCleared>().Subscribe(OnStatisticsCleared);
			Workflow.EventAggregator.GetEvent<ManualImportStopped>().Subscribe(OnManualImportStopped);
		}

		private void OnManualImportStopped(object state) => Reload();
	}
}
