using Common;
using ZenreVex.Import;

namespace ZenreVex.Database
{
	public partial class PlayersRepository
	{
		/// <summary>The players follow each hand auto-imported, and are read again when the statistics are cleared.</summary>
		public PlayersRepository()
		{
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(UpdatePlayers);
			Workflow.EventAggregator.GetEvent<StatisticsCleared>().Subscribe(OnStatisticsCleared);
		}
	}
}
