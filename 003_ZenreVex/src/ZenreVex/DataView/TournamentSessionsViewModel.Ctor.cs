using Common;
using Microsoft.Practices.Prism.Events;
using ZenreVex.Database;
using ZenreVex.Import;

namespace ZenreVex.DataView
{
    public partial class TournamentSessionsViewModel
    {
        /// <summary>
        /// Tournament sessions of the players set later; a tournament hand auto-imported for them makes the refresh available.
        /// </summary>
        public TournamentSessionsViewModel()
        {
            tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
            RefreshCommand = new RelayCommand(HandleHandUpdated, () => IsRefreshRequired);
            Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(HandleNewHand, ThreadOption.PublisherThread, false, hand => Players != null);
        }
    }
}
