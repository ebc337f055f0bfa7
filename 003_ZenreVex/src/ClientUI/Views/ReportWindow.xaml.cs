/*
 * View model for the reports window. It keeps two report lists, cash and tournament, each with its
 * own remembered selection, and one active SelectedReport that follows whichever tab is on. When
 * the player or alias changes, every report gets the new players' data and is marked stale. Only
 * the visible report recomputes at once; the others recompute when they are next selected. Parsed
 * hands that involve a selected player raise a refresh flag, and Refresh reloads the data and
 * clears that flag.
 */
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using ZenreVex.Poker;
using ZenreVex.Properties;

using Common;

namespace ZenreVex.DataView
{
    public partial class ReportsWindowViewModel : ObservableObject, IPlayerDialogObserver
	{
		#region Fields

        private TournamentInfoRepository _tournamentInfoRepository;

        private PlayersRepository _playersRepository;

        private PlayerDialogViewModel _playerDialog;
        
        /// <summary>
        /// Set by OnHandParsed and cleared by Refresh.
        /// </summary>
        private bool _isRefreshRequired;

        private System.Collections.ObjectModel.ObservableCollection<ReportViewModel> _cashReports;

        private ReportViewModel _selectedCashReport;
        
        private ReportViewModel _selectedTournamentReport;

        private System.Collections.ObjectModel.ObservableCollection<ReportViewModel> _tournamentReports;

        private bool _isCashReportsSelected;

        private ReportViewModel _selectedReport;

        private bool _isLoading;

        private PlayerReportData _playerReportData;

        private System.Windows.Input.ICommand _refreshCommand;
        #endregion Fields

        #region Properties
        public PlayerDialogViewModel PlayerDialog { get => _playerDialog; set => _playerDialog = value; }

        /// <summary>
        /// Union drops a report that appears in both lists, so it is reset only once in
        /// OnSelectedPlayersChanged.
        /// </summary>
        private IEnumerable<ReportViewModel> _allReports => CashReports.Union(TournamentReports);

        public bool IsRefreshRequired { get => _isRefreshRequired; set { _isRefreshRequired = value; RaisePropertyChanged("IsRefreshRequired"); } }

        public System.Collections.ObjectModel.ObservableCollection<ReportViewModel> CashReports
        {
            get
            {
                return _cashReports;
            }
            set
            {
                _cashReports = value;
                RaisePropertyChanged("CashReports");
            }
        }

        public ReportViewModel SelectedCashReport
        {
            get
            {
                return _selectedCashReport;
            }
            set
            {
                _selectedCashReport = value;

                // A pick on the hidden tab is only remembered here; it becomes the active report
                // when IsCashReportsSelected switches to that tab.
                if (SelectedReport != value && IsCashReportsSelected)
                    SelectedReport = value;

                RaisePropertyChanged("SelectedCashReport");
            }
        }

