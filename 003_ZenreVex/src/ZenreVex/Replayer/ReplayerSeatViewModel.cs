/*
 * A view model for one seat in the hand replayer. SetState copies a ReplayerSeatState into
 * bindable properties, and the two Animate methods compare a pair of states and fire events that
 * the view turns into chip, action, fold and activity animations. Arrange turns the profile's
 * fractional seat coordinates into pixel bounds, card rectangles, chip points and font sizes for
 * the current replayer size. Most setters raise a change notification only when the value really
 * changes, using a tolerance for doubles. Arrange reads PocketCards and SeatNmb, so it reflects
 * whatever the last SetState stored.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Poker;
using ZenreVex.Replayer.Chips;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ZenreVex.Replayer
{
    public partial class ReplayerSeatViewModel : ObservableObject
    {
        /// <summary>
        /// The first argument is the change in raw chip amount between two states; the second is a
        /// change in the displayed bet, which may be in big blinds.
        /// </summary>
        public delegate void OnExtraChipsAnimated(double deltaChipsAmount, double deltaBetAmount);
        /// <summary>
        /// Carries the rounded amount won from the pot and a displayed-amount value;
        /// AnimateStateSwitchToNext passes 0.0 for the second.
        /// </summary>
        public delegate void OnChipsToWinnerAnimated(double wonChips, double wonAmount);

        /// <summary>
        /// The Animate methods invoke these events directly, so each event they reach needs a
        /// subscriber; only the two Raise helpers at the end use a null-conditional call.
        /// </summary>
        public event Action ChipsAnimated;
        public event Action ChipsBackAnimated;
        public event Action<Point> ChipsToPotAnimated;
        public event Action<Point> ChipsToPotBackAnimated;
        public event OnExtraChipsAnimated ExtraChipsAnimated;
        public event OnExtraChipsAnimated ExtraChipsBackAnimated;
        public event OnChipsToWinnerAnimated ChipsToWinnerAnimated;
        public event Action<ActionTypes> ActionAnimated;
        public event Action IsActiveAnimated;
        public event Action FoldAnimated;
        public event Action FoldBackAnimated;

        /// <summary>
        /// Read by AnimateStateSwitchToPrevious for the point that chips return from when a street
        /// is undone.
        /// </summary>
        public ReplayerHandViewModel ParentHandViewModel { get; set; }
        /// <summary>
        /// Copied from the state in SetState and used by Arrange to look up this seat's position
        /// data for the table size.
        /// </summary>
        public int SeatNmb;
        /// <summary>
        /// Supplies chip denominations and heap limits to the ChipsAmount setter, so it must be set
        /// before any bet that changes the chip amount is applied.
        /// </summary>
        public ReplayerProfile ReplayerProfile { get; set; }

        /// <summary>
        /// Taken from the seat position data in Arrange, so the view knows which side of the chips
        /// to draw the bet label on.
        /// </summary>
        private bool _isBetAmountToTheLeftOfChips;
        public bool IsBetAmountToTheLeftOfChips
        {
            get { return _isBetAmountToTheLeftOfChips; }
            set
            {
                _isBetAmountToTheLeftOfChips = value;
                RaisePropertyChanged();
            }
        }

        private RectViewModel _seatBounds;
        public RectViewModel SeatBounds
        {
            get { return _seatBounds; }
            set
            {
                _seatBounds = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Two face-down card slots whose pixel bounds are rebuilt on every Arrange.
        /// </summary>
        private List<ReplayerCardViewModel> _hiddenCards;
        public List<ReplayerCardViewModel> HiddenCards
        {
            get { return _hiddenCards; }
            set
            {
                _hiddenCards = value;
                RaisePropertyChanged();
            }
        }

        private List<ReplayerCardViewModel> _visibleCards;
        public List<ReplayerCardViewModel> VisibleCards
        {
            get { return _visibleCards; }
            set
            {
                _visibleCards = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Stored already offset by one chip width from the scaled seat point; see Arrange.
        /// </summary>
        private Point _chipsLeftBottomCorner;
        public Point ChipsLeftBottomCorner
        {
            get { return _chipsLeftBottomCorner; }
            set
            {
                _chipsLeftBottomCorner = value;
                RaisePropertyChanged();
            }
        }

        private Point _dealerChipPoint;
        public Point DealerChipPoint
        {
            get { return _dealerChipPoint; }
            set
            {
                _dealerChipPoint = value;
                RaisePropertyChanged();
            }
        }

        private double _chipWidth;
        public double ChipWidth
        {
            get { return _chipWidth; }
            set
            {
                _chipWidth = value;
                RaisePropertyChanged();
            }
        }

        private double _cardWidth;
        public double CardWidth
        {
            get { return _cardWidth; }
            set
            {
                _cardWidth = value;
                RaisePropertyChanged();
            }
        }

        private double _nicknameFontSize;
        public double NicknameFontSize
        {
            get { return _nicknameFontSize; }
            set
            {
                _nicknameFontSize = value;
                RaisePropertyChanged();
            }
        }

        private double _stacksizeFontSize;
        public double StacksizeFontSize
        {
            get { return _stacksizeFontSize; }
            set
            {
                _stacksizeFontSize = value;
                RaisePropertyChanged();
            }
        }

        private double _actionFontSize;
        public double ActionFontSize
        {
            get { return _actionFontSize; }
            set
            {
                _actionFontSize = value;
                RaisePropertyChanged();
            }
        }

        private double _positionFontSize;
        public double PositionFontSize
        {
            get { return _positionFontSize; }
            set
            {
                _positionFontSize = value;
                RaisePropertyChanged();
            }
        }

        private string _stacksizeForeground;
        public string StacksizeForeground
        {
            get { return _stacksizeForeground; }
            set
            {
                _stacksizeForeground = value;
            }
        }

        /// <summary>
        /// Holds either the chip stack or the stack in big blinds, depending on the config flag
        /// read in SetState.
        /// </summary>
        private double _stacksize;
        public double Stacksize
        {
            get { return _stacksize; }
            set
            {
                // The tolerance check avoids notifying when only floating-point noise differs
                // between two states.
                bool changed = !value.IsAlmostEqual(_stacksize);
                _stacksize = value;
                if (changed)
                    RaisePropertyChanged();
            }
        }

        private string _nickname;
        public string Nickname
        {
            get { return _nickname; }
            set
            {
                _nickname = value;
            }
        }

        private double _betAmount;
        public double BetAmount
        {
            get { return _betAmount; }
            set
            {
                bool changed = !value.IsAlmostEqual(_betAmount);
                _betAmount = value;
                if (changed)
                    RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Always holds the raw bet (never the big-blind value), so the drawn chip heaps match real
        /// money even when BetAmount shows big blinds.
        /// </summary>
        private double _chipsAmount;
        public double ChipsAmount
        {
            get { return _chipsAmount; }
            set
            {
                bool changed = !value.IsAlmostEqual(_chipsAmount);
                _chipsAmount = value;
                if (changed)
                {
                    // Heaps are rebuilt only on a real change: the amount is split into profile
                    // chips, then grouped under the profile's heap and chips-per-heap limits.
                    ChipHeaps = ChipHelper.GetChipHeaps(ChipHelper.GetChips(value, ReplayerProfile.Chips), ReplayerProfile.MaxChipHeapsInBet, ReplayerProfile.MaxChipsInHeap);
                    RaisePropertyChanged();
                }
            }
        }

        private List<List<ReplayerChip>> _chipHeaps;
        public List<List<ReplayerChip>> ChipHeaps
        {
            get { return _chipHeaps; }
            set
            {
                _chipHeaps = value;
                RaisePropertyChanged();
            }
        }

        private Positions _position;
        public Positions Position
        {
            get { return _position; }
            set
            {
                bool changed = value != _position;
                _position = value;
                if (changed)
                    RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A plain property with no change notification, unlike its neighbours.
        /// </summary>
        public bool IsDealer { get; set; }

        private bool _isFolded;
        public bool IsFolded
        {
            get { return _isFolded; }
            set
            {
                bool changed = value != _isFolded;
                _isFolded = value;

                if (changed)
                    RaisePropertyChanged();
            }
        }

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                bool changed = value != _isActive;
                _isActive = value;
                if (changed)
                    RaisePropertyChanged();
            }
        }

        private bool _isCardsVisible;
        public bool IsCardsVisible
        {
            get { return _isCardsVisible; }
            set
            {
                bool changed = value != _isCardsVisible;
                _isCardsVisible = value;

                if (changed)
                    RaisePropertyChanged();
            }
        }

        private bool _isCardsHidden;
        public bool IsCardsHidden
        {
            get { return _isCardsHidden; }
            set
            {
                bool changed = value != _isCardsHidden;
                _isCardsHidden = value;

                if (changed)
                    RaisePropertyChanged();
            }
        }

        private List<Card> _pocketCards;
        public List<Card> PocketCards
        {
            get { return _pocketCards; }
            set
            {
                // Compares references: a new list with the same cards counts as a change, while
                // editing the same list in place raises nothing.
                bool changed = !ReferenceEquals(value, _pocketCards);
                _pocketCards = value;
                if (changed)
                    RaisePropertyChanged();
            }
        }

        private string _colorMarker;
        public string ColorMarker
        {
            get { return _colorMarker; }
            set
            {
                // String != compares contents, so reassigning an equal marker string raises no
                // notification.
                bool changed = (value != _colorMarker);
                _colorMarker = value;
                if (changed)
                    RaisePropertyChanged();
            }
        }

        private Point _colorMarkerTopLeft;
        public Point ColorMarkerTopLeft
        {
            get { return _colorMarkerTopLeft; }
            set
            {
                _colorMarkerTopLeft = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Unlike most neighbours, this setter notifies even when the value is unchanged.
        /// </summary>
        private double? _equity;
        public double? Equity
        {
            get
            {
                return _equity;
            }
            set
            {
                _equity = value;
                RaisePropertyChanged();
            }
        }

        public void SetState(ReplayerSeatState state)
        {
            // The config flag chooses between the big-blind and plain stack; both are rounded
            // before storing.
            Stacksize = (ConfigReplayer.I.ShowBbsInsteadOfAmounts ? state.StacksizeInBB : state.Stacksize).Rounded();
            Nickname = state.Nickname;
            SetBetAmount(state);
            Position = state.Player.Position;
            IsDealer = state.IsDealer;
            IsFolded = state.IsFolded;
            IsActive = state.IsActive;
            IsCardsVisible = state.IsCardsVisible;
            IsCardsHidden = state.IsCardsHidden;

            // Null when the state has no pocket cards, which makes Arrange set VisibleCards to
            // null.
            PocketCards = state.PocketCards?.ListCards;
            // A plain field, so no notification; it matters only to the next Arrange call.
            SeatNmb = state.SeatNmb;

            ColorMarker = state.ColorMarker;
            Equity = state.EquityPercents;
        }

        /// <summary>
        /// Returns how much the displayed bet moved. For example, with big blinds shown, a previous
        /// display of 2 and a state BetAmountInBB of 6 give 6 - 2 = 4.
        /// </summary>
        public double SetBetAmount(ReplayerSeatState state)
        {
            double previousBetAmount = BetAmount;

            BetAmount = (ConfigReplayer.I.ShowBbsInsteadOfAmounts ? state.BetAmountInBB : state.BetAmount).Rounded();
            // Raw amount on purpose, so the chip heaps stay in money units whatever the display
            // mode.
            ChipsAmount = state.BetAmount.Rounded();

            return BetAmount - previousBetAmount;
        }

        /// <summary>
        /// Fires the events for moving one step forward, from prevState to curState.
        /// </summary>
        public void AnimateStateSwitchToNext(ReplayerSeatState prevState, ReplayerSeatState curState)
        {
            // At the final state only the pot-to-winner animation runs, with the rounded won
            // amount, and bet, action, activity and fold changes are not animated.
            if (curState.ParentHandState.IsFinalState)
            {
                ChipsToWinnerAnimated(curState.AmountInWonPot.Rounded(), 0.0);
                return;
            }

            // Only a bet that is nonzero and different from before is animated, so a bet dropping
            // to zero fires nothing here.
            if (!curState.BetAmount.IsAlmostZero() && !curState.BetAmount.IsAlmostEqual(prevState.BetAmount))
            {
                // A bet from nothing makes chips appear; otherwise only the added chips are
                // animated.
                if (prevState.BetAmount.IsAlmostZero())
                    ChipsAnimated();
                else
                    ExtraChipsAnimated(curState.BetAmount - prevState.BetAmount, SetBetAmount(prevState));
            }

            // Shows the action label only for the seat that acted last.
            if (curState.DidActionLast)
                ActionAnimated(curState.LastActionType);

            // Fires for activity turning on and for it turning off.
            if (curState.IsActive != prevState.IsActive)
                IsActiveAnimated();

            // Fires only on the switch into folded, not while a seat stays folded.
            if (curState.IsFolded && !prevState.IsFolded)
                FoldAnimated();
        }

        /// <summary>
        /// Fires the events for stepping back; an undone final state animates nothing.
        /// </summary>
        public void AnimateStateSwitchToPrevious(ReplayerSeatState prevState, ReplayerSeatState curState)
        {
            if (prevState.ParentHandState.IsFinalState)
                return;

            // When the state being undone dealt the board, chips that went into the pot travel
            // back out from the hand's pot start point, but only if the restored state had a bet.
            if (prevState.ParentHandState.IsBoardDealingState)
            {
                if (!curState.BetAmount.IsAlmostZero())
                {
                    ChipsToPotBackAnimated(ParentHandViewModel.PotChipsStartPoint);
                }
            }
            else if (!curState.BetAmount.IsAlmostEqual(prevState.BetAmount))
            {
                // A bet that vanishes is first reset to prevState's values so the chips are on
                // display, then animated back.
                if (curState.BetAmount.IsAlmostZero())
                {
                    SetBetAmount(prevState);
                    ChipsBackAnimated();
                }
                else
                {
                    // A bet that only changes size animates the raw chip difference with a zero
                    // displayed-amount change.
                    ExtraChipsBackAnimated(curState.BetAmount - prevState.BetAmount, 0);
                }
            }

            // The action label of the state being undone is replayed.
            if (prevState.DidActionLast)
                ActionAnimated(prevState.LastActionType);

            // Reverses a fold only when the restored state is unfolded and the undone one was
            // folded.
            if (!curState.IsFolded && prevState.IsFolded)
                FoldBackAnimated();

            // As when stepping forward, any activity change fires.
            if (curState.IsActive != prevState.IsActive)
                IsActiveAnimated();
        }

        /// <summary>
        /// Profile coordinates are fractions of the replayer size. If the profile has no data for
        /// this seat and table size, nothing is changed.
        /// </summary>
        public void Arrange(Size replayerSize, ReplayerProfile profile, int tableSize)
        {
            ReplayerSeatPositionData seatPositionData = profile.GetSeatData(SeatNmb, tableSize);
            double width = replayerSize.Width, height = replayerSize.Height;
            if (seatPositionData != null)
            {
                // Example: SeatPosition.X of 0.1 at a width of 800 puts the seat's left edge at 80
                // pixels.
                SeatBounds = new RectViewModel(new Rect(
                    seatPositionData.SeatPosition.X * replayerSize.Width,
                    seatPositionData.SeatPosition.Y * replayerSize.Height,
                    profile.SeatWidth * replayerSize.Width,
                    profile.SeatHeight * replayerSize.Height));

                // Card heights come from card width times the card ratio times the replayer width,
                // not its height, so cards keep their shape when the window is stretched.
                HiddenCards = new List<ReplayerCardViewModel>
                {
                    new ReplayerCardViewModel
                                            {
                                                IsHidden = true,
                                                Bounds = new Rect(
                                                    seatPositionData.HiddenHoldemCard1.X * width,
                                                    seatPositionData.HiddenHoldemCard1.Y * height,
                                                    profile.HiddenHoldemCardWidth * width,
                                                    profile.HiddenHoldemCardWidth * CardView.HeightToWidthRatio * width)
                                            },
                    new ReplayerCardViewModel
                                            {
                                                IsHidden = true,
                                                Bounds = new Rect(
                                                    seatPositionData.HiddenHoldemCard2.X * width,
                                                    seatPositionData.HiddenHoldemCard2.Y * height,
                                                    profile.HiddenHoldemCardWidth * width,
                                                    profile.HiddenHoldemCardWidth * CardView.HeightToWidthRatio * width)
                                            },
                };

                // With any pocket cards present, indexes 0 and 1 are read, so a non-empty list
                // needs two cards.
                VisibleCards = PocketCards != null && PocketCards.Count > 0
                    ? new List<ReplayerCardViewModel>
                    {
                        new ReplayerCardViewModel
                        {
                            Bounds = new Rect(
                                seatPositionData.ShownHoldemCard1.X * width,
                                seatPositionData.ShownHoldemCard1.Y * height,
                                profile.VisibleHoldemCardWidth * width,
                                profile.VisibleHoldemCardWidth * CardView.HeightToWidthRatio * width),
                            Card = PocketCards[0]
                        },
                        new ReplayerCardViewModel
                        {
                            Card = PocketCards[1],
                            Bounds = new Rect(
                                seatPositionData.ShownHoldemCard2.X * width,
                                seatPositionData.ShownHoldemCard2.Y * height,
                                profile.VisibleHoldemCardWidth * width,
                                profile.VisibleHoldemCardWidth * CardView.HeightToWidthRatio * width),
                        }
                    }
                    : null;
                
                DealerChipPoint = seatPositionData.DealerChipPosition.Scale(width, height);
                IsBetAmountToTheLeftOfChips = seatPositionData.ChipAmountToTheLeftOfChips;

                // Scales with width relative to 700, floored at 11 and capped at the profile size.
                // Example: a profile size of 14 at a width of 350 gives 7, raised to 11; at 1400
                // it gives 28, capped to 14. A profile size below 11 is used as is.
                NicknameFontSize = Math.Min(profile.NicknameFontSize, Math.Max(11, profile.NicknameFontSize * replayerSize.Width / 700));
                StacksizeFontSize = Math.Min(profile.StacksizeFontSize, Math.Max(11, profile.StacksizeFontSize * replayerSize.Width / 700));
                // Stays between 14 and 18 and reaches 18 at a width of 700.
                ActionFontSize = Math.Min(18, Math.Max(14, 18 * replayerSize.Width / 700));
                // Never larger than the stack font and never above 12.
                PositionFontSize = Math.Min(StacksizeFontSize, 12);
                StacksizeForeground = profile.StacksizeForeground;

                // The chip width is a fraction of the replayer width only, so chips stay round at
                // any aspect ratio.
                ChipWidth = replayerSize.Width * profile.ChipWidth;
                // The scaled point is moved by minus one chip width along the vertical axis before
                // it is stored.
                ChipsLeftBottomCorner = seatPositionData.ChipsLeftBottomCorner.Scale(width, height).Shift(0, -ChipWidth);
                ColorMarkerTopLeft = seatPositionData.ColorMarkerTopLeft.Scale(width, height);
            }
        }

        /// <summary>
        /// Lets outside code fire the pot animation; a missing subscriber is ignored.
        /// </summary>
        public void RaiseChipsToPotAnimated(Point potCenter)
        {
            ChipsToPotAnimated?.Invoke(potCenter);
        }

        public void RaiseExtraChipsBackAnimated(double deltaChipsAmount, double deltaBetAmount)
        {
            ExtraChipsBackAnimated?.Invoke(deltaChipsAmount, deltaBetAmount);
        }

        /// <summary>
        /// Shows the stack and bet as stored, so in big-blind mode these are big-blind values.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1}): {2}", Nickname, Stacksize, BetAmount);
        }
    }
}
