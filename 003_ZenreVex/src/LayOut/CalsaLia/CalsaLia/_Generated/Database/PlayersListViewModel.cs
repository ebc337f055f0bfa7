/*
 * Backs a WPF players list that shows players from a repository, either all of them or only those
 * passing the saved cash or tournament filter, plus a separate list of players found by nickname
 * search. Mode switches, filter changes, refresh requests and hand-processing notifications all
 * lead to SetupAndStartUpdatingPlayers. That method builds the list on a background task, one
 * build at a time under a semaphore, and then swaps in a new collection and view. Each filter or
 * mode choice is saved through ConfigPlayersList.I. Clear cancels the current build through _cts
 * and resets everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;
using System.Collections.ObjectModel;

namespace ZenreVex.Database
{
	public partial class PlayersListViewModel : ObservableObject, ISearchBoxObserver
	{
		public ObservableCollection<PlayerInListViewModel> FilteredPlayers { get; set; }

		public ListCollectionView FilteredPlayersView 
		{
			get { return filteredPlayersView; }
			set
			{
				filteredPlayersView = value;
				RaisePropertyChanged("FilteredPlayersView");
			}
		}

		public ObservableCollection<PlayerInListViewModel> FoundPlayers { get; set; }

		public ListCollectionView FoundPlayersView
		{
			get { return foundPlayersView; }
			set
			{
				foundPlayersView = value;
				RaisePropertyChanged("FoundPlayersView");
			}
		}

		public SearchBoxViewModel SearchBox
		{
			get { return searchBox; }
			set
			{
				searchBox = value;
				RaisePropertyChanged("SearchBox");
			}
		}

		/// <summary>
		/// The setter derives HasPlayers before raising its own notification, so setting 0 turns
		/// HasPlayers false first.
		/// </summary>
		public int PlayersCount
		{
			get { return playersCount; }
			set
			{
				playersCount = value;
				HasPlayers = PlayersCount > 0;
				RaisePropertyChanged("PlayersCount");
			}
		}

		public bool HasPlayers
		{
			get { return hasPlayers; }
			set
			{
				hasPlayers = value;
				RaisePropertyChanged("HasPlayers");
			}
		}

		public bool IsSearching
		{
			get { return isSearching; }
			set
			{
				isSearching = value;
				RaisePropertyChanged("IsSearching");
			}
		}

		public bool IsUpdatingPlayers
		{
			get { return isUpdatingPlayers; }
			set
			{
				isUpdatingPlayers = value;
				RaisePropertyChanged("IsUpdatingPlayers");
			}
		}

		public bool IsRefreshRequired
		{
			get { return isRefreshRequired; }
			set
			{
				isRefreshRequired = value;
				RaisePropertyChanged("IsRefreshRequired");
			}
		}

		public PlayersCashFilterViewModel CashFilter
		{
			get { return cashFilter; }
			set
			{
				cashFilter = value;
				RaisePropertyChanged("CashFilter");
			}
		}

		public PlayersTournamentsFilterViewModel TournamentsFiter
		{
			get { return tournamentsFilter; }
			set
			{
				tournamentsFilter = value;
				RaisePropertyChanged("TournamentsFiter");
			}
		}

		public bool IsInCashMode
		{
			get { return isInCashMode; }
			set
			{
				isInCashMode = value;
				RaisePropertyChanged("IsInCashMode");
        // Changing the mode also picks the sort column, "HandsCash" for cash and
        // "HandsTournaments" otherwise. The setter does not rebuild the list itself; callers do
        // that.
        SortingColumnId = value?"HandsCash":"HandsTournaments";
			}
		}

    /// <summary>
    /// Replaced by each build that gets past the semaphore. The background loop and the publish
    /// step read this field, so Clear cancels whichever source is current.
    /// </summary>
    CancellationTokenSource _cts;
    private PlayersRepository _playersRepository;
    private PlayersBaseStatsRepository _playersBaseStatsRepository;
    private PlayerNotesProvider _playerNotesProvider;
    /// <summary>
    /// True only while Clear runs. Builds and filter-change handlers skip their work while it is
    /// set.
    /// </summary>
    public bool _isProcessingStatiscsCleared;

    public static int MaxPlayersToShow = 200;

    private ListCollectionView filteredPlayersView;
    private ListCollectionView foundPlayersView;
    private SearchBoxViewModel searchBox;
    private int playersCount;
    private bool hasPlayers;
    private bool isSearching;
    private bool isUpdatingPlayers;
    private bool isRefreshRequired;
    private PlayersCashFilterViewModel cashFilter;
    private PlayersTournamentsFilterViewModel tournamentsFilter;
    private bool isInCashMode;
    private string sortingColumnId;
    private bool isExpanded;
    private bool toSortInUIThread;
    private ICommand openPlayersPopupCommand;
    private ICommand refreshCommand;
    /// <summary>
    /// Each build waits on it before starting and releases it after publishing or skipping.
    /// </summary>
    private SemaphoreSlim _updateSemaphore;

    public string SortingColumnId
    {
      get { return sortingColumnId; }
      set
      {
        sortingColumnId = value;
        // Raised through DispatcherHelper.InvokeIfNotSTA rather than directly, unlike the other
        // properties here.
        DispatcherHelper.InvokeIfNotSTA(() => RaisePropertyChanged("SortingColumnId"));
      }
    }

    public bool IsExpanded
    {
      get { return isExpanded; }
      set
      {
        // Config is written only when the value really changes, but the notification is raised on
        // every set.
        if (isExpanded != value)
        {
          isExpanded = value;

          ConfigPlayersList.I.IsExpanded = value;
          ConfigPlayersList.I.Save();
        }

        RaisePropertyChanged("IsExpanded");
      }
    }

    public bool ToSortInUIThread
    {
      get { return toSortInUIThread; }
      set
      {
        toSortInUIThread = value;
        RaisePropertyChanged("ToSortInUIThread");
      }
    }

    #region Commands

    public ICommand OpenPlayersPopupCommand
    {
      get { return openPlayersPopupCommand; }
      set { openPlayersPopupCommand = value; }
    }

    public ICommand RefreshCommand
    {
      get { return refreshCommand; }
      set { refreshCommand = value; }
    }

    public ICommand SwitchToCashModeCommand
    {
      // A new RelayCommand is created on each get. It can execute only while the other mode is
      // active.
      get { return new RelayCommand(SwitchToCashMode, () => !IsInCashMode); }
    }

    public RelayCommand<PlayerInListViewModel> OpenMainPopupCommand
    {
      get { return new RelayCommand<PlayerInListViewModel>(OpenMainPopup); }
    }

    public ICommand SwitchToTrnyModeCommand
    {
      get { return new RelayCommand(SwitchToTourneyMode, () => IsInCashMode); }
    }
    #endregion

    private void SwitchToTourneyMode()
    {
      IsInCashMode = false;
      ConfigPlayersList.I.IsCashSelected = false;
      ConfigPlayersList.I.Save();

      // The list is rebuilt only if either saved filter is non-default. With both filters default,
      // BuildAndGetFilter returns null in either mode, so the same players would be listed and
      // only SortingColumnId changes.
      if (!ConfigPlayersList.I.PlayersTournamentsFilter.IsDefault() || !ConfigPlayersList.I.PlayersCashFilter.IsDefault())
      {
        SetupAndStartUpdatingPlayers(BuildAndGetFilter(), true);
      }
    }
    
    /// <summary>
    /// Returns null when the active mode's saved filter is default, which means no filtering.
    /// Otherwise the predicate re-reads that filter from ConfigPlayersList.I on every call.
    /// </summary>
    private Func<PlayerInListViewModel, bool> BuildAndGetFilter()
    {
      if (IsInCashMode)
      {
        return !ConfigPlayersList.I.PlayersCashFilter.IsDefault() ? x => x.HitsFilter(ConfigPlayersList.I.PlayersCashFilter) : (Func<PlayerInListViewModel, bool>) null;
      }
      return !ConfigPlayersList.I.PlayersTournamentsFilter.IsDefault() ? x => x.HitsFilter(ConfigPlayersList.I.PlayersTournamentsFilter) : (Func<PlayerInListViewModel, bool>) null;
    }

    private void SwitchToCashMode()
    {
      IsInCashMode = true;
      ConfigPlayersList.I.IsCashSelected = true;
      ConfigPlayersList.I.Save();

      if (!ConfigPlayersList.I.PlayersTournamentsFilter.IsDefault() || !ConfigPlayersList.I.PlayersCashFilter.IsDefault())
      {
        SetupAndStartUpdatingPlayers(BuildAndGetFilter(), true);
      }
    }

    private void OnTournamentsFilterChanged(PlayersTournametnsFilter filter)
    {
      LogSessions.Main.EnterMethod("PlayerListViewModel.OnTournamentsFilterChanged");
      ConfigPlayersList.I.PlayersTournamentsFilter = filter;
      ConfigPlayersList.I.Save();

      // The filter is saved even in cash mode, but the list is rebuilt only while tournament mode
      // is shown. The rebuild is unsorted.
      if (!IsInCashMode && !_isProcessingStatiscsCleared)
      {   
        SetupAndStartUpdatingPlayers(filter.IsDefault() ? null : (Func<PlayerInListViewModel, bool>)
          (x => x.HitsFilter(filter)), false);
      }

      LogSessions.Main.LeaveMethod("PlayerListViewModel.OnTournamentsFilterChanged");
    }

    private void OnCashFilterChanged(PlayersCashFilter filter)
    {
      LogSessions.Main.EnterMethod("PlayerListViewModel.OnCashFilterChanged");
      ConfigPlayersList.I.PlayersCashFilter = filter;
      ConfigPlayersList.I.Save();

      if (IsInCashMode && !_isProcessingStatiscsCleared)
      {
        SetupAndStartUpdatingPlayers(filter.IsDefault() ? null : (Func<PlayerInListViewModel, bool>)(x => x.HitsFilter(filter)), false);
      }

      LogSessions.Main.LeaveMethod("PlayerListViewModel.OnCashFilterChanged");
    }

        /// <summary>
        /// Async void, so callers cannot await it. Runs only if Clear is not in progress and both
        /// repositories are loaded. The flags are checked again after the semaphore wait and before
        /// publishing.
        /// </summary>
        private async void SetupAndStartUpdatingPlayers(Func<PlayerInListViewModel, bool> filterFunc, bool toSort = false)
        {
            LogSessions.Main.EnterMethod("PlayerListViewModel.UpdateAllPlayers");
            LogSessions.Main.LogStackTrace("StackTrace", new StackTrace());

            if (!_isProcessingStatiscsCleared)
            {
                await _updateSemaphore.WaitAsync();

                // If this check fails, nothing is built, but the semaphore is still released
                // below.
                if( _playersRepository.IsLoaded && _playersBaseStatsRepository.IsLoaded && !this._isProcessingStatiscsCleared )
                {
                    IsUpdatingPlayers = true;
                    _cts = new CancellationTokenSource();
                    var dataTask = Task<ObservableCollection<PlayerInListViewModel>>.Factory.StartNew(() =>
                    {
                        var result = new List<PlayerInListViewModel>();

                        // Prepare creates a view model for every player, including those the
                        // filter then drops.
                        foreach (var playerHandsData in GetAllPlayers())
                        {
                            // Cancellation is checked per player. A cancelled run returns a
                            // partial list, which the check after the await discards.
                            if (_cts.IsCancellationRequested)
                            {
                                break;
                            }
                            if (filterFunc != null && !filterFunc(playerHandsData))
                            {
                                continue;
                            }
                            result.Add(playerHandsData);
                        }

                        if (toSort)
                        {
                            if (IsInCashMode)
                            {
                                // The key is negated so that, with an ascending sort, players with
                                // more hands come first. For example, 500 hands (key -500) comes
                                // before 20 hands (key -20).
                                result.SortBy(x => -x.HandsData.WinningsSummary.CashWinData.HandsCount);
                            }
                            else
                            {
                                result.SortBy(x => -x.HandsData.WinningsSummary.TournamentsWinData.HandsCount);
                            }
                        }

                        return result.ToObservableCollection();
                    });

                    var players = await dataTask;

                    if( !_cts.IsCancellationRequested && !this._isProcessingStatiscsCleared )
                    {
                        FilteredPlayers = players;

                        // When sorting, ToSortInUIThread goes false before the new view is
                        // assigned and true after it. Observers therefore see a false-to-true
                        // change around the view swap.
                        if (toSort)
                        {
                            ToSortInUIThread = false;
                        }

                        // When the repository reports zero players, an empty view is shown even if
                        // FilteredPlayers holds items.
                        if (_playersRepository.GetPlayersCount() > 0)
                        {
                            LogSessions.Main.LogMessage($"Setting FilteredPlayersView. Count = {FilteredPlayers.Count}");
                            FilteredPlayersView = new ListCollectionView(FilteredPlayers);
                        }
                        else
                        {
                            LogSessions.Main.LogMessage($"Setting FilteredPlayerView. Count = 0, because _playersRepository.GetPlayersCount() == 0 and FilteredPlayers.Count = {FilteredPlayers.Count}");
                            FilteredPlayersView = new ListCollectionView(new List<PlayerInListViewModel>());
                        }

                        if (toSort)
                        {
                            ToSortInUIThread = true;
                        }

                        // Taken from the repository total, not the filtered count. For example,
                        // 1000 players with 40 passing the filter still gives 1000.
                        PlayersCount = _playersRepository.PlayersCount;
                    }

                    // Cleared even when the results were discarded, so the busy state never stays
                    // set after a finished build.
                    IsUpdatingPlayers = false;
                }

                _updateSemaphore.Release();
            }

            LogSessions.Main.LeaveMethod("PlayerListViewModel.UpdateAllPlayers");
        }

    private IEnumerable<PlayerInListViewModel> GetAllPlayers()
    {
      return Prepare(_playersRepository.GetAllPlayers());
    }

    public void OnSearchStarted()
    {
      IsSearching = true;
    }

    public void OnSearchCompleted()
    {
      IsSearching = false;
    }

    /// <summary>
    /// Runs outside the semaphore and ignores the active filter. It searches every repository
    /// player by nickname with no result limit (int.MaxValue).
    /// </summary>
    public async void OnSearchedTextChanged(string searchedText)
    {
      IsUpdatingPlayers = true;

      FoundPlayers = await Task<ObservableCollection<PlayerInListViewModel>>.Factory.StartNew(() =>
      {
        return
          Prepare(
            SearchHelper.SearchByContain(searchedText, _playersRepository.GetAllPlayers(), x => x.Player.Nickname,
              int.MaxValue)).ToObservableCollection();
      });

      // FoundPlayers raises no notification of its own, so bindings learn of new results through
      // this view property.
      FoundPlayersView = new ListCollectionView(FoundPlayers);

      IsUpdatingPlayers = false;
    }

        /// <summary>
        /// The Select is lazy, so every enumeration creates fresh view models and looks up base
        /// stats by nickname and room again.
        /// </summary>
        private IEnumerable<PlayerInListViewModel> Prepare(IEnumerable<PlayerHandsData> datas)
    {
            return datas.Select(datum => new PlayerInListViewModel(datum, _playersBaseStatsRepository.Get(datum.Player.Nickname, datum.Player.Room), false));
    }

    /// <summary>
    /// The flag is raised first and lowered last. The filters are reset while it is still set, so
    /// any filter-change handling that runs during the reset does not start a rebuild.
    /// </summary>
    private void Clear()
    {
      _isProcessingStatiscsCleared = true;

      if (_cts != null)
      {
        _cts.Cancel();
      }

      FoundPlayers = null;
      FoundPlayersView = null;
      FilteredPlayers = null;
      FilteredPlayersView = null;

      IsSearching = false;
      PlayersCount = 0;

      CashFilter.ResetExecute();
      TournamentsFiter.ResetExecute();

      _isProcessingStatiscsCleared = false;
    }

    private async void OpenMainPopup(PlayerInListViewModel player)
    {
      LogSessions.UserActions.LogMessage("User opens main popup from players' list \"{0}\", {1}", player.Nickname,
        player.Room);

      // Statistics come from PsdCache on a background task. A player with no data ends in
      // InvalidOperationException.
      PlayersStatisticsData psd = await Task.Factory.StartNew(() => Workflow.Get<PsdCache>().GetPsd(NicknameRoomExtensions.ToNicknameRoom(player.Nickname, player.Room)));

      if (psd == null)
      {
        throw new InvalidOperationException("no data on the player");
      }

      // First tries the negated cash-mode flag and falls back to the flag itself when that gives
      // no game type.
      GameTypeOption gameType = psd.GetMajorGameType(!IsInCashMode);

      if (gameType == null)
      {
        gameType = psd.GetMajorGameType(IsInCashMode);
      }

      StatisticsPopupService.ShowMainPopup(player.Nickname, player.Room, gameType, new StatisticsViewContext
      {
        IsOpenedFromPlayersList = true,
      }, null, psd, false);
    }

    void UpdatedHandData(object state)
    {
      DispatcherHelper.Invoke(() =>
      {
        // A saved mode choice wins. Without one, the repository decides through
        // CashHandsMoreThanTournaments. A sorted rebuild follows on the dispatcher.
        IsInCashMode = ConfigPlayersList.I.IsCashSelected.HasValue
          ? ConfigPlayersList.I.IsCashSelected.Value
          : _playersRepository.CashHandsMoreThanTournaments;
        SetupAndStartUpdatingPlayers(BuildAndGetFilter(), true);
      });
    }

    void On_IsInCashMode_Changed(int state)
    {
      DispatcherHelper.Invoke(() => SetupAndStartUpdatingPlayers(BuildAndGetFilter(), true));
    }

    void RefreshedPlayersList(object state)
    {
      Clear();
    }

    /// <summary>
    /// Only flags that a refresh is needed, and sets the flag once. The list is not rebuilt here.
    /// </summary>
    void NotifyPlayerChanged(PlayerHandsData data)
    {
      if(!IsRefreshRequired)
      {
        DispatcherHelper.Invoke(() => IsRefreshRequired = true);
      }
    }

    void DispatchCashFilterChanged(PlayersCashFilter x)
    {
      DispatcherHelper.Invoke(() => OnCashFilterChanged(x));
    }

    void DispatchTournamentsFilterChanged(PlayersTournametnsFilter x)
    {
      DispatcherHelper.Invoke(() => OnTournamentsFilterChanged(x));
    }

    /// <summary>
    /// Clears the search and rebuilds unsorted with the current mode's filter, then drops the
    /// refresh flag.
    /// </summary>
    void OnCumulatedSearchExecute()
    {
      IsSearching = false;
      SearchBox.SearchedText = null;

      SetupAndStartUpdatingPlayers(BuildAndGetFilter(), false);

      IsRefreshRequired = false;
    }

    void OnProcessed(int handsCount)
    {
      // Handles the first data to arrive. It acts only when the list shows no players, no build is
      // running and hands were processed. Cash mode is chosen only when cash hands strictly exceed
      // tournament hands; for example, 300 of each gives tournament mode.
      if (PlayersCount == 0 && !IsUpdatingPlayers && handsCount > 0)
      {   
        IsInCashMode = _playersRepository.TourneyHandsCount < _playersRepository.CashHandsCount;
        SetupAndStartUpdatingPlayers(BuildAndGetFilter(), true);

        IsRefreshRequired = false;
      }
    }
    }
}
