using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class SessionsWindowViewModel
    {
        /// <summary>
        /// The sessions window as the navigation menu opens it: cash and tournament sessions in the date range kept
        /// in the settings, the player dialog telling the window of the player chosen, and the player or alias
        /// chosen last time loaded again.
        /// </summary>
        public SessionsWindowViewModel()
        {
            _playersRepo = Workflow.Get<PlayersRepository>();

            ReportDateRange dateRange = ConfigSessions.I.DateRange;
            DateRange = new ReportDateRangeViewModel();
            DateRange.SetModel(dateRange);
            DateRange.LastAppliedDateRange = dateRange;
            DateRange.DateRangeChanged += SyncReportDateRange;

            CashSessions = new CashSessionsViewModel { ReportDateRange = dateRange };
            TournamentSessions = new TournamentSessionsViewModel { ReportDateRange = dateRange };
            PlayerDialog = new PlayerDialogViewModel(this);
            NavigationMenu = new NavigationMenuViewModel(Properties.Common.Sessions);
            _isTourneysMode = ConfigSessions.I.IsTourniesSessionsSelected;

            SelectLastPlayer();
        }

        /// <summary>
        /// The alias or the player the sessions were shown for last time, shown as selected in the player dialog and loaded.
        /// </summary>
        private void SelectLastPlayer()
        {
            PlayerAlias alias = ConfigSessions.I.LastSelectedAliasId != 0 ? MultyEntityExtensions.GetEntity<PlayerAlias>(ConfigSessions.I.LastSelectedAliasId) : null;
            if (alias != null)
            {
                PlayerDialog.SelectedObject = PlayerDialog.Aliases.FirstOrDefault(x => x.Model.Id == alias.Id);
                LoadPlayersAsync(alias);
            }
            else if (ConfigSessions.I.LastSelectedPlayer.HasValue)
            {
                NicknameRoom player = ConfigSessions.I.LastSelectedPlayer.Value;
                PlayerDialog.SelectedObject = player;
                LoadPlayersAsync(new SinglePlayersProvider(player));
            }
        }
    }
}
