/*
 * Loads a list of session view models from a statistics snapshot on a background task and exposes
 * it for WPF binding, together with a selection, a summary and empty, loading and loaded flags.
 * Load reads Psd, runs the subclass's GetSessions on a thread-pool task, then replaces Sessions,
 * builds a new ListCollectionView over it, selects the first item and publishes the summary. Psd
 * and ReportDateRange must be set before Load and raise no change notifications. WaitWhileLoading
 * polls IsLoading so a caller can block until a load completes, and subclasses react to selection
 * changes by overriding SelectedSessionChangedHandler.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

namespace ZenreVex.DataView
{
    public abstract partial class SessionsViewModel<TViewModel, TSummary> : ObservableObject, ISessionsViewModel
    {
        protected object LockObject;
        private ObservableCollection<TViewModel> sessions;
        private ListCollectionView sessionsView;
        private TViewModel selectedSession;
        private bool isEmpty;
        private bool isLoading;
        private bool isLoaded;
        private TSummary summary;
        private PlayersStatisticsData psd;
        private ReportDateRange reportDateRange;

        /// <summary>
        /// Implemented by subclasses and called from a thread-pool task inside Load; the out
        /// summary becomes Summary once the task completes.
        /// </summary>
        protected abstract IEnumerable<TViewModel> GetSessions(PlayersStatisticsData psd, out TSummary summary);

        public ObservableCollection<TViewModel> Sessions
        {
            get { return sessions; }
            set
            {
                sessions = value;
                RaisePropertyChanged(nameof(Sessions));
            }
        }

        public ListCollectionView SessionsView
        {
            get { return sessionsView; }
            set
            {
                sessionsView = value;
                RaisePropertyChanged(nameof(SessionsView));
            }
        }

        public TViewModel SelectedSession
        {
            get { return selectedSession; }
            set
            {
                // Equality is checked before the assignment so PropertyChanged is raised on every
                // set, but the handler runs only on a real change; setting the same item twice
                // notifies twice and calls the handler at most once.
                var changed = !Equals(selectedSession, value);
                selectedSession = value;
                RaisePropertyChanged(nameof(SelectedSession));

                if (changed)
                {
                    SelectedSessionChangedHandler(value);
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }

            set
            {
                isEmpty = value;
                RaisePropertyChanged(nameof(IsEmpty));
            }
        }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }

            set
            {
                isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public bool IsLoaded
        {
            get
            {
                return isLoaded;
            }

            set
            {
                isLoaded = value;
                RaisePropertyChanged(nameof(IsLoaded));
            }
        }

        public TSummary Summary
        {
            get
            {
                return summary;
            }
            set
            {
                summary = value;
                RaisePropertyChanged(nameof(Summary));
            }
        }

        public PlayersStatisticsData Psd
        {
            get
            {
                return psd;
            }

            set
            {
                psd = value;
            }
        }

        public ReportDateRange ReportDateRange
        {
            get
            {
                return reportDateRange;
            }

            set
            {
                reportDateRange = value;
            }
        }

        /// <summary>
        /// Returns at once when no load is running; otherwise it blocks the calling thread,
        /// checking every 30 ms.
        /// </summary>
        public void WaitWhileLoading()
        {
            while (IsLoading)
            {
                System.Threading.Thread.Sleep(30);
            }
        }

        public async Task Load()
        {
            // The assignment doubles as the check: a null Psd sets IsEmpty to true and skips the
            // load, leaving the previous Sessions and IsLoaded untouched.
            if ((IsEmpty = Psd == null) == false)
            {
                IsLoading = true;
                IsLoaded = false;

                // Captured by the lambda because an out argument cannot be passed straight through
                // it; the task writes it and it is read only after the await.
                TSummary summary = default(TSummary);

                var collection = await Task<ObservableCollection<TViewModel>>.Factory.StartNew(() =>
                {
                    // Psd is read again inside the task because it can be cleared after the outer
                    // check; a null result keeps the old collection while the flags still reset.
                    if (Psd == null)
                    {
                        return null;
                    }

                    return GetSessions(Psd, out summary).ToObservableCollection();
                });

                if (collection != null)
                {
                    // An empty but non-null result still replaces Sessions, so the view is emptied
                    // and SelectedSession becomes the default value.
                    if (collection.Count == 0)
                    {
                        IsEmpty = true;
                    }

                    Sessions = collection;

                    // A new view is built on every load, so sorting or filtering applied to the
                    // old view is not carried over.
                    SessionsView = new ListCollectionView(Sessions);
                    SelectedSession = Sessions.FirstOrDefault();
                    Summary = summary;
                }

                // Reached whether or not a collection was produced.
                IsLoading = false;
                IsLoaded = true;
            }
        }

        protected virtual void SelectedSessionChangedHandler(TViewModel value)
        {
        }
    }
}
