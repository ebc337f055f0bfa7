/*
 * Holds the shared state of a report view (type, tourney flag, name, data, date-range dialog and
 * filter state) and leaves Update to subclasses. When the date range or the filters change, the
 * new setting is written to ConfigReports.I and saved first. Then any unfinished update is
 * cancelled through CancellationTokenSource, IsUpdated is cleared and Update is called again. Only
 * IsUpdating and IsUpdated raise change notifications, so a bound view sees changes to those two
 * flags but not to the other properties.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.Reports;

namespace ZenreVex.DataView
{
    public abstract partial class ReportViewModel : global::Common.ObservableObject, IReportFiltersStateChangedObserver
    {
        private ReportTypes _type;
        private ReportDateRangeViewModel _dateRangeDialog;
        private bool _isUpdatingCanceled;
        /// <summary>
        /// A public field, not a property; CancelUpdating only calls Cancel on whatever source is
        /// stored here, and does nothing while it is null.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource;
        private bool _isTourney;
        private PlayersStatisticsData _psd;
        private string _name;
        private object _data;
        private bool _isUpdating;
        private bool _isUpdated;
        private ReportFilterStateViewModel _filterState;

        /// <summary>
        /// Called again after each date-range or filter change that needs new data, always right
        /// after IsUpdated has been set to false.
        /// </summary>
        public abstract void Update();

        public ReportTypes Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _type;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _type = value;
        }

        public ReportDateRangeViewModel DateRangeDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _dateRangeDialog;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dateRangeDialog = value;
        }

        public bool IsUpdatingCanceled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isUpdatingCanceled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isUpdatingCanceled = value;
        }

        public bool IsTourney
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isTourney;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isTourney = value;
        }

        public PlayersStatisticsData Psd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _psd;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _psd = value;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _name;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _name = value;
        }

        /// <summary>
        /// The setter raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsUpdating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isUpdating;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isUpdating = value;
                RaisePropertyChanged("IsUpdating");
            }
        }

        public bool IsUpdated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isUpdated;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isUpdated = value;
                RaisePropertyChanged("IsUpdated");
            }
        }

        public ReportFilterStateViewModel FilterState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _filterState;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _filterState = value;
        }

        /// <summary>
        /// Persists the chosen range under this report's Type and IsTourney flag before reloading,
        /// so the setting is saved whatever Update does afterwards. An update that has not finished
        /// (IsUpdated false) is cancelled first; IsUpdated is then set to false, which notifies the
        /// view, and Update runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDateRangeChanged(ReportDateRange dateRange)
        {
            ConfigReports.I.SetDateRange(Type, dateRange, IsTourney);
            ConfigReports.I.Save();
            if (!IsUpdated)
            {
                CancelUpdating();
            }
            IsUpdated = false;
            Update();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelUpdating()
        {
            CancellationTokenSource?.Cancel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return Type.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReportFiltersStateChanged(ReportFiltersStateInfo state, bool requiresDataUpdate = true)
        {
            ConfigReports.I.SetLastFiltersInfo(Type, IsTourney, state);
            ConfigReports.I.Save();
            if (!requiresDataUpdate)
            {
                return;
            }
            if (!IsUpdated)
            {
                CancelUpdating();
            }
            IsUpdated = false;
            Update();
        }
    }
}
