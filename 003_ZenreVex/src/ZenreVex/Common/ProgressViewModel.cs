/*
 * Mirrors an IProgressProvider's state into properties that raise change notifications for
 * binding. RefreshValuesFromWorkProvider reads each provider value and passes it through those
 * setters. Start and Stop switch IsWorking and run or halt the shared _timer. Start and Stop need
 * _timer assigned first, and a refresh needs IProgressProvider set.
 */
using System.Windows.Threading;
using Common;


namespace ZenreVex.Common
{
    public partial class ProgressViewModel : ObservableObject
    {
        #region Private Fields

        /// <summary>
        /// Static, so one value is shared by every instance of the view model.
        /// </summary>
        private static int _refreshInterval = 500;
        private IProgressProvider _workProvider;
        private DispatcherTimer _timer;

		#endregion

		#region Public Properties

		public IProgressProvider IProgressProvider
        {
            get { return _workProvider; }
            set { _workProvider = value; }
        }

		#endregion

		#region Public Properties

		string progressDetails;
        public string ProgressDetails
        {
            get
            {
                return progressDetails;
            }
            set
            {
                this.progressDetails = value;
                // Raises on every assignment, even when the value is unchanged, and the string
                // must match the property name exactly for bindings to update.
                this.RaisePropertyChanged("ProgressDetails");
            }
        }

        string currentOperationDescription;
        public string CurrentOperationDesctription
        {
            get
            {
                return currentOperationDescription;
            }
            set
            {
                this.currentOperationDescription = value;
                // The notified name repeats the property's own spelling, so renaming either one
                // alone stops bindings to it from updating.
                this.RaisePropertyChanged("CurrentOperationDesctription");
            }
        }

        string elapsedTimeString;
        public string ElapsedTimeString
        {
            get
            {
                return elapsedTimeString;
            }
            set
            {
                this.elapsedTimeString = value;
                this.RaisePropertyChanged("ElapsedTimeString");
            }
        }

        double progressPersents;
        public double ProgressPercents
        {
            get
            {
                return progressPersents;
            }
            set
            {
                progressPersents = value;
                this.RaisePropertyChanged("ProgressPercents");
            }
        }

        bool performingProgresslessOperation;
        public bool PerformingProgresslessOperation
        {
            get
            {
                return this.performingProgresslessOperation;
            }
            set
            {
                this.performingProgresslessOperation = value;
                this.RaisePropertyChanged("PerformingProgresslessOperation");
            }
        }
        private bool isWorking;
        public bool IsWorking
        {
            get
            {
                return isWorking;
            }
            set
            {
                this.isWorking = value;
                this.RaisePropertyChanged("IsWorking");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Copies provider values through the public setters so that each one raises its own
        /// notification, and it throws if IProgressProvider is null.
        /// </summary>
        private void RefreshValuesFromWorkProvider()
        {
            this.ProgressDetails = this.IProgressProvider.ProgressDetails;
            this.CurrentOperationDesctription = this.IProgressProvider.CurrentOperationDescription;
            this.ProgressPercents = this.IProgressProvider.ProgressPercents;
            this.PerformingProgresslessOperation = this.IProgressProvider.PerformingProgresslessOperation;

            // TimeSpan custom formats need the escaped colons, and hh shows only the hours
            // component, so 1 day 2 h 3 m 4 s becomes "02:03:04".
            this.ElapsedTimeString = this.IProgressProvider.ElapsedTime.ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// Start and Stop keep IsWorking in step with whether the timer is running.
        /// </summary>
        private void Start()
        {
            IsWorking = true;
            _timer.Start();
        }

        private void Stop()
        {
            IsWorking = false;
            _timer.Stop();
        }
        #endregion
    }
}
