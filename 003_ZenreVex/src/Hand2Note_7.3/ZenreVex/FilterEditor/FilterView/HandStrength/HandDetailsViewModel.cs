/*
 * Edits a hand filter whose settings live in a dictionary keyed by HandOptionParameters. SetModel
 * turns that dictionary into range view models for big blind, ante, chipsum and players in hand,
 * boolean flags read from key presence, and a positions dialog. GetModel writes them back, storing
 * only values that differ from their defaults. Property changes on this object and on its child
 * view models call UpdateIsDefault, which rebuilds the dictionary and sets IsDefault when it comes
 * out empty, raising IsDefaultChanged only on a real change.
 */
using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.FilterEditor
{
    public class HandDetailsViewModel : ViewModelBase<Dictionary<HandOptionParameters, double>>
    {
        /// <summary>
        /// While true, UpdateIsDefault returns at once. SetModel holds it true around its bulk
        /// assignments so the setters do not rebuild the model from a half-loaded state.
        /// </summary>
        private bool _isDefaultSetting;
        private RangeViewModel _bigBlindSizeRange;
        private bool _isHeroOnBB;
        private bool _isHeroOnSB;
        private bool _isHeroOnSb_or_BB;
        private RangeViewModel _chipsumRange;
        private RangeViewModel _anteRange;
        private RangeViewModel _playersInHandRange;
        private bool _isZoom;
        private bool _isFishOnSB;
        private bool _isFishOnBB;
        private bool _isFishOnSB_or_BB;
        private bool _isRegsOnBlinds;
        private bool _somebodyPostedBlindsOutOfQueue;
        private PositionsDialogViewModel _playersPosition;
        private bool _isDefault;

        /// <summary>
        /// Raised from the IsDefault setter only when the value actually flips, unlike
        /// PropertyChanged, which fires on every assignment.
        /// </summary>
        public event Action IsDefaultChanged = delegate { };

        public HandDetailsViewModel(Dictionary<HandOptionParameters, double> model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            // Any property change on this object recomputes the default state, including a change
            // to IsDefault itself; the equality check in UpdateIsDefault keeps this from looping.
            PropertyChanged += (a,b)=>UpdateIsDefault();
        }

        public override void SetModel(Dictionary<HandOptionParameters, double> model)
        {
            _isDefaultSetting = true;

            BigBlindSizeRange = GetRangeFromModel(HandOptionParameters.BBLeft, HandOptionParameters.BBRight, model);
            AnteRange = GetRangeFromModel(HandOptionParameters.AnteLeft, HandOptionParameters.AnteRight, model);
            ChipsumRange = GetRangeFromModel(HandOptionParameters.ChipsumLeft,
                HandOptionParameters.ChipsumRight, model);
            // Players in hand defaults to 2..10 rather than zero to infinity, so a missing key
            // reads as 2 or 10 and only other bounds are written back.
            PlayersInHandRange = GetRangeFromModel(HandOptionParameters.PlayersInHandLeft,
                HandOptionParameters.PlayersInHandRight, model, new Range(2, 10));
            PlayersInHandRange.IsRightInfinityPossible = false;

            // Each flag is true when its key exists and the stored value is not read; GetModel
            // writes 1 for every true flag.
            IsZoom = model.ContainsKey(HandOptionParameters.IsZoom);
            IsHeroOnBB = model.ContainsKey(HandOptionParameters.HeroOnBb);
            IsHeroOnSB = model.ContainsKey(HandOptionParameters.HeroOnSB);
            IsHeroOnBBOrSb = model.ContainsKey(HandOptionParameters.HeroOnSBOrBB);

            IsFishOnSb = model.ContainsKey(HandOptionParameters.FishOnSB);
            IsFishOnBb = model.ContainsKey(HandOptionParameters.FishOnBB);
            IsFishOnBBorSB = model.ContainsKey(HandOptionParameters.FishOnSBorBB);

            IsRegsOnBlinds = model.ContainsKey(HandOptionParameters.RegsOnBlinds);

            SomebodyPostedBlindsOutOfQueue =
                model.ContainsKey(HandOptionParameters.SomebodyPostedBlindsOutOfQueue);


            // The stored double is cast through int to the Positions flags. Without a key, all ten
            // positions are selected, which GetModel treats the same as no filter.
            PlayersPosition = model.ContainsKey(HandOptionParameters.PlayersPosition)
                ? new PositionsDialogViewModel((Positions)(int)model[HandOptionParameters.PlayersPosition])
                : new PositionsDialogViewModel(Positions.UTG |
                                               Positions.UTG1 |
                                               Positions.UTG2 |
                                               Positions.MP |
                                               Positions.MP1 |
                                               Positions.MP2 |
                                               Positions.CO |
                                               Positions.BTN |
                                               Positions.SB |
                                               Positions.BB);
            // A new dialog is built on each SetModel call, so its change handler is attached here
            // rather than in the constructor.
            PlayersPosition.PropertyChanged += (a,b)=>UpdateIsDefault();
            // The flag is cleared before the single recompute below, so the fully loaded state is
            // evaluated once as a whole.
            _isDefaultSetting = false;


            UpdateIsDefault();
        }

        public override Dictionary<HandOptionParameters, double> GetModel(Dictionary<HandOptionParameters, double> model)
        {
            // The caller's dictionary is emptied and refilled, so any key not set below is
            // dropped, and the same instance is returned.
            model.Clear();

            AddToModelDifferentFromDefault(HandOptionParameters.BBLeft, HandOptionParameters.BBRight, BigBlindSizeRange, model);
            AddToModelDifferentFromDefault(HandOptionParameters.AnteLeft, HandOptionParameters.AnteRight, AnteRange, model);
            AddToModelDifferentFromDefault(HandOptionParameters.ChipsumLeft, HandOptionParameters.ChipsumRight, ChipsumRange, model);
            AddToModelDifferentFromDefault(HandOptionParameters.PlayersInHandLeft, HandOptionParameters.PlayersInHandRight, PlayersInHandRange, model);

            // Dictionary.Add would throw on a duplicate key. That cannot happen here, because the
            // dictionary was just cleared and each key is added at most once.
            if (IsZoom) model.Add(HandOptionParameters.IsZoom, 1);

            if (IsHeroOnBB) model.Add(HandOptionParameters.HeroOnBb, 1);
            if (IsHeroOnSB) model.Add(HandOptionParameters.HeroOnSB, 1);
            if (IsHeroOnBBOrSb) model.Add(HandOptionParameters.HeroOnSBOrBB, 1);

            if (IsFishOnBb) model.Add(HandOptionParameters.FishOnBB, 1);
            if (IsFishOnSb) model.Add(HandOptionParameters.FishOnSB, 1);
            if (IsFishOnBBorSB) model.Add(HandOptionParameters.FishOnSBorBB, 1);

            if (IsRegsOnBlinds) model.Add(HandOptionParameters.RegsOnBlinds, 1);

            if (SomebodyPostedBlindsOutOfQueue) model.Add(HandOptionParameters.SomebodyPostedBlindsOutOfQueue, 1);

            // A missing dialog yields 0, which stores nothing, just like the full set of ten
            // positions. For example, UTG|BTN matches neither case, so its int value is saved
            // under PlayersPosition.
            var positions = PlayersPosition?.GetModel() ?? (Positions)0;
            switch (positions)
            {
                    case 0:
                case Positions.UTG | Positions.UTG1 | Positions.UTG2 |
                     Positions.MP | Positions.MP1 | Positions.MP2 |
                     Positions.CO | Positions.BTN |
                     Positions.SB | Positions.BB:
                    break;
                default:
                    model.Add(HandOptionParameters.PlayersPosition, (int)positions);
                    break;
            }

            return model;
        }

        /// <summary>
        /// Builds a range view model from two bound keys, taking each absent bound from the default
        /// range (zero to infinity unless one is given), and hooks its changes to UpdateIsDefault.
        /// For example, if only BBLeft=5 is stored, the range is 5 to the default's right bound.
        /// </summary>
        private RangeViewModel GetRangeFromModel(HandOptionParameters leftParam, HandOptionParameters rightParam,
                                                 Dictionary<HandOptionParameters, double> pars, Range defaultRange = null)
        {
            defaultRange = defaultRange ?? Range.ZeroToInfInstance;
            var left = 0.0;
            if (!pars.TryGetValue(leftParam, out left))
                left = defaultRange.Left;

            var right = 0.0;
            if (!pars.TryGetValue(rightParam, out right))
                right = defaultRange.Right;

            var res = new RangeViewModel(new Range(left, right), defaultRange);
            res.PropertyChanged += (a,b)=>UpdateIsDefault();
            return res;
        }

        /// <summary>
        /// Writes each bound only when it is not almost equal to the matching default bound. For
        /// example, players in hand 2..6 against the default 2..10 adds only PlayersInHandRight =
        /// 6, and an untouched range adds nothing.
        /// </summary>
        private void AddToModelDifferentFromDefault(HandOptionParameters leftParam, HandOptionParameters rightParam, RangeViewModel vm, Dictionary<HandOptionParameters, double> pars)
        {
            if (!vm.Left.IsAlmostEqual(vm.DefaultValue.Left))
                pars.Add(leftParam, vm.Left);

            if (!vm.Right.IsAlmostEqual(vm.DefaultValue.Right))
                pars.Add(rightParam, vm.Right);
        }

        public RangeViewModel BigBlindSizeRange
        {
            get { return _bigBlindSizeRange; }

            set
            {
                _bigBlindSizeRange = value;
                RaisePropertyChanged("BigBlindSizeRange");
            }
        }
        public bool IsHeroOnBB
        {
            get { return _isHeroOnBB; }

            set
            {
                _isHeroOnBB = value;
                RaisePropertyChanged("IsHeroOnBB");
            }
        }
        public bool IsHeroOnSB
        {
            get { return _isHeroOnSB; }

            set
            {
                _isHeroOnSB = value;
                RaisePropertyChanged("IsHeroOnSB");
            }
        }
        public bool IsHeroOnBBOrSb
        {
            get { return _isHeroOnSb_or_BB; }

            set
            {
                _isHeroOnSb_or_BB = value;
                RaisePropertyChanged("IsHeroOnBBOrSb");
            }
        }
        public RangeViewModel ChipsumRange
        {
            get { return _chipsumRange; }

            set
            {
                _chipsumRange = value;
                RaisePropertyChanged("ChipsumRange");
            }
        }
        public RangeViewModel AnteRange
        {
            get { return _anteRange; }

            set
            {
                _anteRange = value;
                RaisePropertyChanged("AnteRange");
            }
        }
        public RangeViewModel PlayersInHandRange
        {
            get { return _playersInHandRange; }

            set
            {
                _playersInHandRange = value;
                RaisePropertyChanged("PlayersInHandRange");
            }
        }
        public bool IsZoom
        {
            get { return _isZoom; }

            set
            {
                _isZoom = value;
                RaisePropertyChanged("IsZoom");
            }
        }
        public bool IsFishOnSb
        {
            get { return _isFishOnSB; }

            set
            {
                _isFishOnSB = value;
                RaisePropertyChanged("IsFishOnSb");
            }
        }
        public bool IsFishOnBb
        {
            get { return _isFishOnBB; }

            set
            {
                _isFishOnBB = value;
                RaisePropertyChanged("IsFishOnBb");
            }
        }
        public bool IsFishOnBBorSB
        {
            get { return _isFishOnSB_or_BB; }

            set
            {
                _isFishOnSB_or_BB = value;
                RaisePropertyChanged("IsFishOnBBorSB");
            }
        }
        public bool IsRegsOnBlinds
        {
            get { return _isRegsOnBlinds; }

            set
            {
                _isRegsOnBlinds = value;
                RaisePropertyChanged("IsRegsOnBlinds");
            }
        }
        public bool SomebodyPostedBlindsOutOfQueue
        {
            get { return _somebodyPostedBlindsOutOfQueue; }

            set
            {
                _somebodyPostedBlindsOutOfQueue = value;
                RaisePropertyChanged("SomebodyPostedBlindsOutOfQueue");
            }
        }

        public PositionsDialogViewModel PlayersPosition
        {
            get { return _playersPosition; }

            set
            {
                _playersPosition = value;
                RaisePropertyChanged("PlayersPosition");
            }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                var changed = _isDefault != value;
                _isDefault = value;
                if (changed) IsDefaultChanged();
                RaisePropertyChanged("IsDefault");
            }
        }

        /// <summary>
        /// Decides whether the filter is at its default by building the dictionary through
        /// GetModel() and checking for zero entries. It does nothing while SetModel is loading.
        /// </summary>
        public void UpdateIsDefault()
        {
            if (_isDefaultSetting)
                return;

            var newValue = GetModel().Count == 0;
            // Returning early when the value is unchanged avoids raising PropertyChanged again,
            // which would call back here through the constructor's handler.
            if (IsDefault == newValue) return;

            IsDefault = newValue;
        }
    }
}
