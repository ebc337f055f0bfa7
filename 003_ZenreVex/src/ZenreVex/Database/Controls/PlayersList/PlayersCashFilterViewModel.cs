/*
 * Turns a cash-game player filter into eight editable range view models and back, and reports each
 * user edit as a rebuilt filter. SetModel builds every RangeViewModel through CreateRange, which
 * sets which ends may stay open and attaches RangeChanged. After that, any property change on a
 * range reaches FilterChanged with the model produced by GetModel. GetModel copies each range's
 * value back onto a filter object. The range fields start out null and are filled only by SetModel
 * or the public setters, so GetModel needs one of these to have run first.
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
    /// Фильтре для игроков которые играют в кэш
    /// </summary>
    public class PlayersCashFilterViewModel : ViewModelBase<PlayersCashFilter>
    {
        /// <summary>
        /// Each field holds the editor for one statistic. SetModel replaces all eight together, and
        /// a reset does the same.
        /// </summary>
        private RangeViewModel _handsRange;
        private RangeViewModel _vpipRange;
        private RangeViewModel _pfrRange;
        private RangeViewModel _wonRange;
        private RangeViewModel _wonEvRange;
        private RangeViewModel _winRateRange;
        private RangeViewModel _evWinRateRange;
        private RangeViewModel _wonFromHeroRange;

        #region Properties
        /// <summary>
        /// Every setter in this region raises PropertyChanged for itself so that bound controls
        /// switch to the new RangeViewModel when SetModel replaces it. This notice comes from the
        /// filter view model, not from a range, so it does not trigger FilterChanged.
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

        public RangeViewModel WonEvRange
        {
            get
            {
                return _wonEvRange;
            }
            set
            {
                _wonEvRange = value;

                RaisePropertyChanged(nameof(WonEvRange));
            }
        }

        public RangeViewModel WinRateRange
        {
            get
            {
                return _winRateRange;
            }
            set
            {
                _winRateRange = value;

                RaisePropertyChanged(nameof(WinRateRange));
            }
        }

        public RangeViewModel EvWinRateRange
        {
            get
            {
                return _evWinRateRange;
            }
            set
            {
                _evWinRateRange = value;

                RaisePropertyChanged(nameof(EvWinRateRange));
            }
        }

        public RangeViewModel WonFromHeroRange
        {
            get
            {
                return _wonFromHeroRange;
            }
            set
            {
                _wonFromHeroRange = value;

                RaisePropertyChanged(nameof(WonFromHeroRange));
            }
        }
        #endregion

        public PlayersCashFilterViewModel(PlayersCashFilter model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Builds a fresh RangeViewModel for each statistic. Hands may be open only at the top.
        /// VPIP and PFR are closed at both ends. Winnings, EV winnings, both win rates and winnings
        /// from the hero may be open at either end. Each new range gets its own RangeChanged
        /// subscription, so edits to it reach FilterChanged.
        /// </summary>
        public override void SetModel(PlayersCashFilter model)
        {
            HandsRange = CreateRange(model.HandsRange, isRightInfinityPossible: true);
            VpipRange = CreateRange(model.VpipRange);
            PfrRange = CreateRange(model.PfrRange);
            WonRange = CreateRange(model.WonRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
            WonEvRange = CreateRange(model.WonEvRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
            WinRateRange = CreateRange(model.WinRateRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
            EvWinRateRange = CreateRange(model.EvWinRateRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
            WonFromHeroRange = CreateRange(model.WonFromHeroRange, isLeftInfinityPossible: true, isRightInfinityPossible: true);
        }

        /// <summary>
        /// Writes every range back into the filter passed in and returns that same instance, so the
        /// caller's object is changed in place. A null model, or a range property that was never
        /// set, throws a NullReferenceException.
        /// </summary>
        public override PlayersCashFilter GetModel(PlayersCashFilter model)
        {
            model.HandsRange = HandsRange.GetModel();
            model.VpipRange = VpipRange.GetModel();
            model.PfrRange = PfrRange.GetModel();
            model.WonRange = WonRange.GetModel();
            model.WonEvRange = WonEvRange.GetModel();
            model.WinRateRange = WinRateRange.GetModel();
            model.EvWinRateRange = EvWinRateRange.GetModel();
            model.WonFromHeroRange = WonFromHeroRange.GetModel();

            return model;
        }

        #region FilterChanged
        /// <summary>
        /// Событие наступает когда пользователь меняет настройки фильтра
        /// </summary>
        public event Action<PlayersCashFilter> FilterChanged;

        /// <summary>
        /// The null-conditional call skips evaluating GetModel entirely when no handler is
        /// attached, so no model is built unless someone listens.
        /// </summary>
        private void OnFilterChanged()
        {
            FilterChanged?.Invoke(GetModel());
        }

        /// <summary>
        /// Any property change on any range counts as a filter change. The sender and the property
        /// name are ignored, so one user edit that touches several range properties raises
        /// FilterChanged several times.
        /// </summary>
        private void RangeChanged(object sender, PropertyChangedEventArgs e)
        {
            OnFilterChanged();
        }

        #endregion

        #region FilterModel Methods

        #region Range


        /// <summary>
        /// The infinity flags are set in the object initializer before the handler is attached
        /// below, so setting them raises no FilterChanged.
        /// </summary>
        private RangeViewModel CreateRange(Range range, bool isLeftInfinityPossible = false,
            bool isRightInfinityPossible = false)
        {
            var rangeViewModel = new RangeViewModel(range, null, null)
            {
                IsRightInfinityPossible = isRightInfinityPossible,
                IsLeftInfinityPossible = isLeftInfinityPossible
            };


            // This subscription is the only link from a range to FilterChanged. A range built
            // without it would change without the filter reporting anything.
            rangeViewModel.PropertyChanged += RangeChanged;

            return rangeViewModel;
        }

        #endregion

        #endregion

        /// <summary>
        /// Each read of this property wraps ResetExecute in a new RelayCommand.
        /// </summary>
        public ICommand ResetCommand => new RelayCommand(ResetExecute);

        /// <summary>
        /// SetModel only swaps the range objects and raises no FilterChanged itself. The reset is
        /// therefore announced explicitly, with a second freshly created filter rather than the one
        /// just loaded.
        /// </summary>
        public void ResetExecute()
        {
            SetModel(new PlayersCashFilter());
            FilterChanged?.Invoke(new PlayersCashFilter());
        }
    }
}
