/*
 * Lets a user edit a DisplayOptions model through bindable properties. SetModel copies the model's
 * values into range sub-view-models, position dialogs, filter lists, a rooms dialog and plain
 * flags, and GetModel writes the edited values back into a DisplayOptions and returns it. Each
 * initial stack-size criterion is stored as two ranges, one in big blinds and one in M, but the
 * editor shows a single range plus a unit flag: SetModel picks which stored range to show, and
 * GetModel clears both and fills only the chosen one. When loading is done, SetModel raises
 * ModelUpdated and then hooks the child view-models so that later edits raise Changed. Some
 * setters keep derived flags in step: the street toggles refresh IsAllStreetsSelected, and the
 * position toggles refresh the matching "doesn't matter" flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Common.RoomsDialog;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.PopupHudEditor
{
    public partial class DisplayOptionsViewModel : global::Common.ViewModelBase<DisplayOptions>
    {
        /// <summary>
        /// Raised once near the end of SetModel, after every property has been assigned and before
        /// the change hooks are attached.
        /// </summary>
        public event Action ModelUpdated;
        /// <summary>
        /// True only while SetModel is assigning properties from the model, so code that reads it
        /// inside those setters' notifications can tell a load from a user edit.
        /// </summary>
        public bool IsSettingModel = false;
        /// <summary>
        /// Raised by OnRangePropertyChanged and the two filter collection handlers, which means it
        /// fires only after SetModel has attached those hooks.
        /// </summary>
        public event Action Changed;
        /// <summary>
        /// Static cache behind AllRoomsList, shared by all instances and filled on its first read.
        /// </summary>
        public static List<Rooms> _allRoomsList;
        private RangeViewModel _playersInHandRange;
        private RangeViewModel _bigBlindRange;
        private RangeViewModel _anteRange;
        private RangeViewModel _stacksizeRange;
        /// <summary>
        /// Unit flags for StacksizeRange. GetModel reads only the BB flag, so when that flag is
        /// false the range is written as an M range.
        /// </summary>
        private bool _isStacksizeInM;
        private bool _isStacksizeInBB;
        private RangeViewModel _effStacksizeRange;
        private bool _isInitialEffStacksizeInM;
        private bool _isInitialEffStacksizeInBB;
        private RangeViewModel _herosStacksizeRange;
        private bool _isHerosStacksizeInBB;
        private bool _isHerosStacksizeInM;
        private RangeViewModel _effStackVsHeroRange;
        private RangeViewModel _effStackAmongNextPlayersRange;
        private bool _isEffStackAmongNextPlayersInBB;
        private bool _isEffStackAmongNextPlayersInM;
        private bool _isEffStackVsHeroInBB;
        private bool _isEffStackVsHeroInM;
        private RangeViewModel _handsRange;
        private bool _considerStacksizeInTheEndOfLastHand;
        private PositionsDialogViewModel _playersPositions;
        private PositionsDialogViewModel _herosPositions;
        private ListViewModel<Filter, MultiEntityViewModel<Filter>> _includingFilters;
        private ListViewModel<Filter, MultiEntityViewModel<Filter>> _excludingFilters;
        private bool _isIncludingFiltersOr;
        private bool _isExcludingFiltersOr;
        /// <summary>
        /// The two postflop position flags drive _isPositionPostlopDoesntMatter through
        /// SetPositionPostlopDoesntMatter.
        /// </summary>
        private bool _isInPositionToHeroOnPostflop;
        private bool _isOutOfPositionToHeroOnPostflop;
        private bool _isPositionPostlopDoesntMatter;
        /// <summary>
        /// The two preflop order flags drive _isActsOnPreflopDoesntMatter through
        /// SetActOnPreflopDoesntMatter.
        /// </summary>
        private bool _isActsOnPreflopBeforeHero;
        private bool _isActsOnPreflopAfterHero;
        private bool _isActsOnPreflopDoesntMatter;
        private bool _isReg;
        private bool _isFish;
        private bool _isZoom;
        private bool _isNotPacific;
        private RangeViewModel _chipsumRange;
        private bool _showOnPreflop;
        private bool _showOnFlop;
        private bool _showOnTurn;
        private bool _showOnRiver;
        private RangeViewModel _playersLeftInHandRange;
        private bool _hideIfPlayerFolded;
        private RangeViewModel _effStackOnFirstActionRange;
        private bool _isEffStackOnFirstActionInBB;
        private bool _isEffStackOnFirstActionInM;
        private RangeViewModel _effStackOnFirstActionAmongVpipedRange;
        private bool _isEffStackOnFirstActionAmongVpipedInBB;
        private bool _isEffStackOnFirstActionAmongVpipedInM;
        private bool _isPlayerDidOpenRaise;
        private bool _isPlayerDid3bet;
        private bool _isPlayerDidCall3bet;
        private bool _isPlayerDidCallOpenRaise;
        private bool _isHuOnFlop;
        /// <summary>
        /// Derived from the four street flags by CheckIsAllStreetsSelected and never read from or
        /// written to the model.
        /// </summary>
        private bool _isAllStreetsSelected;
        private bool _isIgnored;
        private RangeViewModel _opportunitiesRange;
        /// <summary>
        /// Picks the filter that the opportunities count refers to; GetModel turns its selection
        /// into an id, where 0 means none.
        /// </summary>
        private SelectableMultiEntityViewModel<Filter> _opportunitiesFilterDialog;
        /// <summary>
        /// Holds the selected rooms. GetModel turns the selection back into include and exclude
        /// lists only when WasSelectionChanged is set.
        /// </summary>
        private RoomsDialogViewModel _roomsDialog;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(DisplayOptions model)
        {
            // Raised before any property is assigned and lowered just before ModelUpdated, so
            // every setter call below sees it as true.
            IsSettingModel = true;
            // Player counts get the matching default range from DisplayOptions.Default as the
            // second argument (the other ranges get the zero-to-infinity range) and have
            // IsRightInfinityPossible turned off.
            PlayersInHandRange = new RangeViewModel(model.InitialPlayersRange,
                DisplayOptions.Default.InitialPlayersRange)
            {
                IsRightInfinityPossible = false
            };
            BigBlindRange = new RangeViewModel(model.BBRange, Range.ZeroToInfInstance);
            AnteRange = new RangeViewModel(model.Ante, Range.ZeroToInfInstance);
            // The M range takes precedence. It is shown only when it is bounded, and otherwise the
            // BB range is shown. For example, M = 0..inf and BB = 20..40 shows 20..40 with the BB
            // flag; if M = 5..10 it shows 5..10 with the M flag, whatever BB holds. Only the
            // chosen flag is set to true here.
            if (model.InitialStacksizeInMRange.Equals(Range.ZeroToInf))
            {
                StacksizeRange = new RangeViewModel(model.InitialStacksizeInBBRange, Range.ZeroToInfInstance);
                IsStacksizeInBB = true;
            }
            else
            {
                StacksizeRange = new RangeViewModel(model.InitialStacksizeInMRange, Range.ZeroToInfInstance);
                IsStacksizeInM = true;
            }

            // Same unit rule as the stack size above: a bounded M range wins, and otherwise the BB
            // range is shown.
            if (model.EffInitialStacksizeInMRange.Equals(Range.ZeroToInf))
            {
                EffStacksizeRange = new RangeViewModel(model.EffInitialStacksizeInBBRange, Range.ZeroToInfInstance);
                IsInitialEffStacksizeInBB = true;
            }
            else
            {
                EffStacksizeRange = new RangeViewModel(model.EffInitialStacksizeInMRange, Range.ZeroToInfInstance);
                IsInitialEffStacksizeInM = true;
            }
            // Same unit rule, applied to the effective stack against the hero.
            if (model.EffInitialStackVsHeroInM.Equals(Range.ZeroToInf))
            {
                EffStackVsHeroRange = new RangeViewModel(model.EffInitialStackVsHeroInBB, Range.ZeroToInfInstance);
                IsEffStackVsHeroInBB = true;
            }
            else
            {
                EffStackVsHeroRange = new RangeViewModel(model.EffInitialStackVsHeroInM, Range.ZeroToInfInstance);
                IsEffStackVsHeroInM = true;
            }
            // Same unit rule, applied to the hero's own initial stack.
            if (model.HerosInitialStacksizeInMRange.Equals(Range.ZeroToInf))
            {
                HerosStacksizeRange = new RangeViewModel(model.HerosInitialStacksizeInBBRange, Range.ZeroToInfInstance);
                IsHerosStacksizeInBB = true;
            }
            else
            {
                HerosStacksizeRange = new RangeViewModel(model.HerosInitialStacksizeInMRange, Range.ZeroToInfInstance);
                IsHerosStacksizeInM = true;
            }
            // Same unit rule, applied to the effective stack among the next players.
            if (model.EffInitialStackAmongNextPlayersInM.Equals(Range.ZeroToInf))
            {
                EffStackAmongNextPlayersRange = new RangeViewModel(model.EffInitialStackAmongNextPlayersInBB,
                    Range.ZeroToInfInstance);
                IsEffStackAmongNextPlayersInBB = true;
            }
            else
            {
                EffStackAmongNextPlayersRange = new RangeViewModel(model.EffInitialStackAmongNextPlayersInM,
                    Range.ZeroToInfInstance);
                IsEffStackAmongNextPlayersInM = true;
            }

            // Unlike the pairs above, the first-action stack is stored as one range plus a BB
            // flag, so the two unit flags are simply set as complements of the stored flag.
            EffStackOnFirstActionRange = new RangeViewModel(model.EffStackOnFirstActionRange, Range.ZeroToInf);
            IsEffStackOnFirstActionInBB = model.IsEffStackOnFirstActionInBB;
            IsEffStackOnFirstActionInM = !IsEffStackOnFirstActionInBB;

            // Same single-range form as the first-action stack; the M flag is the negation of the
            // model's BB flag.
            EffStackOnFirstActionAmongVpipedRange = new RangeViewModel(model.EffStackOnFirstActionAmongVpipedRange,
                Range.ZeroToInf);
            IsEffStackOnFirstActionAmongVpipedInBB = model.IsEffStackOnFirstActionAmongVpipedInBB;
            IsEffStackOnFirstActionAmongVpipedInM = !model.IsEffStackOnFirstActionAmongVpipedInBB;
            HandsRange = new RangeViewModel(model.HandsRange, Range.ZeroToInfInstance);
            IsZoom = model.IsZoom;
            IsNotPacific = model.IsNotPacific;
            ChipsumRange = new RangeViewModel(model.Chipsum, Range.ZeroToInfInstance);
            // Each position set gets its own dialog view-model, built from the stored position
            // value.
            PlayersPositions = new PositionsDialogViewModel(model.Position);
            HerosPositions = new PositionsDialogViewModel(model.HerosPosition);
            IsReg = model.IsReg;
            IsFish = model.IsFish;
            ShowOnPreflop = model.ShowOnPreflop;
            ShowOnFlop = model.ShowOnFlop;
            ShowOnTurn = model.ShowOnTurn;
            ShowOnRiver = model.ShowOnRiver;
            // The preflop "after hero" flag comes from the model's in-position flag and "before
            // hero" from the out-of-position flag. Each setter reruns SetActOnPreflopDoesntMatter
            // using the other flag's current value, so the derived flag settles only after both
            // are assigned.
            IsActsOnPreflopAfterHero = model.IsInPositionToHeroPreflop;
            IsActsOnPreflopBeforeHero = model.IsOutOfPositionToHeroPreflop;
            // Each postflop setter reruns SetPositionPostlopDoesntMatter, so the derived flag
            // reflects both values once this pair is assigned.
            IsInPositionToHeroOnPostflop = model.IsInPositionToHero;
            IsOutOfPositionToHeroOnPostflop = model.IsOutOfPositionToHero;
            // Like the players-in-hand range, this uses the default from DisplayOptions.Default
            // and has IsRightInfinityPossible turned off.
            PlayersLeftInHandRange = new RangeViewModel(model.PlayersLeftRange, DisplayOptions.Default.PlayersLeftRange)
            {
                IsRightInfinityPossible = false
            };
            // Clamps the loaded range into 2..10. For example, a stored 1..12 is shown as 2..10,
            // and GetModel then writes back 2..10.
            if (PlayersLeftInHandRange.Left < 2)
                PlayersLeftInHandRange.Left = 2;
            if (PlayersLeftInHandRange.Right > 10)
                PlayersLeftInHandRange.Right = 10;
            HideIfPlayerFolded = model.HideWhenPlayerFolded;
            // The model stores filter ids (GetModel writes Id lists here). GetEntities resolves
            // them to Filter entities, which are wrapped in list view-models for editing.
            IncludingFilters =
                new FiltersListViewModel(
                    model.FiltersToHit.GetEntities<Filter>().ToList());
            ExcludingFilters =
                new FiltersListViewModel(
                    model.ExcludingFilters.GetEntities<Filter>().ToList());
            // The OR flags choose how multiple filters in each list combine; they are copied
            // unchanged in both directions.
            IsExcludingFiltersOr = model.IsExcludingFiltersOR;
            IsIncludingFiltersOr = model.IsIncludingFiltersOR;
            IsPlayerDid3bet = model.IsPlayerDid3bet;
            IsPlayerDidCall3bet = model.IsPlayerDidCall3bet;
            IsPlayerDidCallOpenRaise = model.IsPlayerDidCallOpenRaise;
            IsPlayerDidOpenRaise = model.IsPlayerDidOpenRaise;
            IsHuOnFlop = model.IsHuOnFlop;

            // Lowered before ModelUpdated, so its handlers see loading as finished.
            IsSettingModel = false;
            ModelUpdated();

            // The hooks are attached only after all values are in place, so the assignments above
            // do not raise Changed. From here on, any property change on these children raises
            // Changed.
            PlayersInHandRange.PropertyChanged += OnRangePropertyChanged;
            BigBlindRange.PropertyChanged += OnRangePropertyChanged;
            AnteRange.PropertyChanged += OnRangePropertyChanged;
            ChipsumRange.PropertyChanged += OnRangePropertyChanged;
            // The position dialogs share the range handler, since it ignores the sender and the
            // property name.
            PlayersPositions.PropertyChanged += OnRangePropertyChanged;
            HerosPositions.PropertyChanged += OnRangePropertyChanged;
            HandsRange.PropertyChanged += OnRangePropertyChanged;
            PlayersLeftInHandRange.PropertyChanged += OnRangePropertyChanged;
            StacksizeRange.PropertyChanged += OnRangePropertyChanged;
            HerosStacksizeRange.PropertyChanged += OnRangePropertyChanged;
            EffStackVsHeroRange.PropertyChanged += OnRangePropertyChanged;
            EffStacksizeRange.PropertyChanged += OnRangePropertyChanged;
            EffStackOnFirstActionAmongVpipedRange.PropertyChanged += OnRangePropertyChanged;
            EffStackOnFirstActionRange.PropertyChanged += OnRangePropertyChanged;
            EffStackAmongNextPlayersRange.PropertyChanged += OnRangePropertyChanged;
            // Adding or removing filters in either list raises Changed through the collection
            // handlers.
            IncludingFilters.Items.CollectionChanged += IncludingFiltersItemsOnCollectionChanged;
            ExcludingFilters.Items.CollectionChanged += ExcludingFiltersItemsOnCollectionChanged;
            // IsIgnored is a plain flag on this view-model. Its setter raises only
            // PropertyChanged, not Changed, so setting it after the hooks triggers nothing extra.
            IsIgnored = model.IsIgnored;

            // Created after the other hooks and hooked right away, so its construction does not
            // raise Changed.
            OpportunitiesRange = new RangeViewModel(model.Opportunities,
                Range.ZeroToInf);
            OpportunitiesRange.PropertyChanged += OnRangePropertyChanged;
            // A filter is preselected only when the stored id is nonzero, marked as set manually
            // and valid as a Filter id. In any other case the dialog starts with null. For
            // example, id 5 without the manual flag starts empty.
            OpportunitiesFilterDialog = new SelectableMultiEntityViewModel<Filter>(
                model.OpportuniesFilterId != 0 && model.IsOpportunityFilterIdSetManually && MultyEntityExtensions.IsValidEntityId<Filter>(model.OpportuniesFilterId) ? MultyEntityExtensions.GetEntityOrThrow<Filter>(model.OpportuniesFilterId) : null, true);
            OpportunitiesFilterDialog.PropertyChanged += OnRangePropertyChanged;
            // Rooms to show as selected: if excluded rooms exist, the included list (or all rooms
            // when it is null) minus the excluded ones. Otherwise the included list, or the cached
            // AllRoomsList when that list is null. For example, Including null and Excluding [A,
            // B] selects every room except A and B.
            RoomsDialog = new RoomsDialogViewModel(
                model.ExcludingRooms != null && model.ExcludingRooms.Count > 0
                    ? (model.IncludingRooms ?? RoomsHelper.AllRooms).Except(model.ExcludingRooms).ToList()
                    : model.IncludingRooms ?? AllRoomsList, true);
        }

        /// <summary>
        /// Lazily builds the all-rooms list once and reuses it. Callers receive the shared list
        /// itself.
        /// </summary>
        public static List<Rooms> AllRoomsList => _allRoomsList ?? (_allRoomsList = RoomsHelper.AllRooms.ToList());

        /// <summary>
        /// Writes every edited value into the passed model and returns that same instance. The room
        /// lists keep their previous values when the rooms selection was not changed. It must run
        /// after SetModel, because it reads the child view-models that SetModel creates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DisplayOptions GetModel(DisplayOptions model)
        {
            model.InitialPlayersRange = PlayersInHandRange.GetModel();
            model.BBRange = BigBlindRange.GetModel();
            model.Ante = AnteRange.GetModel();
            model.Chipsum = ChipsumRange.GetModel();
            model.HideWhenPlayerFolded = HideIfPlayerFolded;
            model.Position = PlayersPositions.GetModel();
            model.HerosPosition = HerosPositions.GetModel();
            // Filters are saved as lists of ids, which SetModel resolves back to entities.
            model.ExcludingFilters = ExcludingFilters.GetModel().Select(x => x.Id).ToList();
            model.FiltersToHit = IncludingFilters.GetModel().Select(x => x.Id).ToList();
            model.IsExcludingFiltersOR = IsExcludingFiltersOr;
            model.IsIncludingFiltersOR = IsIncludingFiltersOr;
            model.HandsRange = HandsRange.GetModel();
            model.IsInPositionToHero = IsInPositionToHeroOnPostflop;
            model.IsOutOfPositionToHero = IsOutOfPositionToHeroOnPostflop;
            // Mirrors SetModel: "after hero" maps to the preflop in-position flag and "before
            // hero" to the out-of-position flag.
            model.IsInPositionToHeroPreflop = IsActsOnPreflopAfterHero;
            model.IsOutOfPositionToHeroPreflop = IsActsOnPreflopBeforeHero;
            model.IsFish = IsFish;
            model.IsReg = IsReg;
            model.IsHuOnFlop = IsHuOnFlop;
            model.IsNotPacific = IsNotPacific;
            model.IsPlayerDid3bet = IsPlayerDid3bet;
            model.IsPlayerDidCall3bet = IsPlayerDidCall3bet;
            model.IsPlayerDidCallOpenRaise = IsPlayerDidCallOpenRaise;
            model.IsPlayerDidOpenRaise = IsPlayerDidOpenRaise;
            model.IsZoom = IsZoom;
            model.PlayersLeftRange = PlayersLeftInHandRange.GetModel();
            model.ShowOnFlop = ShowOnFlop;
            model.ShowOnPreflop = ShowOnPreflop;
            model.ShowOnTurn = ShowOnTurn;
            model.ShowOnRiver = ShowOnRiver;
            model.IsIgnored = IsIgnored;
            // Both unit ranges are reset first, and only the chosen unit gets the edited range, so
            // at most one of the pair is ever bounded. For example, 10..30 with the BB flag gives
            // BB = 10..30 and M = 0..inf. An unbounded range leaves both at 0..inf, whatever the
            // flag.
            model.InitialStacksizeInBBRange = Range.ZeroToInf;
            model.InitialStacksizeInMRange = Range.ZeroToInf;
            if (!StacksizeRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsStacksizeInBB)
                    model.InitialStacksizeInBBRange = StacksizeRange.GetModel();
                else
                    model.InitialStacksizeInMRange = StacksizeRange.GetModel();
            }
            // Same clear-then-fill rule for the hero's initial stack.
            model.HerosInitialStacksizeInBBRange = Range.ZeroToInf;
            model.HerosInitialStacksizeInMRange = Range.ZeroToInf;
            if (!HerosStacksizeRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsHerosStacksizeInBB)
                    model.HerosInitialStacksizeInBBRange = HerosStacksizeRange.GetModel();
                else
                    model.HerosInitialStacksizeInMRange = HerosStacksizeRange.GetModel();
            }
            // Same clear-then-fill rule for the effective stack against the hero.
            model.EffInitialStackVsHeroInBB = Range.ZeroToInf;
            model.EffInitialStackVsHeroInM = Range.ZeroToInf;
            if (!EffStackVsHeroRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsEffStackVsHeroInBB)
                    model.EffInitialStackVsHeroInBB = EffStackVsHeroRange.GetModel();
                else
                    model.EffInitialStackVsHeroInM = EffStackVsHeroRange.GetModel();
            }
            // Same clear-then-fill rule for the effective initial stack.
            model.EffInitialStacksizeInBBRange = Range.ZeroToInf;
            model.EffInitialStacksizeInMRange = Range.ZeroToInf;
            if (!EffStacksizeRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsInitialEffStacksizeInBB)
                {
                    model.EffInitialStacksizeInBBRange = EffStacksizeRange.GetModel();
                }
                else
                {
                    model.EffInitialStacksizeInMRange = EffStacksizeRange.GetModel();
                }
            }
            // Same clear-then-fill rule for the effective stack among the next players.
            model.EffInitialStackAmongNextPlayersInBB = Range.ZeroToInf;
            model.EffInitialStackAmongNextPlayersInM = Range.ZeroToInf;
            if (!EffStackAmongNextPlayersRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsEffStackAmongNextPlayersInBB)
                    model.EffInitialStackAmongNextPlayersInBB = EffStackAmongNextPlayersRange.GetModel();
                else
                    model.EffInitialStackAmongNextPlayersInM = EffStackAmongNextPlayersRange.GetModel();
            }
            // The first-action ranges are written as they are, together with their BB flag, with
            // no clearing step.
            model.EffStackOnFirstActionRange = EffStackOnFirstActionRange.GetModel();
            model.IsEffStackOnFirstActionInBB = IsEffStackOnFirstActionInBB;
            model.EffStackOnFirstActionAmongVpipedRange = EffStackOnFirstActionAmongVpipedRange.GetModel();
            model.IsEffStackOnFirstActionAmongVpipedInBB = IsEffStackOnFirstActionAmongVpipedInBB;

            model.Opportunities = OpportunitiesRange.GetModel();
            model.OpportuniesFilterId = OpportunitiesFilterDialog.GetId();
            // A nonzero id counts as manually set. An id of 0 leaves the flag false, so the next
            // SetModel starts the dialog with no filter.
            model.IsOpportunityFilterIdSetManually = model.OpportuniesFilterId != 0;
            // When the selection is unchanged, IncludingRooms and ExcludingRooms keep whatever the
            // model already held.
            if (RoomsDialog.WasSelectionChanged)
            {
                var roomsList = RoomsDialog.GetModel();
                // Selecting every room or none is stored as no restriction, with both lists null.
                if (roomsList.Count == RoomsHelper.RoomsCount || roomsList.Count == 0)
                {
                    model.IncludingRooms = null;
                    model.ExcludingRooms = null;
                }
                else if (roomsList.Count < RoomsHelper.RoomsCount/2)
                {
                    model.ExcludingRooms = null;
                    model.IncludingRooms = roomsList.ToList();
                }
                else if (roomsList.Count >= RoomsHelper.RoomsCount/2)
                {
                    model.IncludingRooms = null;
                    // Saves the rooms that were not selected, taken from RoomsHelper.AllRooms.
                    model.ExcludingRooms = RoomsHelper.AllRooms.Except(roomsList).ToList();
                }
            }

            return model;
        }

        /// <summary>
        /// Each property below stores its field and raises PropertyChanged with its own name.
        /// Assigning a new child view-model does not move the Changed hooks that SetModel attached
        /// to the old one.
        /// </summary>
        public RangeViewModel PlayersInHandRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _playersInHandRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _playersInHandRange = value;
                RaisePropertyChanged("PlayersInHandRange");
            }
        }

        public RangeViewModel BigBlindRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bigBlindRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bigBlindRange = value;
                RaisePropertyChanged("BigBlindRange");
            }
        }

        public RangeViewModel AnteRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _anteRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _anteRange = value;
                RaisePropertyChanged("AnteRange");
            }
        }

        public RangeViewModel StacksizeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stacksizeRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _stacksizeRange = value;
                RaisePropertyChanged("StacksizeRange");
            }
        }

        /// <summary>
        /// GetModel chooses the unit from IsStacksizeInBB alone, so this flag only affects what the
        /// view shows.
        /// </summary>
        public bool IsStacksizeInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isStacksizeInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isStacksizeInM = value;
                RaisePropertyChanged("IsStacksizeInM");
            }
        }

        public bool IsStacksizeInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isStacksizeInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isStacksizeInBB = value;
                RaisePropertyChanged("IsStacksizeInBB");
            }
        }

        /// <summary>
        /// Backs the effective initial stack criterion; its unit comes from
        /// IsInitialEffStacksizeInBB when saving.
        /// </summary>
        public RangeViewModel EffStacksizeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _effStacksizeRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStacksizeRange = value;
                RaisePropertyChanged("EffStacksizeRange");
            }
        }

        public bool IsInitialEffStacksizeInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isInitialEffStacksizeInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isInitialEffStacksizeInM = value;
                RaisePropertyChanged("IsInitialEffStacksizeInM");
            }
        }

        public bool IsInitialEffStacksizeInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isInitialEffStacksizeInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isInitialEffStacksizeInBB = value;
                RaisePropertyChanged("IsInitialEffStacksizeInBB");
            }
        }

        /// <summary>
        /// Backs the hero's initial stack criterion; its unit comes from IsHerosStacksizeInBB when
        /// saving.
        /// </summary>
        public RangeViewModel HerosStacksizeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _herosStacksizeRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _herosStacksizeRange = value;
                RaisePropertyChanged("HerosStacksizeRange");
            }
        }

        public bool IsHerosStacksizeInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isHerosStacksizeInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isHerosStacksizeInBB = value;
                RaisePropertyChanged("IsHerosStacksizeInBB");
            }
        }

        public bool IsHerosStacksizeInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isHerosStacksizeInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isHerosStacksizeInM = value;
                RaisePropertyChanged("IsHerosStacksizeInM");
            }
        }

        /// <summary>
        /// Backs the effective stack against the hero; its unit comes from IsEffStackVsHeroInBB
        /// when saving.
        /// </summary>
        public RangeViewModel EffStackVsHeroRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _effStackVsHeroRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackVsHeroRange = value;
                RaisePropertyChanged("EffStackVsHeroRange");
            }
        }

        /// <summary>
        /// Backs the effective stack among the next players; its unit comes from
        /// IsEffStackAmongNextPlayersInBB when saving.
        /// </summary>
        public RangeViewModel EffStackAmongNextPlayersRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _effStackAmongNextPlayersRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackAmongNextPlayersRange = value;
                RaisePropertyChanged("EffStackAmongNextPlayersRange");
            }
        }

        public bool IsEffStackAmongNextPlayersInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackAmongNextPlayersInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackAmongNextPlayersInBB = value;
                RaisePropertyChanged("IsEffStackAmongNextPlayersInBB");
            }
        }

        public bool IsEffStackAmongNextPlayersInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackAmongNextPlayersInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackAmongNextPlayersInM = value;
                RaisePropertyChanged("IsEffStackAmongNextPlayersInM");
            }
        }

        public bool IsEffStackVsHeroInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackVsHeroInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackVsHeroInBB = value;
                RaisePropertyChanged("IsEffStackVsHeroInBB");
            }
        }

        public bool IsEffStackVsHeroInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackVsHeroInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackVsHeroInM = value;
                RaisePropertyChanged("IsEffStackVsHeroInM");
            }
        }

        public RangeViewModel HandsRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _handsRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _handsRange = value;
                RaisePropertyChanged("HandsRange");
            }
        }

        public bool ConsiderStacksizeInTheEndOfLastHand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _considerStacksizeInTheEndOfLastHand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _considerStacksizeInTheEndOfLastHand = value;
                RaisePropertyChanged("ConsiderStacksizeInTheEndOfLastHand");
            }
        }

        /// <summary>
        /// Replaced on every SetModel. GetModel saves its GetModel result as the model's Position.
        /// </summary>
        public PositionsDialogViewModel PlayersPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _playersPositions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _playersPositions = value;
                RaisePropertyChanged("PlayersPositions");
            }
        }

        public PositionsDialogViewModel HerosPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _herosPositions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _herosPositions = value;
                RaisePropertyChanged("HerosPositions");
            }
        }

        /// <summary>
        /// Replaced on every SetModel with a FiltersListViewModel built from the stored ids. Its
        /// Items collection is what the Changed hook watches.
        /// </summary>
        public ListViewModel<Filter, MultiEntityViewModel<Filter>> IncludingFilters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _includingFilters; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _includingFilters = value;
                RaisePropertyChanged("IncludingFilters");
            }
        }

        public ListViewModel<Filter, MultiEntityViewModel<Filter>> ExcludingFilters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _excludingFilters; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _excludingFilters = value;
                RaisePropertyChanged("ExcludingFilters");
            }
        }

        public bool IsIncludingFiltersOr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isIncludingFiltersOr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isIncludingFiltersOr = value;
                RaisePropertyChanged("IsIncludingFiltersOr");
            }
        }

        public bool IsExcludingFiltersOr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isExcludingFiltersOr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isExcludingFiltersOr = value;
                RaisePropertyChanged("IsExcludingFiltersOr");
            }
        }

        /// <summary>
        /// The field is stored first, then the derived flag is recomputed, then the notification is
        /// raised, so listeners to this property already see the updated "doesn't matter" flag.
        /// </summary>
        public bool IsInPositionToHeroOnPostflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isInPositionToHeroOnPostflop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isInPositionToHeroOnPostflop = value;
                SetPositionPostlopDoesntMatter();
                RaisePropertyChanged("IsInPositionToHeroOnPostflop");
            }
        }

        public bool IsOutOfPositionToHeroOnPostflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isOutOfPositionToHeroOnPostflop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isOutOfPositionToHeroOnPostflop = value;
                SetPositionPostlopDoesntMatter();
                RaisePropertyChanged("IsOutOfPositionToHeroOnPostflop");
            }
        }

        /// <summary>
        /// Maintained by SetPositionPostlopDoesntMatter and never written to the model by GetModel.
        /// </summary>
        public bool IsPositionPostlopDoesntMatter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isPositionPostlopDoesntMatter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPositionPostlopDoesntMatter = value;
                RaisePropertyChanged("IsPositionPostlopDoesntMatter");
            }
        }

        /// <summary>
        /// Same order as the postflop setters: store, recompute IsActsOnPreflopDoesntMatter, then
        /// notify.
        /// </summary>
        public bool IsActsOnPreflopBeforeHero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isActsOnPreflopBeforeHero; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isActsOnPreflopBeforeHero = value;
                SetActOnPreflopDoesntMatter();
                RaisePropertyChanged("IsActsOnPreflopBeforeHero");
            }
        }

        public bool IsActsOnPreflopAfterHero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isActsOnPreflopAfterHero; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isActsOnPreflopAfterHero = value;
                SetActOnPreflopDoesntMatter();
                RaisePropertyChanged("IsActsOnPreflopAfterHero");
            }
        }

        /// <summary>
        /// Maintained by SetActOnPreflopDoesntMatter and never written to the model by GetModel.
        /// </summary>
        public bool IsActsOnPreflopDoesntMatter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isActsOnPreflopDoesntMatter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isActsOnPreflopDoesntMatter = value;
                RaisePropertyChanged("IsActsOnPreflopDoesntMatter");
            }
        }

        public bool IsReg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isReg; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isReg = value;
                RaisePropertyChanged("IsReg");
            }
        }

        public bool IsFish
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isFish; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isFish = value;
                RaisePropertyChanged("IsFish");
            }
        }

        public bool IsZoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isZoom; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isZoom = value;
                RaisePropertyChanged("IsZoom");
            }
        }

        public bool IsNotPacific
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isNotPacific; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isNotPacific = value;
                RaisePropertyChanged("IsNotPacific");
            }
        }

        public RangeViewModel ChipsumRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _chipsumRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _chipsumRange = value;
                RaisePropertyChanged("ChipsumRange");
            }
        }

        /// <summary>
        /// Each street setter raises its own notification before CheckIsAllStreetsSelected, so any
        /// IsAllStreetsSelected notification follows the street's notification.
        /// </summary>
        public bool ShowOnPreflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _showOnPreflop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnPreflop = value;
                RaisePropertyChanged("ShowOnPreflop");
                CheckIsAllStreetsSelected();
            }
        }

        public bool ShowOnFlop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _showOnFlop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnFlop = value;
                RaisePropertyChanged("ShowOnFlop");
                CheckIsAllStreetsSelected();
            }
        }

        public bool ShowOnTurn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _showOnTurn; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnTurn = value;
                RaisePropertyChanged("ShowOnTurn");
                CheckIsAllStreetsSelected();
            }
        }

        public bool ShowOnRiver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _showOnRiver; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnRiver = value;
                RaisePropertyChanged("ShowOnRiver");
                CheckIsAllStreetsSelected();
            }
        }

        /// <summary>
        /// The 2..10 clamp is applied only in SetModel. Values assigned later through this range
        /// are not clamped here.
        /// </summary>
        public RangeViewModel PlayersLeftInHandRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _playersLeftInHandRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _playersLeftInHandRange = value;
                RaisePropertyChanged("PlayersLeftInHandRange");
            }
        }

        public bool HideIfPlayerFolded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hideIfPlayerFolded; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _hideIfPlayerFolded = value;
                RaisePropertyChanged("HideIfPlayerFolded");
            }
        }

        public RangeViewModel EffStackOnFirstActionRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _effStackOnFirstActionRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackOnFirstActionRange = value;
                RaisePropertyChanged("EffStackOnFirstActionRange");
            }
        }

        /// <summary>
        /// Only this BB flag is saved by GetModel. The M flag is rebuilt as its negation on the
        /// next SetModel.
        /// </summary>
        public bool IsEffStackOnFirstActionInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackOnFirstActionInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionInBB = value;
                RaisePropertyChanged("IsEffStackOnFirstActionInBB");
            }
        }

        public bool IsEffStackOnFirstActionInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackOnFirstActionInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionInM = value;
                RaisePropertyChanged("IsEffStackOnFirstActionInM");
            }
        }

        public RangeViewModel EffStackOnFirstActionAmongVpipedRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _effStackOnFirstActionAmongVpipedRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackOnFirstActionAmongVpipedRange = value;
                RaisePropertyChanged("EffStackOnFirstActionAmongVpipedRange");
            }
        }

        public bool IsEffStackOnFirstActionAmongVpipedInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackOnFirstActionAmongVpipedInBB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionAmongVpipedInBB = value;
                RaisePropertyChanged("IsEffStackOnFirstActionAmongVpipedInBB");
            }
        }

        public bool IsEffStackOnFirstActionAmongVpipedInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isEffStackOnFirstActionAmongVpipedInM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionAmongVpipedInM = value;
                RaisePropertyChanged("IsEffStackOnFirstActionAmongVpipedInM");
            }
        }

        public bool IsPlayerDidOpenRaise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isPlayerDidOpenRaise; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDidOpenRaise = value;
                RaisePropertyChanged("IsPlayerDidOpenRaise");
            }
        }

        public bool IsPlayerDid3bet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isPlayerDid3bet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDid3bet = value;
                RaisePropertyChanged("IsPlayerDid3bet");
            }
        }

        public bool IsPlayerDidCall3bet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isPlayerDidCall3bet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDidCall3bet = value;
                RaisePropertyChanged("IsPlayerDidCall3bet");
            }
        }

        public bool IsPlayerDidCallOpenRaise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isPlayerDidCallOpenRaise; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDidCallOpenRaise = value;
                RaisePropertyChanged("IsPlayerDidCallOpenRaise");
            }
        }

        public bool IsHuOnFlop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isHuOnFlop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isHuOnFlop = value;
                RaisePropertyChanged("IsHuOnFlop");
            }
        }

        /// <summary>
        /// Set by CheckIsAllStreetsSelected. Assigning it directly does not change the four street
        /// flags.
        /// </summary>
        public bool IsAllStreetsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isAllStreetsSelected; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isAllStreetsSelected = value;
                RaisePropertyChanged("IsAllStreetsSelected");
            }
        }

        /// <summary>
        /// Copied directly to and from the model. It is assigned after the change hooks in
        /// SetModel.
        /// </summary>
        public bool IsIgnored
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isIgnored; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isIgnored = value;
                RaisePropertyChanged("IsIgnored");
            }
        }

        /// <summary>
        /// Created in SetModel after the other hooks. GetModel saves its range as the model's
        /// Opportunities.
        /// </summary>
        public RangeViewModel OpportunitiesRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _opportunitiesRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opportunitiesRange = value;
                RaisePropertyChanged("OpportunitiesRange");
            }
        }

        /// <summary>
        /// GetModel reads GetId from it. Its PropertyChanged is routed to Changed like the ranges.
        /// </summary>
        public SelectableMultiEntityViewModel<Filter> OpportunitiesFilterDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _opportunitiesFilterDialog; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opportunitiesFilterDialog = value;
                RaisePropertyChanged("OpportunitiesFilterDialog");
            }
        }

        /// <summary>
        /// Created in SetModel with the computed selection, and never hooked to Changed.
        /// </summary>
        public RoomsDialogViewModel RoomsDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _roomsDialog; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _roomsDialog = value;
                RaisePropertyChanged("RoomsDialog");
            }
        }

        /// <summary>
        /// Sets IsAllStreetsSelected to true only when all four street flags are on. For example,
        /// preflop, flop and turn on with river off gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckIsAllStreetsSelected()
        {
            bool v;
            if (ShowOnPreflop && ShowOnTurn && ShowOnFlop && ShowOnRiver)
                v = true;
            else
                v = false;
            // Assigning only on a real change means no redundant IsAllStreetsSelected notification
            // is raised when the result is the same.
            if (IsAllStreetsSelected != v)
            {
                IsAllStreetsSelected = v;
            }
        }

        /// <summary>
        /// Forwards any property change of any hooked child (ranges, position dialogs and the
        /// opportunities filter dialog) as one Changed event, ignoring the sender and the property
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRangePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Changed();
        }

        /// <summary>
        /// Tracing the rule: while "before hero" is off, the derived flag ends as the negation of
        /// "after hero". For example, after = false and flag = false flips it to true, and after =
        /// true and flag = true flips it to false. While "before hero" is on, the flag is left
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetActOnPreflopDoesntMatter()
        {
            if (IsActsOnPreflopDoesntMatter == IsActsOnPreflopAfterHero && !IsActsOnPreflopBeforeHero)
                IsActsOnPreflopDoesntMatter = !IsActsOnPreflopDoesntMatter;
        }

        /// <summary>
        /// Same rule as the preflop helper: while out-of-position is off, the derived flag ends as
        /// the negation of in-position, and while out-of-position is on, it keeps its current
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPositionPostlopDoesntMatter()
        {
            if (IsPositionPostlopDoesntMatter == IsInPositionToHeroOnPostflop &&
                !IsOutOfPositionToHeroOnPostflop)
                IsPositionPostlopDoesntMatter = !IsPositionPostlopDoesntMatter;
        }

        /// <summary>
        /// Any change to the including filter list, such as an add, remove or reset, raises
        /// Changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncludingFiltersItemsOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Changed();
        }

        /// <summary>
        /// Any change to the excluding filter list raises Changed in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExcludingFiltersItemsOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Changed();
        }
    }
}
