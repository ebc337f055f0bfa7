/*
 * A view model for a report date-range dialog. It holds one flag per preset option plus counts and
 * date texts, builds a ReportDateRange from them in GetModel and loads one back in SetModel. Its
 * own PropertyChanged handler selects the option whose count or date text was edited, then
 * recomputes SelectedDateStart/End through the range's GetDateRange. Closing the dialog applies
 * the range, and listeners hear DateRangeChanged only when it differs from LastAppliedDateRange;
 * cancelling reloads that range. LastAppliedDateRange must be set before apply or cancel runs,
 * since both dereference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;

namespace ZenreVex.DataView
{
    public class ReportDateRangeViewModel : ObservableObject, IDataErrorInfo
    {
        /// <summary>
        /// Shared by the parsing in GetModel, the validity checks and the formatting in SetModel;
        /// e.g. 5 March 2018 is written 05.03.2018.
        /// </summary>
        public static string DateFormat = "dd.MM.yyyy";

        public event Action<ReportDateRange> DateRangeChanged;
        private bool _isDialogOpened;
        /// <summary>
        /// True while SetModel copies values in, so OnPropertyChanged skips auto-selection and
        /// recalculation for each copied property.
        /// </summary>
        private bool _isInSetModel;
        /// <summary>
        /// True during ApplyRange and cancel, so the close they perform through IsDialogOpened does
        /// not start a second apply.
        /// </summary>
        private bool _isApplyingRange;

        private DateTime _selectedDateStart;
        private DateTime _selectedDateEnd;
        private bool _allTime;
        private bool _today;
        private bool _yesterday;
        private bool _thisWeek;
        private bool _lastWeek;
        private bool _thisMonth;
        private bool _lastMonth;
        private bool _thisYear;
        private bool _lastYear;
        private bool _isLastHoursSelected;
        private bool _isLastDaysSelected;
        private bool _isSpecificDatesSelected;
        private int _lastHoursCount;
        private int _lastDaysCount;
        private string _dateStarts;
        private string _dateEnds;

        public ReportDateRangeViewModel()
        {
            // Enumerable.Range(1, 23) yields hours 1 to 23, and Range(1, 30) yields days 1 to 30.
            AvailableHours = Enumerable.Range(1, 23).ToList();
            AvailableDays = Enumerable.Range(1, 30).ToList();
            // Self-subscription: every setter below ends up in OnPropertyChanged, which drives
            // auto-selection and date recalculation.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Range last accepted by ApplyRange. New ranges are compared against it, and cancel
        /// restores it.
        /// </summary>
        public ReportDateRange LastAppliedDateRange;
        public List<int> AvailableHours { get; set; }
        public List<int> AvailableDays { get; set; }

        public DateTime SelectedDateStart
        {
            get { return _selectedDateStart; }
            set
            {
                _selectedDateStart = value;
                RaisePropertyChanged(nameof(SelectedDateStart));
            }
        }

        public DateTime SelectedDateEnd
        {
            get { return _selectedDateEnd; }
            set
            {
                _selectedDateEnd = value;
                RaisePropertyChanged(nameof(SelectedDateEnd));
            }
        }

        public bool AllTime
        {
            get { return _allTime; }
            set
            {
                _allTime = value;
                RaisePropertyChanged(nameof(AllTime));
            }
        }

        public bool Today
        {
            get { return _today; }
            set
            {
                _today = value;
                RaisePropertyChanged(nameof(Today));
            }
        }

        public bool Yesterday
        {
            get { return _yesterday; }
            set
            {
                _yesterday = value;
                RaisePropertyChanged(nameof(Yesterday));
            }
        }

        public bool ThisWeek
        {
            get { return _thisWeek; }
            set
            {
                _thisWeek = value;
                RaisePropertyChanged(nameof(ThisWeek));
            }
        }

        public bool LastWeek
        {
            get { return _lastWeek; }
            set
            {
                _lastWeek = value;
                RaisePropertyChanged(nameof(LastWeek));
            }
        }

        public bool ThisMonth
        {
            get { return _thisMonth; }
            set
            {
                _thisMonth = value;
                RaisePropertyChanged(nameof(ThisMonth));
            }
        }

        public bool LastMonth
        {
            get { return _lastMonth; }
            set
            {
                _lastMonth = value;
                RaisePropertyChanged(nameof(LastMonth));
            }
        }

        public bool ThisYear
        {
            get { return _thisYear; }
            set
            {
                _thisYear = value;
                RaisePropertyChanged(nameof(ThisYear));
            }
        }

        public bool LastYear
        {
            get { return _lastYear; }
            set
            {
                _lastYear = value;
                RaisePropertyChanged(nameof(LastYear));
            }
        }

        public bool IsLastHoursSelected
        {
            get { return _isLastHoursSelected; }
            set
            {
                _isLastHoursSelected = value;
                RaisePropertyChanged(nameof(IsLastHoursSelected));
            }
        }

        public bool IsLastDaysSelected
        {
            get { return _isLastDaysSelected; }
            set
            {
                _isLastDaysSelected = value;
                RaisePropertyChanged(nameof(IsLastDaysSelected));
            }
        }

        public bool IsSpecificDatesSelected
        {
            get { return _isSpecificDatesSelected; }
            set
            {
                _isSpecificDatesSelected = value;
                RaisePropertyChanged(nameof(IsSpecificDatesSelected));
            }
        }

        public int LastHoursCount
        {
            get { return _lastHoursCount; }
            set
            {
                _lastHoursCount = value;
                RaisePropertyChanged(nameof(LastHoursCount));
            }
        }

        public int LastDaysCount
        {
            get { return _lastDaysCount; }
            set
            {
                _lastDaysCount = value;
                RaisePropertyChanged(nameof(LastDaysCount));
            }
        }

        public string DateStarts
        {
            get { return _dateStarts; }
            set
            {
                _dateStarts = value;
                RaisePropertyChanged(nameof(DateStarts));
            }
        }

        public string DateEnds
        {
            get { return _dateEnds; }
            set
            {
                _dateEnds = value;
                RaisePropertyChanged(nameof(DateEnds));
            }
        }

        public bool IsDialogOpened
        {
            get { return _isDialogOpened; }
            set
            {
                // Apply runs only on a real open-to-closed change that ApplyRange or cancel did
                // not start, and only if CanApply allows it; e.g. setting false twice applies
                // once.
                bool wasChanged = _isDialogOpened != value;

                _isDialogOpened = value;

                RaisePropertyChanged(nameof(IsDialogOpened));

                if (!value && wasChanged && !_isApplyingRange && ApplyRangeCommand.CanExecute(null))
                    ApplyRangeCommand.Execute(null);
            }
        }

        /// <summary>
        /// A new RelayCommand is built on each access, so the CanExecute and Execute calls in the
        /// IsDialogOpened setter act on separate instances that share the same delegates.
        /// </summary>
        public ICommand ApplyRangeCommand => new RelayCommand(ApplyRange, CanApply);

        public ICommand CancelCommand => new RelayCommand(CancelCommand_OnClick);

        public void SetModel(ReportDateRange model)
        {
            // While this flag is set, OnPropertyChanged ignores the raised changes, so copying
            // counts and date texts does not flip any selection flag.
            _isInSetModel = true;

            AllTime = model.AllTime;
            Today = model.Today;
            Yesterday = model.Yesterday;
            ThisWeek = model.ThisWeek;
            LastWeek = model.LastWeek;
            ThisMonth = model.ThisMonth;
            LastMonth = model.LastMonth;
            ThisYear = model.ThisYear;
            LastYear = model.LastYear;
            IsLastHoursSelected = model.IsLastHoursSelected;
            IsLastDaysSelected = model.IsLastDaysSelected;
            IsSpecificDatesSelected = model.IsSpecificDatesSelected;
            // A zero or negative count falls back to 12 hours or 3 days.
            LastHoursCount = model.LastHoursCount > 0 ? model.LastHoursCount : 12;
            LastDaysCount = model.LastDaysCount > 0 ? model.LastDaysCount : 3;
            DateEnds = model.DateEnds.ToString(DateFormat);
            // With no start date stored, the start defaults to one month before the end; e.g. end
            // 15.03.2018 gives start 15.02.2018.
            DateStarts = model.DateStarts != default(DateTime) ? model.DateStarts.ToString(DateFormat) : model.DateEnds.AddMonths(-1).ToString(DateFormat);

            // Called directly because the handler is muted during SetModel and would not recompute
            // the shown dates.
            UpdateDates(model);

            _isInSetModel = false;
        }

        public ReportDateRange GetModel()
        {
            // Dates are parsed only for the specific-dates option; otherwise the start is default
            // and the end is the current time. ParseExact throws on text that does not match
            // DateFormat, so callers check the texts first.
            ReportDateRange model = new ReportDateRange
            {
                AllTime = AllTime,
                Today = Today,
                Yesterday = Yesterday,
                ThisWeek = ThisWeek,
                LastWeek = LastWeek,
                ThisMonth = ThisMonth,
                LastMonth = LastMonth,
                ThisYear = ThisYear,
                LastYear = LastYear,
                IsLastHoursSelected = IsLastHoursSelected,
                IsLastDaysSelected = IsLastDaysSelected,
                IsSpecificDatesSelected = IsSpecificDatesSelected,
                LastHoursCount = LastHoursCount,
                LastDaysCount = LastDaysCount,
                DateStarts = IsSpecificDatesSelected ? DateTime.ParseExact(DateStarts.Trim(), DateFormat, null) : default(DateTime),
                DateEnds = IsSpecificDatesSelected ? DateTime.ParseExact(DateEnds.Trim(), DateFormat, null) : DateTime.Now
            };

            return model;
        }

        public void OnSelectedDateChanged()
        {
            UpdateDates(GetModel());
        }

        /// <summary>
        /// Preset options always apply. Specific dates need both texts to parse and the start to be
        /// no later than the end.
        /// </summary>
        private bool CanApply()
        {
            if (!IsSpecificDatesSelected)
                return true;

            return IsCorrectDatesRange();
        }

        /// <summary>
        /// Unlike the indexer, the texts are not trimmed here, and DateTimeStyles.None rejects
        /// surrounding spaces, so " 01.03.2018" fails. Equal dates pass, e.g. 01.03.2018 to
        /// 01.03.2018.
        /// </summary>
        private bool IsCorrectDatesRange()
        {
            DateTime dateStartParsed;

            if (!DateTime.TryParseExact(DateStarts, DateFormat, null, System.Globalization.DateTimeStyles.None, out dateStartParsed))
                return false;

            DateTime dateEndParsed;

            if (!DateTime.TryParseExact(DateEnds, DateFormat, null, System.Globalization.DateTimeStyles.None, out dateEndParsed))
                return false;

            return dateStartParsed <= dateEndParsed;
        }

        /// <summary>
        /// When GetDateRange returns null, the previous SelectedDateStart/End stay as they were.
        /// </summary>
        private void UpdateDates(ReportDateRange range)
        {
            DateRange dateRange = null;

            dateRange = range.GetDateRange();

            if (dateRange != null)
                SelectedDateStart = dateRange.StartDate;

            if (dateRange != null)
                SelectedDateEnd = dateRange.EndDate;
        }

        private void CancelCommand_OnClick()
        {
            // The dialog closes with the guard set so the setter does not apply. The fields are
            // then reloaded from the last applied range, which discards the edits.
            _isApplyingRange = true;
            IsDialogOpened = false;
            SetModel(LastAppliedDateRange);
            _isApplyingRange = false;
        }

        private void ApplyRange()
        {
            _isApplyingRange = true;
            ReportDateRange newRange = GetModel();

            // Equals decides whether listeners are told; an unchanged range only closes the
            // dialog.
            if (!LastAppliedDateRange.Equals(newRange))
            {
                LastAppliedDateRange = newRange;
                DateRangeChanged?.Invoke(newRange);
            }

            // The guard set above keeps this close from re-entering ApplyRange through the
            // IsDialogOpened setter.
            IsDialogOpened = false;
            _isApplyingRange = false;
        }

        public override string ToString()
        {
            // Spans under 24 hours include the time. E.g. 14.03.2018 10:00 to 15.03.2018 9:00 is
            // 23 hours, so both ends show H:mm, while a 48-hour span shows dates only.
            if ((SelectedDateEnd - SelectedDateStart).TotalHours < 24)
                return $"{SelectedDateStart.ToString("dd.MM.yyyy H:mm")} - {SelectedDateEnd.ToString("dd.MM.yyyy H:mm")}";

            return $"{SelectedDateStart.ToString("dd.MM.yyyy")} - {SelectedDateEnd.ToString("dd.MM.yyyy")}";
        }

        #region IDataErrorInfo

        /// <summary>
        /// Binding validation lookup. It returns an error text when the trimmed DateStarts or
        /// DateEnds text does not match DateFormat, and null for valid text or any other property.
        /// </summary>
        public string this[string columnName] {
            get {
                DateTime dateParsed;

                if (columnName == nameof(DateStarts))
                {
                    if (DateTime.TryParseExact(DateStarts.Trim(), DateFormat, null, System.Globalization.DateTimeStyles.None, out dateParsed))
                        return null;

                    return "Incorrect format";
                }

                if (columnName == nameof(DateEnds))
                {
                    if (DateTime.TryParseExact(DateEnds.Trim(), DateFormat, null, System.Globalization.DateTimeStyles.None, out dateParsed))
                        return null;

                    return "Incorrect format";
                }

                return null;
            }
        }

        public string Error { get; set; }

        #endregion

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isInSetModel)
                return;

            // Editing a count or date text selects its option; e.g. picking 5 in the days list
            // sets IsLastDaysSelected, which raises its own change and re-enters this handler.
            if (e.PropertyName == nameof(LastDaysCount))
                IsLastDaysSelected = true;

            if (e.PropertyName == nameof(LastHoursCount))
                IsLastHoursSelected = true;

            if (e.PropertyName == nameof(DateStarts))
                IsSpecificDatesSelected = true;

            if (e.PropertyName == nameof(DateEnds))
                IsSpecificDatesSelected = true;

            // SelectedDateStart/End are skipped because UpdateDates sets them and would loop back
            // here. IsDialogOpened is skipped because it does not alter the range.
            if (e.PropertyName != nameof(SelectedDateStart) && e.PropertyName != nameof(SelectedDateEnd) && e.PropertyName != nameof(IsDialogOpened))
            {
                // While specific dates are selected but invalid, recalculation waits, because
                // GetModel would throw on the unparsable text.
                if (!IsSpecificDatesSelected || IsCorrectDatesRange())
                    OnSelectedDateChanged();
            }
        }
    }
}
