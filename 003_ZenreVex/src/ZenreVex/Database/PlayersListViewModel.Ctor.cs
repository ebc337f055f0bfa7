using System.Threading;
using Common;
using Microsoft.Practices.Prism.Events;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Import;

namespace ZenreVex.Database
{
	public partial class PlayersListViewModel
	{
		/// <summary>
		/// The players of the database with their filters (kept in ConfigPlayersList): the list is filled when the
		/// repository is (re)loaded, emptied when the statistics are cleared, and marked for refresh when a player changes.
		/// </summary>
		public PlayersListViewModel()
		{
			_playersRepository = Workflow.Get<PlayersRepository>();
			_playersBaseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
			_updateSemaphore = new SemaphoreSlim(1, 1);

			ConfigPlayersList.I.PlayersCashFilter = ConfigPlayersList.I.PlayersCashFilter ?? new PlayersCashFilter();
			ConfigPlayersList.I.PlayersTournamentsFilter = ConfigPlayersList.I.PlayersTournamentsFilter ?? new PlayersTournametnsFilter();
			isExpanded = ConfigPlayersList.I.IsExpanded;

			SearchBox = new SearchBoxViewModel(this);
			CashFilter = new PlayersCashFilterViewModel(ConfigPlayersList.I.PlayersCashFilter);
			CashFilter.FilterChanged += DispatchCashFilterChanged;
			TournamentsFiter = new PlayersTournamentsFilterViewModel(ConfigPlayersList.I.PlayersTournamentsFilter);
			TournamentsFiter.FilterChanged += DispatchTournamentsFilterChanged;
			RefreshCommand = new RelayCommand(OnCumulatedSearchExecute);
			OpenPlayersPopupCommand = new RelayCommand<PlayerInListViewModel>(OpenMainPopup, x => x != null);

			_playersRepository.PlayerUpdated += NotifyPlayerChanged;
			Workflow.EventAggregator.GetEvent<PlayersrRepositoryReloaded>().Subscribe(UpdatedHandData, ThreadOption.PublisherThread, true, null);
			Workflow.EventAggregator.GetEvent<PlayerBaseStatsLoaded>().Subscribe(On_IsInCashMode_Changed, ThreadOption.PublisherThread, true, null);
			Workflow.EventAggregator.GetEvent<StatisticsCleared>().Subscribe(RefreshedPlayersList, ThreadOption.UIThread, true, null);
			Workflow.EventAggregator.GetEvent<InitialAutoImportIterationCompleted>().Subscribe(OnProcessed, ThreadOption.UIThread, true, null);

			UpdatedHandData(null);
		}
	}
}
