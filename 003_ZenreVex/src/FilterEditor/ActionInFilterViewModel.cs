/*
 * Edits one action condition of a filter by copying an ActionInFilter into bindable properties and
 * writing them back. SetModel reads flags as the presence of parameter keys in model.Pars, and
 * reads ranges as left/right key pairs that fall back to defaults. GetModel clears the parameters
 * and adds back only set flags and range ends that differ from their defaults, so a condition left
 * at its defaults stores nothing. Edits to Positions, to any range created here, or to the stat
 * range list trigger UpdateIsDefault, which rebuilds the model to refresh IsDefault. Selection
 * changes are published through the shared event aggregator.
 */
using Common;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.FilterEditor
{
    public partial class ActionInFilterViewModel : ViewModelBase<ActionInFilter>, ISelectable
    {
        #region Actions
        /// <summary>
        /// True only while SetModel runs. UpdateIsDefault checks it so GetModel is not called while
        /// Positions, StatRanges or the range view models are still unassigned or half-built.
        /// </summary>
        private bool m_init;
        private FilterActionTypes m_filterActionType;
        private bool m_isHerosAction;
        #endregion

        private bool m_isSelected;
        /// <summary>
        /// Cached result of GetModel().IsDefault(), refreshed by UpdateIsDefault and exposed
        /// through IsDefault for binding.
        /// </summary>
        private bool m_isDefault;
        private PositionsDialogViewModel m_positions;
        private bool m_isStatRangesAppliedToLeftVillains;
        private ListViewModel<FilterStatRange, FilterStatRangeViewModel> m_statRanges;

        private bool m_isFirstNonFoldActionOnStreet;
        private bool m_isLastNonFoldActionOnStreet;
        private bool m_isFirstPlayersActionOnStreet;
        private bool m_isLastPlayersActionOnStreet;

        private bool m_isInPositionToEveryone;
        private bool m_isOutOfPositionToEveryone;

        /// <summary>
        /// Each InBB/InM pair picks which key pair one range is read from and written to. SetModel
        /// sets the pair so exactly one of the two is true.
        /// </summary>
        private bool m_isStacksizeInBB;
        private bool m_isStacksizeInM;
        private RangeViewModel m_stacksizeRange;
        private RangeViewModel m_stacksizeToInitialPotRange;

        private bool m_isEffStackOnFirstActionInBB;
        private bool m_isInitialEffStacksizeInM;
        private RangeViewModel m_effStackOnFirstActionRange;

        private bool m_isEffStackOnFirstActionAmongVpipedInBB;
        private bool m_isEffStackOnFirstActionAmongVpipedInM;
        private RangeViewModel m_effStacksizeAmonthVpipedRange;

        private RangeViewModel m_effStacksizeToPotRange;
        private RangeViewModel m_effStacksizeToPrevVillActionRange;
        private RangeViewModel m_effStacksizeToInitialPotRange;

        private bool m_isBetSizeInBB;
        private bool m_isBetSizeInM;
        private RangeViewModel m_betSizeRange;
        private RangeViewModel m_betSizeToPotRange;
        private RangeViewModel m_betSizeToInitialPotOnStreetRange;
        private RangeViewModel m_betSizeToPrevVillActionRange;
        private RangeViewModel m_betSizeToEffStackRange;

        private bool m_excludeAllIn;
        private bool m_onlyAllin;

        private bool m_isHero;
        private bool m_isNotHero;
        private bool m_isHeroInHand;
        private bool m_isReg;
        private bool m_isFish;
        private bool m_isFishOrAtLeastOneRegLeft;
        private RangeViewModel m_potBeforeActionRange;
        private int m_playerId;
        private bool m_isFirstRaiseOnStreet;
        private bool m_isInPositionToPlayersVpiped;
        private bool m_isOutOfPositionToPlayersVpiped;
        /// <summary>
        /// List of player ids offered for PlayerId. SetModel replaces it with a new list of 0
        /// through 5 on each call.
        /// </summary>
        private List<int> m_availablePlayerIds;

        public override void SetModel(ActionInFilter model)
        {
            #region Actions
            // Raised before any property is assigned. Subscriptions made below can then fire
            // without UpdateIsDefault reaching GetModel on null members.
            m_init = true;
            // One enum value is built from both Type and IsPlayersAction. GetModel splits it back,
            // taking Type from FilterActionType and IsPlayersAction from IsHerosAction.
            FilterActionType = FilterActionTypesHelper.GetType(model.Type, model.IsPlayersAction);
            IsHerosAction = model.IsPlayersAction;
            Positions = new PositionsDialogViewModel(model.Positions);
            // Changes inside the positions dialog re-run UpdateIsDefault. Assigning Positions
            // itself does not.
            Positions.PropertyChanged += OnPropertyChangedHandler;
            #endregion

            #region Player Ranges
            // Each FilterStatRange in the model is wrapped by the factory lambda. The list's Items
            // collection is watched only after the rest of the model is loaded.
            StatRanges = new ListViewModel<FilterStatRange, FilterStatRangeViewModel>(model.StatRanges, null, x => new FilterStatRangeViewModel(x, true, null));
            IsStatRangesAppliedToLeftVillains = model.IsStatRangesAppliedToLeftVillains;
            PlayerId = model.PlayerId;
            // Six fixed ids. A PlayerId from the model outside 0 to 5 is still kept as is.
            AvailablePlayerIds = new List<int> { 0, 1, 2, 3, 4, 5 };
            #endregion

            #region NonFold actions

            // Boolean conditions are stored as keys whose presence alone means true. ContainsKey
            // ignores the stored value, although GetModel writes 1.
            IsFirstNonFoldActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsFirstNonFoldActionOnStreet);
            IsLastNonFoldActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsLastNonFoldActionOnStreet);
            IsFirstPlayersActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsFirstPlayersActionOnStreet);
            IsLastPlayersActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsLastPlayersActionOnStreet);
            IsFirstRaiseOnStreet = model.Pars.ContainsKey(ActionParameters.IsFirstRaiseOnStreet);
            IsInPositionToEveryone = model.Pars.ContainsKey(ActionParameters.IsInPositionToEveryone);
            IsOutOfPositionToEveryone = model.Pars.ContainsKey(ActionParameters.IsOutOfPositionToEveryone);
            IsInPositionToPlayersVpiped = model.Pars.ContainsKey(ActionParameters.IsInPositionPostflopToAllVpiped);
            IsOutOfPositionToPlayersVpiped = model.Pars.ContainsKey(ActionParameters.IsOutOfPositionPostflopToAllVpiped);

            #endregion

            #region Bet Size Conditions

            // M is chosen if either M key exists; otherwise BB, even when no bet size key is
            // present. Example: Pars holds only AmountInMRight = 20, so IsBetSizeInM is true and
            // BetSizeRange is read from the M keys with its left end taken from the default.
            IsBetSizeInM = model.Pars.ContainsKey(ActionParameters.AmountInMLeft) || model.Pars.ContainsKey(ActionParameters.AmountInMRight);
            // Keeps the two unit flags opposite on load. Later edits through the setters do not
            // enforce this.
            IsBetSizeInBB = !IsBetSizeInM;

            if (IsBetSizeInBB)
            {
                BetSizeRange = CreateRangeViewModel(model, ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight);
            }
            else
            {
                BetSizeRange = CreateRangeViewModel(model, ActionParameters.AmountInMLeft, ActionParameters.AmountInMRight);
            }
            BetSizeToPotRange = CreateRangeViewModel(model, ActionParameters.AmountToPotLeft, ActionParameters.AmountToPotRight);
            BetSizeToInitialPotOnStreetRange = CreateRangeViewModel(model, ActionParameters.AmountToInitialPotLeft, ActionParameters.AmountToInitialPotRight);
            // Bet size to effective stack has its own default of 0 to 1 instead of the shared
            // zero-to-infinity default. Example: with only BetSizeToEffStackLeft = 0.3 stored, the
            // range loads as 0.3 to 1. GetModel then writes back only the left key, because 1
            // matches the default.
            BetSizeToEffStackRange = CreateRangeViewModel(model, ActionParameters.BetSizeToEffStackLeft, ActionParameters.BetSizeToEffStackRight, new Range(0f, 1f));
            // Set on this one instance after creation, so it does not affect the other ranges
            // built by CreateRangeViewModel.
            BetSizeToEffStackRange.IsRightInfinityPossible = false;
            BetSizeToPrevVillActionRange = CreateRangeViewModel(model, ActionParameters.AmountToPrevActionLeft, ActionParameters.AmountToPrevActionRight);
            #endregion

            #region Stacksize Conditions

            // Same unit rule as bet size: either M key present selects M, and anything else
            // selects BB.
            IsStacksizeInM = model.Pars.ContainsKey(ActionParameters.StacksizeInMLeft) || model.Pars.ContainsKey(ActionParameters.StacksizeInMRight);
            IsStacksizeInBB = !IsStacksizeInM;

            if (IsStacksizeInBB)
            {
                StacksizeRange = CreateRangeViewModel(model, ActionParameters.StacksizeInBBLeft, ActionParameters.StacksizeInBBRight);
            }
            else
            {
                StacksizeRange = CreateRangeViewModel(model, ActionParameters.StacksizeInMLeft, ActionParameters.StacksizeInMRight);
            }

            StacksizeToInitialPotRange = CreateRangeViewModel(model, ActionParameters.StacksizeToInitPotLeft, ActionParameters.StacksizeToInitPotRight);

            #endregion

            #region Eff Stacksize Conditions
            // The effective stack unit is decided separately from the plain stack unit, so a model
            // can mix BB and M across these groups.
            IsEffStacksizeInM = model.Pars.ContainsKey(ActionParameters.EffStacksizeInMLeft) || model.Pars.ContainsKey(ActionParameters.EffStacksizeInMRight);
            IsEffStacksizeInBB = !IsEffStacksizeInM;

            if (IsEffStacksizeInBB)
            {
                EffStacksizeRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeInBBLeft, ActionParameters.EffStacksizeInBBRight);
            }
            else
            {
                EffStacksizeRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeInMLeft, ActionParameters.EffStacksizeInMRight);
            }

            EffStacksizeToPotRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeToPotLeft, ActionParameters.EffStacksizeToPotRight);
            EffStacksizeToPrevVillActionRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeToPrevActionLeft, ActionParameters.EffStacksizeToPrevActionRight);
            #endregion

            #region Eff Stacksizes Among Vpiped Players

            // Loaded with the shared default and written back with the same key pair in GetModel.
            EffStacksizeToInitialPotRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeToInitPotLeft, ActionParameters.EffStacksizeToInitPotRight);

            #region InM / InBB

            // The effective stack among vpiped players has its own unit choice, decided by the
            // presence of either of its two M keys.
            IsEffStacksizeAmongVpipedInM = model.Pars.ContainsKey(ActionParameters.EffStacksizeAmongVpipedInMLeft) || model.Pars.ContainsKey(ActionParameters.EffStacksizeAmongVpipedInMRight);
            IsEffStacksizeAmongVpipedInBB = !IsEffStacksizeAmongVpipedInM;

            if (IsEffStacksizeAmongVpipedInBB)
            {
                EffStacksizeAmonthVpipedRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeAmongVpipedInBBLeft, ActionParameters.EffStacksizeAmongVpipedInBBRight);
            }
            else
            {
                EffStacksizeAmonthVpipedRange = CreateRangeViewModel(model, ActionParameters.EffStacksizeAmongVpipedInMLeft, ActionParameters.EffStacksizeAmongVpipedInMRight);
            }

            #endregion

            #endregion

            #region Additional

            OnlyAllin = model.Pars.ContainsKey(ActionParameters.OnlyAllin);
            ExcludeAllIn = model.Pars.ContainsKey(ActionParameters.ExcludeAllin);
            IsReg = model.Pars.ContainsKey(ActionParameters.IsReg);
            IsFish = model.Pars.ContainsKey(ActionParameters.IsFish);
            // The property name and the parameter key differ. GetModel maps them the same way, so
            // a load and save round trip keeps this flag.
            IsFishOrAtLeastOneRegLeft = model.Pars.ContainsKey(ActionParameters.IsFishOrAtLeast2RegsLeft);
            IsHero = model.Pars.ContainsKey(ActionParameters.IsHeroByNickname);
            IsNotHero = model.Pars.ContainsKey(ActionParameters.IsNotHeroByNickname);
            IsHeroInHand = model.Pars.ContainsKey(ActionParameters.IsHeroLeftInHand);
            PotBeforeActionRange = CreateRangeViewModel(model, ActionParameters.PotBeforeActionLeft, ActionParameters.PotBeforeActionRight);
            #endregion

            // Subscribed only after StatRanges holds its final list. Adding or removing a stat
            // range then re-evaluates IsDefault.
            StatRanges.Items.CollectionChanged += OnStatRangesChanged;

            // Cleared before the first evaluation so UpdateIsDefault actually runs and sets
            // IsDefault for the loaded state.
            m_init = false;
            UpdateIsDefault();
        }

        /// <summary>
        /// Writes the current state into the given model and returns it. The parameter dictionary
        /// is rebuilt from scratch, so any key this class does not handle is dropped.
        /// </summary>
        public override ActionInFilter GetModel(ActionInFilter model)
        {
            #region Action

            // Reverse of the mapping in SetModel: the combined enum is turned back into the stored
            // action type.
            model.Type = FilterActionTypesHelper.GetActionType(FilterActionType);
            model.IsPlayersAction = IsHerosAction;
            // Positions and StatRanges are each converted by their own view model's GetModel.
            model.Positions = Positions.GetModel();

            model.StatRanges = StatRanges.GetModel();
            model.IsStatRangesAppliedToLeftVillains = IsStatRangesAppliedToLeftVillains;

            model.PlayerId = PlayerId;

            // Clearing first means every key below is added at most once per call, and conditions
            // switched off disappear instead of lingering.
            model.Pars.Clear();

            #region NonFold actions

            // Each AddPar(bool, key) adds the key with value 1 only when the flag is true. False
            // flags leave no trace, which matches the ContainsKey checks in SetModel.
            AddPar(IsFirstNonFoldActionOnStreet, ActionParameters.IsFirstNonFoldActionOnStreet);
            AddPar(IsLastNonFoldActionOnStreet, ActionParameters.IsLastNonFoldActionOnStreet);
            AddPar(IsFirstPlayersActionOnStreet, ActionParameters.IsFirstPlayersActionOnStreet);
            AddPar(IsLastPlayersActionOnStreet, ActionParameters.IsLastPlayersActionOnStreet);
            AddPar(IsFirstRaiseOnStreet, ActionParameters.IsFirstRaiseOnStreet);
            AddPar(IsInPositionToEveryone, ActionParameters.IsInPositionToEveryone);
            AddPar(IsOutOfPositionToEveryone, ActionParameters.IsOutOfPositionToEveryone);
            AddPar(IsInPositionToPlayersVpiped, ActionParameters.IsInPositionPostflopToAllVpiped);
            AddPar(IsOutOfPositionToPlayersVpiped, ActionParameters.IsOutOfPositionPostflopToAllVpiped);
            #endregion

            #region Bet Size Conditions


            // Only the key pair for the selected unit is written. The other unit's keys stay
            // absent, which is what lets SetModel recover the unit on the next load.
            if (IsBetSizeInBB)
            {
                AddPar(BetSizeRange, ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight);
            }
            else
            {
                AddPar(BetSizeRange, ActionParameters.AmountInMLeft, ActionParameters.AmountInMRight);
            }

            AddPar(BetSizeToPotRange, ActionParameters.AmountToPotLeft, ActionParameters.AmountToPotRight);
            AddPar(BetSizeToEffStackRange, ActionParameters.BetSizeToEffStackLeft, ActionParameters.BetSizeToEffStackRight);
            AddPar(BetSizeToInitialPotOnStreetRange, ActionParameters.AmountToInitialPotLeft, ActionParameters.AmountToInitialPotRight);
            AddPar(BetSizeToPrevVillActionRange, ActionParameters.AmountToPrevActionLeft, ActionParameters.AmountToPrevActionRight);
            #endregion

            #region Stacksize Conditions

            // Same unit rule as bet size, applied to the plain stacksize range.
            if (IsStacksizeInBB)
            {
                AddPar(StacksizeRange, ActionParameters.StacksizeInBBLeft, ActionParameters.StacksizeInBBRight);
            }
            else
            {
                AddPar(StacksizeRange, ActionParameters.StacksizeInMLeft, ActionParameters.StacksizeInMRight);
            }

            AddPar(StacksizeToInitialPotRange, ActionParameters.StacksizeToInitPotLeft, ActionParameters.StacksizeToInitPotRight);

            #endregion

            #region Eff Stacksize Conditions

            // The effective stack range and the among-vpiped range are written under their own
            // unit flags, each independent of the other.
            if (IsEffStacksizeInBB)
            {
                AddPar(EffStacksizeRange, ActionParameters.EffStacksizeInBBLeft, ActionParameters.EffStacksizeInBBRight);
            }
            else
            {
                AddPar(EffStacksizeRange, ActionParameters.EffStacksizeInMLeft, ActionParameters.EffStacksizeInMRight);
            }

            if (IsEffStacksizeAmongVpipedInBB)
            {
                AddPar(EffStacksizeAmonthVpipedRange, ActionParameters.EffStacksizeAmongVpipedInBBLeft, ActionParameters.EffStacksizeAmongVpipedInBBRight);
            }
            else
            {
                AddPar(EffStacksizeAmonthVpipedRange, ActionParameters.EffStacksizeAmongVpipedInMLeft, ActionParameters.EffStacksizeAmongVpipedInMRight);
            }

            AddPar(EffStacksizeToPotRange, ActionParameters.EffStacksizeToPotLeft, ActionParameters.EffStacksizeToPotRight);
            AddPar(EffStacksizeToPrevVillActionRange, ActionParameters.EffStacksizeToPrevActionLeft, ActionParameters.EffStacksizeToPrevActionRight);

            AddPar(EffStacksizeToInitialPotRange, ActionParameters.EffStacksizeToInitPotLeft, ActionParameters.EffStacksizeToInitPotRight);
            #endregion

            #region Additional

            // Order of these additions does not matter for reading back, since SetModel looks keys
            // up by name.
            AddPar(OnlyAllin, ActionParameters.OnlyAllin);
            AddPar(ExcludeAllIn, ActionParameters.ExcludeAllin);
            AddPar(IsFish, ActionParameters.IsFish);
            AddPar(IsReg, ActionParameters.IsReg);
            AddPar(IsFishOrAtLeastOneRegLeft, ActionParameters.IsFishOrAtLeast2RegsLeft);
            AddPar(IsHero, ActionParameters.IsHeroByNickname);
            AddPar(IsNotHero, ActionParameters.IsNotHeroByNickname);
            AddPar(IsHeroInHand, ActionParameters.IsHeroLeftInHand);
            // The pot-before-action range uses the shared zero-to-infinity default, so only ends
            // moved away from it are stored.
            AddPar(PotBeforeActionRange, ActionParameters.PotBeforeActionLeft, ActionParameters.PotBeforeActionRight);

            #endregion

            #endregion

            return model;
        }

        /// <summary>
        /// Compares each end to the range's own DefaultValue and writes only ends that differ by
        /// more than 0.000001. Example: with the default zero-to-infinity range, a left end of 2.5
        /// adds the left key as 2.5, while an unchanged right end adds nothing. A left end of
        /// 0.0000005 is treated as default and reloads as the default left value.
        /// </summary>
        private void AddPar(RangeViewModel range, ActionParameters parameterLeft, ActionParameters parameterRight)
        {
            if (range.Left.IsAlmostEqual(range.DefaultValue.Left, 0.000001) == false)
            {
                // Writes into Model.Pars, the model held by this view model.
                Model.Pars.Add(parameterLeft, range.Left);
            }

            if (range.Right.IsAlmostEqual(range.DefaultValue.Right, 0.000001) == false)
            {
                Model.Pars.Add(parameterRight, range.Right);
            }
        }

        /// <summary>
        /// Flag conditions carry no value of their own; 1 is written only so the key exists.
        /// </summary>
        private void AddPar(bool value, ActionParameters parameter)
        {
            if (value)
            {
                Model.Pars.Add(parameter, 1);
            }
        }

        #region Actions

        /// <summary>
        /// Plain accessor: raises no PropertyChanged and does not trigger UpdateIsDefault.
        /// </summary>
        public FilterActionTypes FilterActionType
        {
            get { return m_filterActionType; }
            set { m_filterActionType = value; }
        }
        /// <summary>
        /// Like FilterActionType, changes here raise no notification.
        /// </summary>
        public bool IsHerosAction
        {
            get { return m_isHerosAction; }
            set { m_isHerosAction = value; }
        }

        #endregion


        /// <summary>
        /// PropertyChanged is raised on every set, but the selected and unselected events are
        /// published only when the value actually changes. Setting true twice therefore publishes
        /// once.
        /// </summary>
        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                bool isChanged = m_isSelected != value;
                m_isSelected = value;

                RaisePropertyChanged("IsSelected");

                if (isChanged && value)
                {
                    // Sends this instance so listeners can tell which action was selected.
                    global::Common.Workflow.EventAggregator.GetEvent<ActionInFilterSelected>().Publish(this);
                }

                if (isChanged && !value)
                {
                    global::Common.Workflow.EventAggregator.GetEvent<ActionInFilterUnselected>().Publish(this);
                }
            }
        }

        /// <summary>
        /// Set by UpdateIsDefault. Raising PropertyChanged here does not reach
        /// OnPropertyChangedHandler, because the handler is attached to Positions and the ranges,
        /// not to this object.
        /// </summary>
        public bool IsDefault
        {
            get { return m_isDefault; }
            set
            {
                m_isDefault = value;
                RaisePropertyChanged(nameof(IsDefault));
            }
        }

        #region Player Ranges
        /// <summary>
        /// The setter does not move the PropertyChanged subscription. SetModel attaches the handler
        /// itself after assigning the new instance.
        /// </summary>
        public PositionsDialogViewModel Positions
        {
            get { return m_positions; }
            set
            {
                m_positions = value;
                RaisePropertyChanged(nameof(Positions));
            }
        }
        public bool IsStatRangesAppliedToLeftVillains
        {
            get { return m_isStatRangesAppliedToLeftVillains; }
            set
            {
                m_isStatRangesAppliedToLeftVillains = value;
                RaisePropertyChanged(nameof(IsStatRangesAppliedToLeftVillains));
            }
        }

        /// <summary>
        /// Like Positions, replacing the list does not subscribe OnStatRangesChanged. SetModel does
        /// that after the whole load.
        /// </summary>
        public ListViewModel<FilterStatRange, FilterStatRangeViewModel> StatRanges
        {
            get { return m_statRanges; }
            set
            {
                m_statRanges = value;
                RaisePropertyChanged(nameof(StatRanges));
            }
        }
        #endregion

        #region NonFold

        /// <summary>
        /// Boolean condition setters only raise PropertyChanged. Toggling them does not call
        /// UpdateIsDefault, so IsDefault updates on the next range, position or stat range change.
        /// </summary>
        public bool IsFirstNonFoldActionOnStreet
        {
            get { return m_isFirstNonFoldActionOnStreet; }
            set
            {
                m_isFirstNonFoldActionOnStreet = value;
                RaisePropertyChanged(nameof(IsFirstNonFoldActionOnStreet));
            }
        }

        public bool IsLastNonFoldActionOnStreet
        {
            get { return m_isLastNonFoldActionOnStreet; }
            set
            {
                m_isLastNonFoldActionOnStreet = value;
                RaisePropertyChanged(nameof(IsLastNonFoldActionOnStreet));
            }
        }

        public bool IsFirstPlayersActionOnStreet
        {
            get { return m_isFirstPlayersActionOnStreet; }
            set
            {
                m_isFirstPlayersActionOnStreet = value;
                RaisePropertyChanged(nameof(IsFirstPlayersActionOnStreet));
            }
        }

        public bool IsLastPlayersActionOnStreet
        {
            get { return m_isLastPlayersActionOnStreet; }
            set
            {
                m_isLastPlayersActionOnStreet = value;
                RaisePropertyChanged(nameof(IsLastPlayersActionOnStreet));
            }
        }

        public bool IsInPositionToEveryone
        {
            get { return m_isInPositionToEveryone; }
            set
            {
                m_isInPositionToEveryone = value;
                RaisePropertyChanged(nameof(IsInPositionToEveryone));
            }
        }

        public bool IsOutOfPositionToEveryone
        {
            get { return m_isOutOfPositionToEveryone; }
            set
            {
                m_isOutOfPositionToEveryone = value;
                RaisePropertyChanged(nameof(IsOutOfPositionToEveryone));
            }
        }

        #endregion

        #region Stacksize Conditions

        /// <summary>
        /// GetModel reads only this flag when choosing keys, so IsStacksizeInM matters only as the
        /// load-time result and for binding.
        /// </summary>
        public bool IsStacksizeInBB
        {
            get { return m_isStacksizeInBB; }
            set
            {
                m_isStacksizeInBB = value;
                RaisePropertyChanged(nameof(IsStacksizeInBB));
            }
        }

        public bool IsStacksizeInM
        {
            get { return m_isStacksizeInM; }
            set
            {
                m_isStacksizeInM = value;
                RaisePropertyChanged(nameof(IsStacksizeInM));
            }
        }

        /// <summary>
        /// SetModel builds it from the BB or M keys according to the unit. Switching the unit later
        /// reuses the same values under the other key pair.
        /// </summary>
        public RangeViewModel StacksizeRange
        {
            get { return m_stacksizeRange; }
            set
            {
                m_stacksizeRange = value;
                RaisePropertyChanged(nameof(StacksizeRange));
            }
        }

        public RangeViewModel StacksizeToInitialPotRange
        {
            get { return m_stacksizeToInitialPotRange; }
            set
            {
                m_stacksizeToInitialPotRange = value;
                RaisePropertyChanged(nameof(StacksizeToInitialPotRange));
            }
        }
        #endregion

        #region Eff Stacksize Conditions

        /// <summary>
        /// Backs the unit choice GetModel uses for EffStacksizeRange.
        /// </summary>
        public bool IsEffStacksizeInBB
        {
            get { return m_isEffStackOnFirstActionInBB; }
            set
            {
                m_isEffStackOnFirstActionInBB = value;
                RaisePropertyChanged("IsEffStackOnFirstActionInBB");
            }
        }

        public bool IsEffStacksizeInM
        {
            get { return m_isInitialEffStacksizeInM; }
            set
            {
                m_isInitialEffStacksizeInM = value;
                RaisePropertyChanged("IsInitialEffStacksizeInM");
            }
        }


        /// <summary>
        /// Read from and written to the EffStacksizeInBB or EffStacksizeInM key pair, depending on
        /// IsEffStacksizeInBB.
        /// </summary>
        public RangeViewModel EffStacksizeRange
        {
            get { return m_effStackOnFirstActionRange; }
            set
            {
                m_effStackOnFirstActionRange = value;
                RaisePropertyChanged("EffStackOnFirstActionRange");
            }
        }


        /// <summary>
        /// Controls which key pair GetModel uses for EffStacksizeAmonthVpipedRange.
        /// </summary>
        public bool IsEffStacksizeAmongVpipedInBB
        {
            get { return m_isEffStackOnFirstActionAmongVpipedInBB; }
            set
            {
                m_isEffStackOnFirstActionAmongVpipedInBB = value;
                RaisePropertyChanged("IsEffStackOnFirstActionAmongVpipedInBB");
            }
        }

        public bool IsEffStacksizeAmongVpipedInM
        {
            get { return m_isEffStackOnFirstActionAmongVpipedInM; }
            set
            {
                m_isEffStackOnFirstActionAmongVpipedInM = value;
                RaisePropertyChanged("IsEffStackOnFirstActionAmongVpipedInM");
            }
        }

        public RangeViewModel EffStacksizeAmonthVpipedRange
        {
            get { return m_effStacksizeAmonthVpipedRange; }
            set
            {
                m_effStacksizeAmonthVpipedRange = value;
                RaisePropertyChanged(nameof(EffStacksizeAmonthVpipedRange));
            }
        }

        public RangeViewModel EffStacksizeToPotRange
        {
            get { return m_effStacksizeToPotRange; }
            set
            {
                m_effStacksizeToPotRange = value;
                RaisePropertyChanged(nameof(EffStacksizeToPotRange));
            }
        }

        public RangeViewModel EffStacksizeToPrevVillActionRange
        {
            get { return m_effStacksizeToPrevVillActionRange; }
            set
            {
                m_effStacksizeToPrevVillActionRange = value;
                RaisePropertyChanged(nameof(EffStacksizeToPrevVillActionRange));
            }
        }
        public RangeViewModel EffStacksizeToInitialPotRange
        {
            get { return m_effStacksizeToInitialPotRange; }
            set
            {
                m_effStacksizeToInitialPotRange = value;
                RaisePropertyChanged(nameof(EffStacksizeToInitialPotRange));
            }
        }
        #endregion

        #region Bet Size Conditions

        /// <summary>
        /// GetModel checks only this flag, so BetSizeRange is saved under BB keys whenever it is
        /// true, whatever IsBetSizeInM holds.
        /// </summary>
        public bool IsBetSizeInBB
        {
            get { return m_isBetSizeInBB; }
            set
            {
                m_isBetSizeInBB = value;
                RaisePropertyChanged(nameof(IsBetSizeInBB));
            }
        }

        public bool IsBetSizeInM
        {
            get { return m_isBetSizeInM; }
            set
            {
                m_isBetSizeInM = value;
                RaisePropertyChanged(nameof(IsBetSizeInM));
            }
        }

        public RangeViewModel BetSizeRange
        {
            get { return m_betSizeRange; }
            set
            {
                m_betSizeRange = value;
                RaisePropertyChanged(nameof(BetSizeRange));
            }
        }

        public RangeViewModel BetSizeToPotRange
        {
            get { return m_betSizeToPotRange; }
            set
            {
                m_betSizeToPotRange = value;
                RaisePropertyChanged(nameof(BetSizeToPotRange));
            }
        }

        public RangeViewModel BetSizeToInitialPotOnStreetRange
        {
            get { return m_betSizeToInitialPotOnStreetRange; }
            set
            {
                m_betSizeToInitialPotOnStreetRange = value;
                RaisePropertyChanged(nameof(BetSizeToInitialPotOnStreetRange));
            }
        }
        public RangeViewModel BetSizeToPrevVillActionRange
        {
            get { return m_betSizeToPrevVillActionRange; }
            set
            {
                m_betSizeToPrevVillActionRange = value;
                RaisePropertyChanged(nameof(BetSizeToPrevVillActionRange));
            }
        }
        /// <summary>
        /// Created with a 0 to 1 default, and its right end is marked as unable to be infinite.
        /// </summary>
        public RangeViewModel BetSizeToEffStackRange
        {
            get { return m_betSizeToEffStackRange; }
            set
            {
                m_betSizeToEffStackRange = value;
                RaisePropertyChanged(nameof(BetSizeToEffStackRange));
            }
        }
        #endregion

        #region Additional

        public bool ExcludeAllIn
        {
            get { return m_excludeAllIn; }
            set
            {
                m_excludeAllIn = value;
                RaisePropertyChanged(nameof(ExcludeAllIn));
            }
        }

        /// <summary>
        /// OnlyAllin and ExcludeAllIn are independent flags here, and both keys are written if both
        /// are set.
        /// </summary>
        public bool OnlyAllin
        {
            get { return m_onlyAllin; }
            set
            {
                m_onlyAllin = value;
                RaisePropertyChanged(nameof(OnlyAllin));
            }
        }

        public bool IsHero
        {
            get { return m_isHero; }
            set
            {
                m_isHero = value;
                RaisePropertyChanged(nameof(IsHero));
            }
        }
        public bool IsNotHero
        {
            get { return m_isNotHero; }
            set
            {
                m_isNotHero = value;
                RaisePropertyChanged(nameof(IsNotHero));
            }
        }
        public bool IsHeroInHand
        {
            get { return m_isHeroInHand; }
            set
            {
                m_isHeroInHand = value;
                RaisePropertyChanged(nameof(IsHeroInHand));
            }
        }
        public bool IsReg
        {
            get { return m_isReg; }
            set
            {
                m_isReg = value;
                RaisePropertyChanged(nameof(IsReg));
            }
        }
        public bool IsFish
        {
            get { return m_isFish; }
            set
            {
                m_isFish = value;
                RaisePropertyChanged(nameof(IsFish));
            }
        }

        public bool IsFishOrAtLeastOneRegLeft
        {
            get { return m_isFishOrAtLeastOneRegLeft; }
            set
            {
                m_isFishOrAtLeastOneRegLeft = value;
                RaisePropertyChanged(nameof(IsFishOrAtLeastOneRegLeft));
            }
        }

        public RangeViewModel PotBeforeActionRange
        {
            get { return m_potBeforeActionRange; }
            set
            {
                m_potBeforeActionRange = value;
                RaisePropertyChanged(nameof(PotBeforeActionRange));
            }
        }
        #endregion

        /// <summary>
        /// Copied straight to and from the model. Changing it does not re-evaluate IsDefault.
        /// </summary>
        public int PlayerId
        {
            get { return m_playerId; }
            set
            {
                m_playerId = value;
                RaisePropertyChanged(nameof(PlayerId));
            }
        }

        public bool IsFirstRaiseOnStreet
        {
            get { return m_isFirstRaiseOnStreet; }
            set
            {
                m_isFirstRaiseOnStreet = value;
                RaisePropertyChanged(nameof(IsFirstRaiseOnStreet));
            }
        }

        public bool IsInPositionToPlayersVpiped
        {
            get { return m_isInPositionToPlayersVpiped; }
            set
            {
                m_isInPositionToPlayersVpiped = value;
                RaisePropertyChanged(nameof(IsInPositionToPlayersVpiped));
            }
        }

        public bool IsOutOfPositionToPlayersVpiped
        {
            get { return m_isOutOfPositionToPlayersVpiped; }
            set
            {
                m_isOutOfPositionToPlayersVpiped = value;
                RaisePropertyChanged(nameof(IsOutOfPositionToPlayersVpiped));
            }
        }

        /// <summary>
        /// No change notification is raised; SetModel replaces the list before any binding reads
        /// it.
        /// </summary>
        public List<int> AvailablePlayerIds
        {
            get { return m_availablePlayerIds; }
            set { m_availablePlayerIds = value; }
        }

        /// <summary>
        /// Missing ends fall back to the default range, which is Range.ZeroToInfInstance when none
        /// is given. The default is also handed to the view model so AddPar can later compare
        /// against it. Example: with only the right key stored as 40, the range becomes the default
        /// left end to 40.
        /// </summary>
        private RangeViewModel CreateRangeViewModel(ActionInFilter model, ActionParameters leftParameter, ActionParameters rightParameter, Range rangeDefaultValue = null)
        {
            //create range view model
            double min, max;

            if (rangeDefaultValue == null)
            {
                rangeDefaultValue = Range.ZeroToInfInstance;
            }

            // A missing left key keeps the default left end, so a model with neither key yields a
            // range equal to its default. AddPar would then store nothing for it.
            if (model.Pars.TryGetValue(leftParameter, out min) == false)
            {
                min = rangeDefaultValue.Left;
            }

            if (model.Pars.TryGetValue(rightParameter, out max) == false)
            {
                max = rangeDefaultValue.Right;
            }

            RangeViewModel rangeViewModel = new RangeViewModel(new Range(min, max), rangeDefaultValue);
            // Every range made here re-evaluates IsDefault on any property change. This is how
            // range edits update IsDefault.
            rangeViewModel.PropertyChanged += OnPropertyChangedHandler;
            return rangeViewModel;
        }

        /// <summary>
        /// Rebuilds the model from the current state and asks it whether it is default. This runs
        /// through GetModel, so it also rewrites the parameter dictionary each time.
        /// </summary>
        public void UpdateIsDefault()
        {
            bool value;

            // Skipped while SetModel is loading. SetModel calls it once at the end instead.
            if (m_init == false)
            {
                value = GetModel().IsDefault();

                // Only assigns on a real change, so listeners on IsDefault are not notified for
                // unchanged results.
                if (value != IsDefault)
                {
                    IsDefault = value;
                }
            }
        }

        /// <summary>
        /// Shared by Positions and every range view model. Any property change, whatever its name,
        /// triggers a full re-evaluation.
        /// </summary>
        private void OnPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            UpdateIsDefault();
        }

        /// <summary>
        /// Fires for any change to the stat range list, such as adds, removes or resets. Edits
        /// inside an existing stat range are not tracked by this subscription.
        /// </summary>
        private void OnStatRangesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateIsDefault();
        }
    }
}
