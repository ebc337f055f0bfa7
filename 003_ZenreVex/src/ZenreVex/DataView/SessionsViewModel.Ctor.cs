using System.Collections.ObjectModel;
using System.Windows.Data;

namespace ZenreVex.DataView
{
    public abstract partial class SessionsViewModel<TViewModel, TSummary>
    {
        /// <summary>
        /// No sessions until the first Load; the lock guards the sessions against hands imported meanwhile.
        /// </summary>
        protected SessionsViewModel()
        {
            LockObject = new object();
            Sessions = new ObservableCollection<TViewModel>();
            SessionsView = new ListCollectionView(Sessions);
        }
    }
}