        public ReportViewModel SelectedTournamentReport
        {
            get
            {
                return _selectedTournamentReport;
            }
            set
            {
                _selectedTournamentReport = value;

                if (SelectedReport != value && !IsCashReportsSelected)
                {
                    SelectedReport = value;
                }

                RaisePropertyChanged("SelectedTournamentReport");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ReportViewModel> TournamentReports
        {
            get
            {
                return _tournamentReports;
            }
            set
            {
                _tournamentReports = value;
                RaisePropertyChanged("TournamentReports");
            }
        }

        public bool IsCashReportsSelected
        {
            get
            {
                return _isCashReportsSelected;
            }
            set
            {
                // Assigning the same value does nothing: no notification, no selection swap and no
                // config write.
                if (_isCashReportsSelected != value)
                {
                    _isCashReportsSelected = value;
                    RaisePropertyChanged("IsCashReportsSelected");
                    // Restores the selection last made on the newly shown tab, which starts or
                    // cancels updates through the SelectedReport setter.
                    SelectedReport = value ? SelectedCashReport : SelectedTournamentReport;

                    // Writes the config only on a real change, so the first assignment from the
                    // stored setting does not save again.
                    if (ConfigReports.I.IsCashReportsSelected != value)
                    {
                        ConfigReports.I.IsCashReportsSelected = value;
                        ConfigReports.I.Save();
                    }
                }
            }
        }

        public ReportViewModel SelectedReport
        {
            get
            {
                return _selectedReport;
            }

            set
            {
                if (_selectedReport != value)
                {
                    // This runs before the field is overwritten, so the old report can still be
                    // cancelled and the new one updated.
                    UpdateReportInfo(_selectedReport, value);
                }

                _selectedReport = value;
                RaisePropertyChanged("SelectedReport");
            }
        }

        public NavigationMenuViewModel NavigationMenu
        {
            // Each read builds a new menu instance.
            get { return new NavigationMenuViewModel(Properties.Common.Reports); }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public PlayerReportData PlayerReportData
        {
            get
            {
                return _playerReportData;
            }
            set
            {
                // Unlike most properties here, this setter raises no change notification.
                _playerReportData = value;
            }
        }

        public ICommand RefreshCommand
        {
            get => _refreshCommand;
            set
            {
                _refreshCommand = value;
            }
        }

        #endregion Properties

        #region Methods

        private void Refresh()
        {
            // The flag is cleared before reloading, so a hand parsed during the reload sets it
            // again.
            IsRefreshRequired = false;

            // With no player provider, only the flag is cleared.
            if (PlayerDialog.SelectedPlayersProvider != null)
            {
                OnSelectedPlayersChanged(PlayerDialog.SelectedPlayersProvider.GetPlayers());
            }
        }

        private void UpdateReportInfo(ReportViewModel oldReport, ReportViewModel newReport)
		{
			// A report left before it finished updating has its work cancelled, and it stays
			// marked as not updated.
			if (oldReport != null)
			{
				if (!oldReport.IsUpdated)
					oldReport.CancelUpdating();
			}

			// A report that is already up to date is shown as it is; only stale reports recompute.
			if (newReport != null && !newReport.IsUpdated)
				newReport.Update();
		}

		/// <summary>
		/// Async void, so callers cannot await it. A second call can overlap a first that is still
		/// waiting.
		/// </summary>
		public async void OnSelectedPlayersChanged(IEnumerable<NicknameRoom> players)
        {
			IsLoading = true;

			// Waits for the player repository to finish loading, since the players' data read next
			// may depend on it.
			if (_playersRepository.IsLoading)
                await _playersRepository.WaitUntilLoadedAsync();

			var playersPsd = await AliasHelper.GetPlayersPsdAsync(players.ToList());

            foreach (var report in _allReports)
            {
				// Every report is marked stale, but only the selected one updates below; the rest
				// update through UpdateReportInfo when they are chosen.
				report.IsUpdated = false;
				report.Psd = playersPsd;
            }

            IsLoading = false;

            SelectedReport?.Update();
        }

        public void OnPlayerAliasSelected(PlayerAlias alias)
        {
            // A player and an alias are never stored together; choosing an alias clears the last
            // player.
            ConfigReports.I.LastSelectedPlayer = null;
            ConfigReports.I.LastSelectedAliasId = alias.Id;
            ConfigReports.I.Save();
            OnSelectedPlayersChanged(alias.GetPlayers());
        }

        public void OnPlayerSelected(NicknameRoom player)
        {
            ConfigReports.I.LastSelectedPlayer = player;
            // An alias id of 0 marks that a single player, not an alias, was chosen last.
            ConfigReports.I.LastSelectedAliasId = 0;
            ConfigReports.I.Save();
            OnSelectedPlayersChanged(player.GetPlayers());
        }

        private void OnHandParsed(Hand hand)
        {
            // A hand counts when one of the selected players is in the same room and seated by
            // nickname in that hand.
            if (PlayerDialog.SelectedPlayersProvider.GetPlayers().Any(x => x.Room == hand.Room && hand.GetPlayer(x.Nickname) != null))
            {
                IsRefreshRequired = true;
            }
        }

        private void OnDispatcherTimerTick(object sender)
        {
            // Runs Refresh through DispatcherHelper at Normal priority.
            DispatcherHelper.InvokeIfNotSTA(Refresh, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Mirrors IsRefreshRequired: it is true after a relevant hand is parsed and false again
        /// once Refresh starts.
        /// </summary>
        private bool IsRefreshButtonEnabled() => IsRefreshRequired;
        #endregion Methods
    }

}
