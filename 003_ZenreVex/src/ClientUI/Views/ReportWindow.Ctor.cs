using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Microsoft.Practices.Prism.Events;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataView.Reports.Policies;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public partial class ReportsWindowViewModel
    {
        /// <summary>
        /// The reports window as the navigation menu opens it: one report of each kind for cash and for tournaments,
        /// the player dialog telling the window of the player chosen, and the player or alias chosen last time loaded again.
        /// A hand imported for the shown players makes the refresh button available.
        /// </summary>
        public ReportsWindowViewModel()
        {
            _tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
            _playersRepository = Workflow.Get<PlayersRepository>();
            PlayerDialog = new PlayerDialogViewModel(this);
            RefreshCommand = new RelayCommand(Refresh, IsRefreshButtonEnabled);

            CashReports = new ObservableCollection<ReportViewModel>
            {
                Winnings(ReportTypes.Results, Poker.Results, new ResultsReportPolicy(), null, false, new ResultsReportSorter(), Poker.GameType),
                Winnings(ReportTypes.Positions, Poker.Positions, new PositionsReportPolicy(), null, false, new PositionsReportSorter(), Poker.Position),
                Winnings(ReportTypes.PositionsFullRing, Poker.PositionsFullRing, new PositionsFullRingReportPolicy(), null, false, new PositionsReportSorter(), Poker.Position),
                Winnings(ReportTypes.Rooms, Poker.Rooms, new RoomsReportPolicy(), null, false, null, Poker.Room),
                new MultiTableReportViewModel(false, PlayerDialog) { Name = Poker.NumberOfTables, FirstColumnHeader = Poker.NumberOfTables },
                Winnings(ReportTypes.FishCount, Poker.FishCount, new FishCountReportPolicy(), null, false, new FishCountReportSorter(), Poker.FishCount),
                Winnings(ReportTypes.StackSizes, Poker.Stacksizes, new StackSizesReportPolicy(StackSizesReportPolicy.CashReportStacksizes), new StacksizeReportRowTitleConverter(), false, new StacksizeReportSorter(), Poker.Stacksize),
                Winnings(ReportTypes.BbAmount, Poker.BigBlindSize, new BbAmountReportPolicy(), null, false, null, Poker.BigBlindSize),
                new GraphReportViewModel(false) { Name = Poker.Graphs },
            };

            TournamentReports = new ObservableCollection<ReportViewModel>
            {
                new TournamentWinningsReportViewModel(ReportTypes.TournamentsResults, new TournamentTypeReportGroupPolicy(), null, PlayerDialog, new TournamentTypeSorter(), Poker.TournamentType) { Name = Poker.Results },
                new TournamentWinningsReportViewModel(ReportTypes.BuyIns, new BuyInGroupPolicy(), new BuyinsReportRowTitleConverter(), PlayerDialog, new BuyinReportSorter(), Poker.BuyIn) { Name = Poker.BuyIns },
                new TournamentWinningsReportViewModel(ReportTypes.Rooms, new RoomsTournamentsReportGroupPolicy(), null, PlayerDialog, null, Poker.Room) { Name = Poker.Rooms },
                new LastTournamentsReportViewModel { Name = Poker.LastTournaments },
                new TournamentsGraphReportViewModel(ConfigCurrencies.I.MainCurrency) { Name = Poker.Graphs },
                Winnings(ReportTypes.Positions, Poker.Positions, new PositionsReportPolicy(), null, true, new PositionsReportSorter(), Poker.Position),
                Winnings(ReportTypes.StackSizes, Poker.Stacksizes, new StackSizesReportPolicy(StackSizesReportPolicy.TourneysReportStacksizes), new StacksizeReportRowTitleConverter(), true, new StacksizeReportSorter(), Poker.Stacksize),
            };

            SelectedCashReport = CashReports.First();
            SelectedTournamentReport = TournamentReports.First();
            IsCashReportsSelected = ConfigReports.I.IsCashReportsSelected;
            SelectedReport = IsCashReportsSelected ? SelectedCashReport : SelectedTournamentReport;

            Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandParsed, ThreadOption.PublisherThread, false, hand => PlayerDialog.SelectedPlayersProvider != null);

            SelectLastPlayer();
        }

        private WinningsReportViewModel Winnings(ReportTypes type, string name, IReportGroupPolicy policy, IReportRowTitleConverter converter, bool isTourney, ICustomSorter sorter, string firstColumnHeader)
        {
            return new WinningsReportViewModel(type, policy, converter, isTourney, PlayerDialog, sorter, firstColumnHeader) { Name = name };
        }

        /// <summary>
        /// The alias or the player the reports were built on last time, shown as selected in the player dialog and loaded.
        /// </summary>
        private void SelectLastPlayer()
        {
            PlayerAlias alias = ConfigReports.I.LastSelectedAliasId != 0 ? MultyEntityExtensions.GetEntity<PlayerAlias>(ConfigReports.I.LastSelectedAliasId) : null;
            if (alias != null)
            {
                PlayerDialog.SelectedObject = PlayerDialog.Aliases.FirstOrDefault(x => x.Model.Id == alias.Id);
                OnSelectedPlayersChanged(alias.GetPlayers());
            }
            else if (ConfigReports.I.LastSelectedPlayer.HasValue)
            {
                NicknameRoom player = ConfigReports.I.LastSelectedPlayer.Value;
                PlayerDialog.SelectedObject = player;
                OnSelectedPlayersChanged(new SinglePlayersProvider(player).GetPlayers());
            }
        }
    }
}
