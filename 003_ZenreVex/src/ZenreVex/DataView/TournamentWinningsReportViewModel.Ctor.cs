using System.Collections.ObjectModel;
using System.Windows.Data;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;

namespace ZenreVex.DataView {
    public partial class TournamentWinningsReportViewModel {
        /// <summary>
        /// A tournament report whose rows group the player's tournaments by the policy (tournament type, buy-in, room).
        /// </summary>
        public TournamentWinningsReportViewModel(ReportTypes type, ITournamentSummaryGroupPolicy groupPolicy, IReportRowTitleConverter converter,
            IPlayersProvider players, ICustomSorter firstColumnSorter, string firstColumnHeader)
            : base(type, true, null) {
            this.groupPolicy = groupPolicy;
            this.converter = converter;
            this.playersProvider = players;
            this.firstColumnSorter = firstColumnSorter;
            this.firstColumnHeader = firstColumnHeader;
            tournamentInfoRepo = Workflow.Get<TournamentInfoRepository>();
            Rows = new ObservableCollection<TournamentWinningsRow>();
            RowsView = new ListCollectionView(Rows) { CustomSort = firstColumnSorter };
            ExportHandsFromRowCommand = new RelayCommand<TournamentWinningsRow>(ExportHandsFromRowAsync);
            ShowHandsCommand = new RelayCommand<TournamentWinningsRow>(showHands);
        }
    }
}
