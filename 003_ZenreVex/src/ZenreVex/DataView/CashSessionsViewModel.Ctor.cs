using Common;
using Microsoft.Practices.Prism.Events;
using ZenreVex.Database;
using ZenreVex.Import;

namespace ZenreVex.DataView
{
	public partial class CashSessionsViewModel
	{
		/// <summary>
		/// Cash sessions of the players set later; a hand auto-imported for them joins its session or starts a new one.
		/// </summary>
		public CashSessionsViewModel()
		{
			baseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(HandAutoImportedGlobalHandler, ThreadOption.PublisherThread, false, hand => Players != null);
		}
	}
}
