/*
 * Exposes a report filter for editing as three child view models (a hand-data filter, a
 * tournament-info filter and a rebuys range) and announces edits through ReportFilterChanged.
 * SetModel builds or refreshes the children and registers this object as their observer. Each
 * child then reports its own changes through the three observer callbacks. Those callbacks funnel
 * into one event carrying the result of GetModel(). A flag set for the duration of SetModel keeps
 * that rebuild from raising the event itself.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    public partial class ReportFilterViewModel : global::Common.ViewModelBase<ReportFilter>, IReportHandDataFilterChangedObserver, ITournamentFilterChangedObserver, IRangeChangedObserver
    {
        /// <summary>
        /// True only while SetModel is rebuilding the children, so their change callbacks during
        /// construction are not forwarded as user edits.
        /// </summary>
        private bool _isUpdatingModel;

        private bool _isTournamentInfoFilterVisible;

        private bool _isReportHandDataFilterVisible;

        private ReportHandDataFilterViewModel _reportHandDataFilter;

        private TournamentInfoFilterViewModel _tournamentInfoFilter;

        private RangeViewModel _rebuysRange;

        public event Action<ReportFilter> ReportFilterChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(ReportFilter model)
        {
            // Raised before any child is created, because a child may notify its observer while it
            // is being built or refreshed.
            _isUpdatingModel = true;
            // The hand-data child is recreated on every call, while the tournament child below is
            // refreshed in place once it exists.
            ReportHandDataFilter = new ReportHandDataFilterViewModel(model.ReportHandDataFilter, this, true, null);
            if (TournamentInfoFilter != null)
            {
                TournamentInfoFilter.SetModel(model.TournamentInfoFilter);
            }
            else
            {
                TournamentInfoFilter = new TournamentInfoFilterViewModel(model.TournamentInfoFilter, this, true, null);
            }
            // The rebuys range is recreated each time with IsRightInfinityPossible turned off.
            RebuysRange = new RangeViewModel(model.RebuysRange, this, null)
            {
                IsRightInfinityPossible = false
            };
            _isUpdatingModel = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ReportFilter GetModel(ReportFilter model)
        {
            // Fills the caller's model in place and returns that same instance. Each child is read
            // directly, so SetModel must have run first to create them.
            model.ReportHandDataFilter = ReportHandDataFilter.GetModel();
            model.TournamentInfoFilter = TournamentInfoFilter.GetModel();
            model.RebuysRange = RebuysRange.GetModel();
            return model;
        }

        public bool IsTournamentInfoFilterVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isTournamentInfoFilterVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isTournamentInfoFilterVisible = value;
            }
        }

        public bool IsReportHandDataFilterVisibble
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isReportHandDataFilterVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isReportHandDataFilterVisible = value;
            }
        }

        public ReportHandDataFilterViewModel ReportHandDataFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _reportHandDataFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _reportHandDataFilter = value;
                // Raising the property name lets bound views pick up the replaced child instance.
                RaisePropertyChanged("ReportHandDataFilter");
            }
        }

        public TournamentInfoFilterViewModel TournamentInfoFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tournamentInfoFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _tournamentInfoFilter = value;
                RaisePropertyChanged("TournamentInfoFilter");
            }
        }

        public RangeViewModel RebuysRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _rebuysRange;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _rebuysRange = value;
                RaisePropertyChanged("RebuysRange");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReportHandDataFilterChanged(ReportHandDataFilter filter)
        {
            // Each observer callback ignores its argument and only checks the flag, since the
            // event reports the whole filter rather than the piece that changed.
            if (!_isUpdatingModel)
            {
                RaiseReportFilterChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTournamentFilterChanged(TournamentInfoFilter filter)
        {
            if (!_isUpdatingModel)
            {
                RaiseReportFilterChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRangeChanged(ZenreVex.Common.Range range)
        {
            if (!_isUpdatingModel)
            {
                RaiseReportFilterChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseReportFilterChanged()
        {
            // The event payload is whatever GetModel() returns at this moment, reflecting the
            // current state of all three children. Nothing is raised when no handler is
            // subscribed.
            this.ReportFilterChanged?.Invoke(GetModel());
        }
    }
}
