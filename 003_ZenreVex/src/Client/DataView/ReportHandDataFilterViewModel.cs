/*
 * Edits a ReportHandDataFilter through bindable properties. SetModel copies the filter's flags and
 * wraps its ranges, preflop grid, action filter and position sets in child view models; GetModel
 * writes all of them back into a filter instance. The range children get this object as their
 * IRangeChangedObserver, so editing any range calls OnRangeChanged, which rebuilds the filter and
 * sends it to FilterChanged subscribers and to _observer. The _allowOnChange flag is shared state:
 * it is cleared while a model loads and set again at the end, so changes are reported only once
 * loading is done. Defining TRACE keeps methods marked with that conditional symbol compiled here.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Poker;
using ZenreVex.Poker.Entities;
using ZenreVex.PopupHudEditor;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    public partial class ReportHandDataFilterViewModel : ViewModelBase<ReportHandDataFilter>, IRangeChangedObserver
    {
        /// <summary>
        /// Gets each rebuilt filter from OnRangeChanged, after the FilterChanged event; it is
        /// called with null-conditional access, so nothing happens when it is null.
        /// </summary>
        private readonly IReportHandDataFilterChangedObserver _observer;

        /// <summary>
        /// Raised with the same filter instance that is then handed to _observer.
        /// </summary>
        public event Action<ReportHandDataFilter> FilterChanged;

        /// <summary>
        /// Gate for OnRangeChanged and OnPropertyChanged. It starts false, so nothing is reported
        /// until SetModel has run to its end.
        /// </summary>
        private bool _allowOnChange;

        /// <summary>
        /// Loads a filter into the view model. Each call replaces every child view model with a new
        /// instance, and the setters raise PropertyChanged, so bindings switch to the new objects.
        /// </summary>
        public override void SetModel(ReportHandDataFilter model)
        {
            #region SuppressPropertyChange

            // Must come before the assignments below. The new RangeViewModels report to this
            // object, and any callback during the load returns early instead of reporting a
            // half-loaded filter. The setters still raise PropertyChanged here; only filter-change
            // reports are held back.
            _allowOnChange = false;

            Room = model.Room;
            IsZoom = model.IsZoom;
            IsCap = model.IsCap;
            IsRegularTable = model.IsRegularTable;

            IsLimit = model.IsLimit;
            IsPotLimit = model.IsPotLimit;
            IsNoLimit = model.IsNoLimit;

            WentToShowdown = model.WentToShowdown;

            WonHand = model.WonHand;

            #endregion

            // A filter with no preflop range gets a 169-entry grid with every cell false, which
            // GetModel turns back into null.
            PreflopRange = new PreflopRangeDialogViewModel(model.PreflopRange?.Range ?? new bool[169], null);
            SomeonePostedBlindsOutOfQueue = model.SomeonePostedBlindsOutOfQueue;

            ActionFilter = new ReportHandDataActionFilterViewModel(model.ActionFilter, true, null);
            
            Positions = new PositionsDialogViewModel(model.PlayerPositions);
            PositionsOfFirstRaiser = new PositionsDialogViewModel(model.PositionsOfFirstRaiser);
            IsInPositionFlop = model.IsInPositionFlop;
            IsOutOfPositionFlop = model.IsOutOfPositionFlop;
            
            // FishCount, PlayersInHand, TableSize and FishVpip set IsRightInfinityPossible to
            // false. BbAmount, InitialStacksize and CurrentSessionLengthMinutes keep the
            // constructor's setting.
            FishCount = new RangeViewModel(model.FishCount, this) {IsRightInfinityPossible = false};
            // Only BbAmount also receives the matching value from ReportHandDataFilter.Default.
            BbAmount = new RangeViewModel(model.BbAmount, ReportHandDataFilter.Default.BbAmount, this);
            PlayersInHand = new RangeViewModel(model.PlayersInHand, this) {IsRightInfinityPossible = false};
            TableSize = new RangeViewModel(model.TableSize, this) {IsRightInfinityPossible = false};
            InitialStacksize = new RangeViewModel(model.InitialStacksize, this);
            DistanceToFish = model.DistanceToFish;
            // The view model's FishVpip is loaded from the model's MaxFishVpip, and GetModel
            // writes it back there.
            FishVpip = new RangeViewModel(model.MaxFishVpip, this) {IsRightInfinityPossible = false};
            CurrentSessionLengthMinutes = new RangeViewModel(model.CurrentSessionLengthMinutes, this);

            #region enable onchange processing

            // Set last, so range edits made after loading reach FilterChanged and _observer.
            _allowOnChange = true;

            #endregion
        }

        /// <summary>
        /// Writes the current state into the given instance and returns that same instance. Each
        /// range and dialog child produces its own part through its GetModel, so the children must
        /// be set, as SetModel does.
        /// </summary>
        public override ReportHandDataFilter GetModel(ReportHandDataFilter model)
        {
            model.Room = Room;
            model.IsZoom = IsZoom;
            model.IsCap = IsCap;
            model.IsRegularTable = IsRegularTable;

            model.IsLimit = IsLimit;
            model.IsPotLimit = IsPotLimit;
            model.WentToShowdown = WentToShowdown;
            model.IsNoLimit = IsNoLimit;

            model.FishCount = FishCount.GetModel();
            model.BbAmount = BbAmount.GetModel();
            model.PlayersInHand = PlayersInHand.GetModel();
            model.TableSize = TableSize.GetModel();
            model.InitialStacksize = InitialStacksize.GetModel();
            model.DistanceToFish = DistanceToFish;
            model.MaxFishVpip = FishVpip.GetModel();
            model.CurrentSessionLengthMinutes = CurrentSessionLengthMinutes.GetModel();

            model.WonHand = WonHand;
            var preflopRange = PreflopRange.GetModel();
            // Any selected cell keeps the range. For example, one true entry among the 169 gives a
            // PreflopRangeHoldem, while an all-false grid stores null, so the filter holds no
            // preflop range.
            model.PreflopRange = preflopRange.Any(x => x)
                ? new PreflopRangeHoldem(preflopRange)
                : null;
            model.SomeonePostedBlindsOutOfQueue = SomeonePostedBlindsOutOfQueue;

            model.ActionFilter = ActionFilter.GetModel();

            // The Positions property maps to the model's PlayerPositions.
            model.PlayerPositions = Positions.GetModel();
            model.PositionsOfFirstRaiser = PositionsOfFirstRaiser.GetModel();
            model.IsInPositionFlop = IsInPositionFlop;
            model.IsOutOfPositionFlop = IsOutOfPositionFlop;

            return model;
        }

        /// <summary>
        /// A new list is built on each read. It offers -5 to -1 and +1 to +5 and leaves out 0; a
        /// null DistanceToFish is kept as is by both SetModel and GetModel.
        /// </summary>
        public List<int> AvailableDistancesToFish => new List<int>
        {
            -5, -4, -3, -2, -1,
            +1,+2,+3,+4,+5
        };

        public List<Rooms?> AvailableRooms { get; set; }

        private Rooms? _room;

        /// <summary>
        /// Like every setter in this class, it raises PropertyChanged even when the value is
        /// unchanged. It does not itself report a filter change.
        /// </summary>
        public Rooms? Room
        {
            get { return _room; }
            set
            {
                _room = value;
                RaisePropertyChanged(nameof(Room));
            }
        }

        #region FishCount

        private RangeViewModel _fishCount;

        public RangeViewModel FishCount
        {
            get { return _fishCount; }
            set
            {
                _fishCount = value;
                RaisePropertyChanged(nameof(FishCount));
            }
        }

        #endregion

        #region BbAmount

        private RangeViewModel _bbAmount;

        public RangeViewModel BbAmount
        {
            get { return _bbAmount; }
            set
            {
                _bbAmount = value;
                RaisePropertyChanged(nameof(BbAmount));
            }
        }

                #endregion

        #region IsZoom

        private bool _isZoom;

        public bool IsZoom
        {
            get { return _isZoom; }
            set
            {
                _isZoom = value;
                RaisePropertyChanged(nameof(IsZoom));
            }
        }

        #endregion

        #region IsCap

        private bool _isCap;

        public bool IsCap
        {
            get { return _isCap; }
            set
            {
                _isCap = value;
                RaisePropertyChanged(nameof(IsCap));
            }
        }

        #endregion

        #region IsRegularTable

        private bool _isRegularTable;

        public bool IsRegularTable
        {
            get { return _isRegularTable; }
            set
            {
                _isRegularTable = value;
                RaisePropertyChanged(nameof(IsRegularTable));
            }
        }

        #endregion

        #region IsLimit

        private bool _isLimit;

        public bool IsLimit
        {
            get { return _isLimit; }
            set
            {
                _isLimit = value;
                RaisePropertyChanged(nameof(IsLimit));
            }
        }

        #endregion

        #region IsPotLimit

        private bool _isPotLimit;

        public bool IsPotLimit
        {
            get { return _isPotLimit; }
            set
            {
                _isPotLimit = value;
                RaisePropertyChanged(nameof(IsPotLimit));
            }
        }

        #endregion

        #region IsNoLimit

        private bool _isNoLimit;

        public bool IsNoLimit
        {
            get { return _isNoLimit; }
            set
            {
                _isNoLimit = value;
                RaisePropertyChanged(nameof(IsNoLimit));
            }
        }

        #endregion

        #region PlayersInHand

        private RangeViewModel _playersInHand;

        public RangeViewModel PlayersInHand
        {
            get { return _playersInHand; }
            set
            {
                _playersInHand = value;
                RaisePropertyChanged(nameof(PlayersInHand));
            }
        }

        #endregion

        #region TableSize

        private RangeViewModel _tableSize;

        public RangeViewModel TableSize
        {
            get { return _tableSize; }
            set
            {
                _tableSize = value;

                RaisePropertyChanged(nameof(TableSize));
            }
        }

        #endregion

        #region InitialStacksize

        private RangeViewModel _initialStacksize;

        public RangeViewModel InitialStacksize
        {
            get { return _initialStacksize; }
            set
            {
                _initialStacksize = value;
                RaisePropertyChanged(nameof(InitialStacksize));
            }
        }

        #endregion

        #region WentToShowdown

        /// <summary>
        /// Nullable, so a third state, null, is copied both ways with true and false.
        /// </summary>
        private bool? _wentToShowdown;

        public bool? WentToShowdown
        {
            get { return _wentToShowdown; }
            set
            {
                _wentToShowdown = value;
                RaisePropertyChanged(nameof(WentToShowdown));
            }
        }

        #endregion

        #region DistanceToFish

        /// <summary>
        /// Null when no distance is chosen; otherwise one of the AvailableDistancesToFish values.
        /// </summary>
        private int? _distanceToFish;

        public int? DistanceToFish
        {
            get { return _distanceToFish; }
            set
            {
                _distanceToFish = value;
                RaisePropertyChanged(nameof(DistanceToFish));
            }
        }

        #endregion

        #region FishVpip

        private RangeViewModel _fishVpip;
        public RangeViewModel FishVpip
        {
            get { return _fishVpip; }
            set
            {
                _fishVpip = value;

                RaisePropertyChanged(nameof(FishVpip));
            }
        }

        #endregion

        #region CurrentSessionLengthMinutes

        private RangeViewModel _currentSessionLengthMinutes;
        public RangeViewModel CurrentSessionLengthMinutes
        {
            get { return _currentSessionLengthMinutes; }
            set
            {
                _currentSessionLengthMinutes = value;
                RaisePropertyChanged(nameof(CurrentSessionLengthMinutes));
            }
        }

        #endregion

        #region PreflopRange

        private PreflopRangeDialogViewModel _range;
        public PreflopRangeDialogViewModel PreflopRange
        {
            get { return _range; }
            set
            {
                _range = value;
                RaisePropertyChanged(nameof(PreflopRange));
            }
        }
        #endregion

        #region WonHand

        private bool _wonHand;

        public bool WonHand
        {
            get { return _wonHand; }
            set
            {
                _wonHand = value;
                RaisePropertyChanged(nameof(WonHand));
            }
        }

        #endregion

        #region SomeonePostedBlindsOutOfQueue

        /// <summary>
        /// Backing field for SomeonePostedBlindsOutOfQueue, copied both ways like the other flags.
        /// </summary>
        private bool _someoneSomeonePostedBlindsOutOfQueue;

        public bool SomeonePostedBlindsOutOfQueue
        {
            get { return _someoneSomeonePostedBlindsOutOfQueue; }
            set
            {
                _someoneSomeonePostedBlindsOutOfQueue = value;
                RaisePropertyChanged(nameof(SomeonePostedBlindsOutOfQueue));
            }
        }

        #endregion
        #region ActionFilter

        private ReportHandDataActionFilterViewModel _actionFilter;
        public ReportHandDataActionFilterViewModel ActionFilter
        {
            get { return _actionFilter; }
            set
            {
                _actionFilter = value;
                RaisePropertyChanged(nameof(ActionFilter));
            }
        }

        #endregion

        #region Player

        #region Position

        #region PlayerPostions

        private PositionsDialogViewModel _playerPositions;

        public PositionsDialogViewModel Positions
        {
            get { return _playerPositions; }
            set
            {
                _playerPositions = value;
                RaisePropertyChanged(nameof(Positions));
            }
        }

        #endregion

        #region PositionsOfFirstRaiser

        private PositionsDialogViewModel _positionsOfFirstRaiser;

        public PositionsDialogViewModel PositionsOfFirstRaiser
        {
            get { return _positionsOfFirstRaiser; }
            set
            {
                _positionsOfFirstRaiser = value;
                RaisePropertyChanged(nameof(PositionsOfFirstRaiser));
            }
        }

        #endregion

        #region InPositionFlop

        private bool _isInPositionFlop;

        public bool IsInPositionFlop
        {
            get { return _isInPositionFlop; }
            set
            {
                _isInPositionFlop = value;
                RaisePropertyChanged(nameof(IsInPositionFlop));
            }
        }

        #endregion

        #region OutOfPositionFlop

        private bool _isOutOfPositionFlop;

        public bool IsOutOfPositionFlop
        {
            get { return _isOutOfPositionFlop; }
            set
            {
                _isOutOfPositionFlop = value;
                RaisePropertyChanged(nameof(IsOutOfPositionFlop));
            }
        }

        #endregion

        #endregion

        #endregion


        /// <summary>
        /// Callback from the child RangeViewModels. The range argument is not read: the whole
        /// filter is rebuilt from every property, not just the range that changed.
        /// </summary>
        public void OnRangeChanged(ZenreVex.Common.Range range)
        {
            // Blocks reports while SetModel is loading, so the child constructors and setters
            // cannot send out a partial filter.
            if (!_allowOnChange) return;
            // Calls the parameterless GetModel, and the same instance goes to both receivers
            // below, so a change one makes to it is seen by the other.
            var fo = GetModel();

            FilterChanged?.Invoke(fo);

            // Runs after the FilterChanged subscribers, so it receives the filter after they have
            // handled it.
            _observer?.OnReportHandDataFilterChanged(fo);
        }

        /// <summary>
        /// Treats any property change as a filter change. It passes null because no range is
        /// involved, which works because OnRangeChanged ignores its argument.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Checks the same gate that OnRangeChanged checks again.
            if (_allowOnChange)
            {
                OnRangeChanged(null);
            }
        }
    }
}
