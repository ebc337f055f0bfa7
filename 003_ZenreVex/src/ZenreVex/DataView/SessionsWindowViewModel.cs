/*
 * Coordinates a sessions window that shows either cash or tournament sessions for a chosen player
 * or alias. When a player or alias is picked through the observer callbacks, the choice is saved
 * to ConfigSessions and the players' PSD data is fetched asynchronously. That data and the players
 * provider are then pushed into both session view models, and both are marked unloaded. Only the
 * currently selected one is loaded right away. The other loads lazily when IsTourneysMode switches
 * to it, and date range changes follow the same invalidate-then-load pattern.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Linq;

namespace ZenreVex.DataView
{
   public partial class SessionsWindowViewModel : ObservableObject, IPlayerDialogObserver
    {
        private PlayersRepository _playersRepo = default;
        private ReportDateRangeViewModel _dateRange = default;
        private CashSessionsViewModel _cashSessions = default;
        private TournamentSessionsViewModel _tournamentSessions = default;
        private PlayerDialogViewModel _playerDialog = default;
        private NavigationMenuViewModel _navigationMenu = default;

        private bool _isLoading = false;
        /// <summary>
        /// False means cash sessions are the selected view until the mode is changed.
        /// </summary>
        private bool _isTourneysMode = false;

        public ReportDateRangeViewModel DateRange
        {
            get { return _dateRange; }
            set
            {
                _dateRange = value;
                RaisePropertyChanged("DateRange");
            }
        }

        public CashSessionsViewModel CashSessions
        {
            get { return _cashSessions; }
            set
            {
                _cashSessions = value;
                RaisePropertyChanged("CashSessions");
            }
        }

        public TournamentSessionsViewModel TournamentSessions
        {
            get { return _tournamentSessions; }
            set
            {
                _tournamentSessions = value;
                RaisePropertyChanged("TournamentSessions");
            }
        }

        public PlayerDialogViewModel PlayerDialog
        {
            get { return _playerDialog; }
            set
            {
                _playerDialog = value;
                RaisePropertyChanged("PlayerDialog");
            }
        }


        public NavigationMenuViewModel NavigationMenu
        {
            get { return _navigationMenu; }
            set
            {
                _navigationMenu = value;
                RaisePropertyChanged("NavigationMenu");
            }
        }


        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public bool IsTourneysMode
        {
            get { return _isTourneysMode; }
            set
            {
                // The equality guard keeps a repeated assignment of the same value from raising
                // events, reloading or saving the config again.
                if (_isTourneysMode != value)
                {
                    _isTourneysMode = value;
                    RaisePropertyChanged("IsTourneysMode");
                    // SelectedSessions has no setter, so it is raised here to make bindings
                    // re-read it after the mode flips.
                    RaisePropertyChanged("SelectedSessions");

                    // This runs after the field is updated, so SelectedSessions already returns
                    // the newly chosen view model.
                    SyncIsTourniesMode();
                }
            }
        }

        /// <summary>
        /// Computed on every read; for example, with IsTourneysMode true it returns
        /// TournamentSessions, otherwise CashSessions.
        /// </summary>
        public ISessionsViewModel SelectedSessions
        {
            get
            {
                ISessionsViewModel results;

                if (IsTourneysMode)
                {
                    results = TournamentSessions;
                }
                else
                {
                    results = CashSessions;
                }

                return results;

            }
        }

        //OBSERVERS

        //FOLLOWING OBSERVER HANDLERS GET CALL WHEN PLAYER SELECT ACTION CAUSED IN ANY DIALOG OR WINDOW LIKE
        //THIS ONE SO THIS IS THE PLACE WHERE AFTER CHANGE PLAYER WE MUST LOAD SESSION DATA

        public void OnPlayerAliasSelected(PlayerAlias alias)
        {
            // Alias and single-player selections exclude each other in the config: this path
            // stores the alias id and clears the player.
            ConfigSessions.I.LastSelectedAliasId = alias.Id;
            ConfigSessions.I.LastSelectedPlayer = null;
            ConfigSessions.I.Save();

            LoadPlayersAsync(alias);
        }

        public void OnPlayerSelected(NicknameRoom player)
        {
            // An alias id of 0 together with a stored player records that a single player, not an
            // alias, was chosen.
            ConfigSessions.I.LastSelectedAliasId = 0;
            ConfigSessions.I.LastSelectedPlayer = player;
            ConfigSessions.I.Save();

            // Wrapping the single player lets both selection paths feed LoadPlayersAsync through
            // the same IPlayersProvider.
            LoadPlayersAsync(new SinglePlayersProvider(player));
        }

        //HERE WE LOAD PLAYER DATA TO SESSION CONTROL
        private async void LoadPlayersAsync(IPlayersProvider playersProvider)
        {
            // The method is async void, so callers do not wait for it; IsLoading is the only
            // progress signal exposed here.
            IsLoading = true;

            //LOAD ALL PLAYERS (SELECTED BY PLAYER DIALOG) PSD
            var psd = await AliasHelper.GetPlayersPsdAsync(playersProvider.GetPlayers().ToList());

            // IsLoading is cleared before the null check, so it also resets when psd is null; in
            // that case both session view models keep their previous data.
            IsLoading = false;

            if (psd != null)
            {
                CashSessions.Psd = psd;
                // Both views are marked unloaded so the hidden one reloads with the new PSD data
                // once the mode switches to it.
                CashSessions.IsLoaded = false;

                TournamentSessions.IsLoaded = false;
                TournamentSessions.Psd = psd;

                // The same provider instance is shared by both views, so they always reflect the
                // same player selection.
                CashSessions.Players = playersProvider;
                TournamentSessions.Players = playersProvider;


                //AFTER PROVIDING DATA WE LOADING
                await SelectedSessions.Load();
            }
        }

        private async void SyncReportDateRange(ReportDateRange dateRange)
        {
            ConfigSessions.I.DateRange = dateRange;
            ConfigSessions.I.Save();

            // Both views are invalidated, but only the visible one is reloaded below; the other
            // waits for a mode switch.
            CashSessions.IsLoaded = false;
            TournamentSessions.IsLoaded = false;

            CashSessions.ReportDateRange = dateRange;
            TournamentSessions.ReportDateRange = dateRange;

            await SelectedSessions.Load();
        }

        private async void SyncIsTourniesMode()
        {
            // The load happens only when this view was invalidated since its last load, so
            // toggling back and forth does not refetch unchanged data.
            if (!SelectedSessions.IsLoaded)
            {
                await SelectedSessions.Load();
            }

            // The mode is saved only after any needed load has been awaited.
            ConfigSessions.I.IsTourniesSessionsSelected = IsTourneysMode;
            ConfigSessions.I.Save();
        }
    }
}
