using System.Linq;
using Common;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;

namespace ZenreVex.Common
{
	public partial class PlayerDialogViewModel
	{
		/// <summary>
		/// The player dialog of a window (reports, sessions): the window is told of each player or alias chosen.
		/// The aliases follow the ones created, saved and deleted in the aliases editor.
		/// </summary>
		public PlayerDialogViewModel(IPlayerDialogObserver observer) : this()
		{
			this.observer = observer;
			repo = Workflow.Get<PlayersRepository>();
			importStateProvider = Workflow.Get<ImportStateProvider>();

			Aliases = Workflow.Get<Repository<PlayerAlias>>().ListObjects.Select(x => new PlayerAliasViewModel(x)).ToObservableCollection();
			Workflow.EventAggregator.GetEvent<MultiEntityCreated<PlayerAlias>>().Subscribe(AddAlias);
			Workflow.EventAggregator.GetEvent<MultiEntitySaved<PlayerAlias>>().Subscribe(EditAlias);
			Workflow.EventAggregator.GetEvent<MultiEntityDeleted<PlayerAlias>>().Subscribe(RemoveAlias);

			PlayersChanged();
		}
	}
}
