/*
 * Turns a tournament player filter into six editable range view models and back, and reports each
 * user edit through FilterChanged. SetModel creates the ranges with CreateRange, which decides
 * which ends may be unbounded and subscribes RangeChanged. From then on, a property change on any
 * range produces a rebuilt filter via GetModel. Until SetModel or the setters have filled the
 * fields, every range property is null.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Database
{
    /// <summary>
    /// Фильтре для игроков которые играют в турниры
    /// </summary>
    public class PlayersTournamentsFilterViewModel : ViewModelBase<PlayersTournametnsFilter>
    {
        /// <summary>
        /// One editor per tournament statistic. SetModel and reset replace all six together.
        /// </summary>
        private RangeViewModel _handsRange;
        private RangeViewModel _vpipRange;
        private RangeViewModel _pfrRange;
        private RangeViewModel _wonRange;
        private RangeViewModel _tournamentsCountRange;
        private RangeViewModel _roiRange;

        #region Properties
        /// <summary>
        /// Each setter raises PropertyChanged so that bound controls pick up a replaced
        /// RangeViewModel. This event comes from this object, not from a range, so it never reaches
        /// FilterChanged.
        /// </summary>
        public RangeViewModel HandsRange
        {
            get
            {
                return _handsRange;
            }
            set
            {
                _handsRange = value;

                RaisePropertyChanged(nameof(HandsRange));
            }
        }

        public RangeViewModel VpipRange
        {
            get
            {
                return _vpipRange;
            }
            set
            {
                _vpipRange = value;

                RaisePropertyChanged(nameof(VpipRange));
            }
        }

        public RangeViewModel PfrRange
        {
            get
            {
                return _pfrRange;
            }
            set
            {
                _pfrRange = value;

                RaisePropertyChanged(nameof(PfrRange));
            }
        }

        public RangeViewModel WonRange
        {
            get
            {
                return _wonRange;
            }
            set
            {
                _wonRange = value;

                RaisePropertyChanged(nameof(WonRange));
            }
        }

        public RangeViewModel TournamentsCountRange
        {
            get
            {
                return _tournamentsCountRange;
            }
            set
            {
                _tournamentsCountRange = value;

                RaisePropertyChanged(nameof(TournamentsCountRange));
            }
        }

        public RangeViewModel RoiRange
        {
            get
            {
                return _roiRange;
            }
            set
            {
                _roiRange = value;

                RaisePropertyChanged(nameof(RoiRange));
            }
        }
        #endregion

        public PlayersTournamentsFilterViewModel(PlayersTournametnsFilter model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Hands and tournament count may be open only at the upper end. VPIP and PFR are bounded
        /// at both ends. Winnings and ROI may be open at either end. Each call creates new range
        /// objects, each with its own subscription.
        /// </summary>
        public override void SetModel(PlayersTournametnsFilter model)
        {
            HandsRange = CreateRange(model.HandsRange, isRightInfinityPossible: true);
            VpipRange = CreateRange(model.VpipRange);
            PfrRange = CreateRange(model.PfrRange);
            WonRange = CreateRange(model.WonRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
            RoiRange = CreateRange(model.RoiRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
            TournamentsCountRange = CreateRange(model.TournamentsCountRange, isRightInfinityPossible: true);
        }

        /// <summary>
        /// Fills the given filter in place and returns the same instance. A null model, or a range
        /// property that has not been set, throws a NullReferenceException.
        /// </summary>
        public override PlayersTournametnsFilter GetModel(PlayersTournametnsFilter model)
        {
            model.HandsRange = HandsRange.GetModel();
            model.VpipRange = VpipRange.GetModel();
            model.PfrRange = PfrRange.GetModel();
            model.WonRange = WonRange.GetModel();
            model.RoiRange = RoiRange.GetModel();
            model.TournamentsCountRange = TournamentsCountRange.GetModel();

            return model;
        }

        #region FilterChanged
        /// <summary>
        /// Событие наступает когда пользователь меняет настройки фильтра
        /// </summary>
        public event Action<PlayersTournametnsFilter> FilterChanged;

        /// <summary>
        /// If no handler is attached, the null-conditional call skips GetModel, so no model is
        /// built.
        /// </summary>
        private void OnFilterChanged()
        {
            FilterChanged?.Invoke(GetModel());
        }

        /// <summary>
        /// Reacts to every property change of every range without looking at which one changed.
        /// </summary>
        private void RangeChanged(object sender, PropertyChangedEventArgs e)
        {
            OnFilterChanged();
        }

        #endregion

        #region FilterModel Methods

        #region Range


        /// <summary>
        /// Flags are assigned in the initializer before the handler is added, so these assignments
        /// do not raise FilterChanged.
        /// </summary>
        private RangeViewModel CreateRange(Range range, bool isLeftInfinityPossible = false,
            bool isRightInfinityPossible = false)
        {
            var rangeViewModel = new RangeViewModel(range, null, null)
            {
                IsRightInfinityPossible = isRightInfinityPossible,
                IsLeftInfinityPossible = isLeftInfinityPossible
            };


            // Without this subscription, edits to the range would never reach FilterChanged.
            rangeViewModel.PropertyChanged += RangeChanged;

            return rangeViewModel;
        }

        #endregion

        #endregion

        /// <summary>
        /// Reading this property creates a new RelayCommand around ResetExecute each time.
        /// </summary>
        public ICommand ResetCommand => new RelayCommand(ResetExecute);

        /// <summary>
        /// Loading the empty filter through SetModel raises no FilterChanged by itself, so
        /// listeners are told explicitly, with a separately created empty filter.
        /// </summary>
        public void ResetExecute()
        {
            SetModel(new PlayersTournametnsFilter());
            FilterChanged?.Invoke(new PlayersTournametnsFilter());
        }
    }
}
