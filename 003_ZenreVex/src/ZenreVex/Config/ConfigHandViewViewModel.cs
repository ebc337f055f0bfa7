/*
 * Edits the display settings for a hand view and keeps a live preview of them. SetModel copies a
 * ConfigHandView into bindable properties, wrapping each color string in a ColorPickerViewModel,
 * and GetModel writes those properties back into a supplied model and returns it. Every property
 * setter raises PropertyChanged and every color picker raises SelectedColorChanged, and both
 * routes end in RefreshHand. RefreshHand parses a fixed sample hand history on a background task,
 * then builds a new HandView from the current settings and assigns it to Hand. Hand is kept out of
 * this loop because RefreshHand itself assigns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// The generic base is bound to ConfigHandView and receives ConfigHandView.I from the
    /// constructor.
    /// </summary>
    public class ConfigHandViewViewModel : ConfigViewModelBase<ConfigHandView>
    {
        /// <summary>
        /// These color pickers are created by MakeColorLazy in SetModel and stay null until it
        /// runs, so GetModel needs SetModel to have been called first.
        /// </summary>
        private ColorPickerViewModel _backgroundColor;
        private ColorPickerViewModel potColor;
        private ColorPickerViewModel infoColor;
        private ColorPickerViewModel groupColor;
        private ColorPickerViewModel heartsColor;
        private ColorPickerViewModel spadesColor;
        private ColorPickerViewModel diamondsColor;
        private ColorPickerViewModel clubsColor;
        /// <summary>
        /// SetModel fills this with ten entries, one per listed position. GetModel indexes each key
        /// directly, so a dictionary missing any of them would throw KeyNotFoundException.
        /// </summary>
        private Dictionary<Positions, ColorPickerViewModel> _positionsColors;
        /// <summary>
        /// Sizes are copied from and to the model unchanged; no range check is made in this class.
        /// </summary>
        private double actionFontSize;
        private double _herosActionFontSize;
        private double potFontSize;
        private double groupFontSize;
        private double infoFontSize;
        private double stacksizeFontSize;
        private double cardsSize;
        /// <summary>
        /// Amount display flags; the chips flag is paired with the model's AmountInDollars.
        /// </summary>
        private bool _isAmountInBB;
        private bool _isAmountInChips;
        private bool _doNotShowAmount;
        /// <summary>
        /// Action row layout flags; IsEveryActionInANewRow is paired with the model's
        /// IsEveryActionInOneRow.
        /// </summary>
        private bool _isAllActionsInARow;
        private bool _isActionsInRoundPerRow;
        private bool _isEveryActionInANewRow;
        private bool _isHerosActionBold;
        /// <summary>
        /// Pot placement flags. Only above and under are stored in the model; right-of is derived
        /// from them in SetModel.
        /// </summary>
        private bool _isPotAboveBoardCards;
        private bool _isPotUnderBoardCards;
        private bool _isPotToTheRightOfBoardCards;
        private bool _isPotInScopes;
        /// <summary>
        /// Group placement flags. Only above and below are stored in the model; left-of is derived
        /// from them in SetModel.
        /// </summary>
        private bool _isGroupdOnTheLeftOfCards;
        private bool _isGroupAboveCards;
        private bool _isGroupBelowCards;
        private bool _showEffStacksize;
        private string _actionSeprator;
        private ColorPickerViewModel _cardsAbbreviationColor;
        private bool _showBlindsLevelBeforeCards;
        private bool _showAnte;
        /// <summary>
        /// Preview produced by RefreshHand.
        /// </summary>
        private HandView _hand;
        private bool _autoReplay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(ConfigHandView model)
        {
            // Each assignment here goes through a setter that raises PropertyChanged, and
            // OnPropertyChanged answers with RefreshHand. Loading a model therefore starts one
            // refresh per property set in this method, and each refresh later assigns Hand.
            BackgroundColor = MakeColorLazy(model.BackgroundColor);
            PotColor = MakeColorLazy(model.PotColor);
            InfoColor = MakeColorLazy(model.InfoColor);
            GroupColor = MakeColorLazy(model.GroupColor);
            HeartsColor = MakeColorLazy(model.HeartsColor);
            SpadesColor = MakeColorLazy(model.SpadesColor);
            DiamondsColor = MakeColorLazy(model.DiamondsColor);
            ClubsColor = MakeColorLazy(model.ClubsColor);
            // A new dictionary replaces the old one, so bindings get a single PositionsColors
            // change. Dictionary raises no change notifications of its own.
            PositionsColors = new Dictionary<Positions, ColorPickerViewModel>()
            {
                {Positions.UTG, MakeColorLazy(model.UtgColor)},
                {Positions.UTG1, MakeColorLazy(model.Utg1Color)},
                {Positions.UTG2, MakeColorLazy(model.Utg2Color)},
                {Positions.MP, MakeColorLazy(model.MpColor)},
                {Positions.MP1, MakeColorLazy(model.Mp1Color)},
                {Positions.MP2, MakeColorLazy(model.Mp2Color)},
                {Positions.CO, MakeColorLazy(model.COColor)},
                {Positions.BTN, MakeColorLazy(model.BtnColor)},
                {Positions.SB, MakeColorLazy(model.SBColor)},
                {Positions.BB, MakeColorLazy(model.BBColor)}
            };
            ActionFontSize = model.ActionFontSize;
            HerosActionFontSize = model.HerosActionFontSize;
            PotFontSize = model.PotFontSize;
            GroupFontSize = model.GroupFontSize;
            InfoFontSize = model.InfoFontSize;
            // The view's CardsSize is the model's CardsWidth.
            CardsSize = model.CardsWidth;
            StacksizeFontSize = model.StacksizeFontSize;
            IsAllActionsInARow = model.IsAllActionInOneRow;
            IsActionsInRoundPerRow = model.IsOneActionRoundInOneRow;
            IsEveryActionInANewRow = model.IsEveryActionInOneRow;
            IsAmountInBB = model.AmountInBB;
            // Chips in the view map to AmountInDollars in the model.
            IsAmountInChips = model.AmountInDollars;
            DoNotShowAmount = model.ToNotShowAmount;
            IsPotAboveBoardCards = model.IsPotAboveBoardCards;
            IsPotInScopes = model.IsPotInScopes;
            IsPotUnderBoardCards = model.IsPotUnderBoardCards;
            // Right-of is true only when neither above nor under is set. Example: above false and
            // under false gives right true; above true and under false gives right false; both
            // true gives right false.
            IsPotToTheRightOfBoardCards = !model.IsPotUnderBoardCards && !model.IsPotAboveBoardCards;
            IsGroupAboveCards = model.IsGroupAboveBoardCards;
            IsGroupBelowCards = model.IsGroupUnderBoardCards;
            // Same rule as the pot: left-of is true only when the group is neither above nor below
            // the cards.
            IsGroupdOnTheLeftOfCards = !model.IsGroupAboveBoardCards && !model.IsGroupUnderBoardCards;
            ShowAnte = model.ShowAnte;
            ShowBlindsLevelBeforeCards = model.ShowBlindsLevelBeforeCards;
            IsHerosActionBold = model.IsHerosActionBold;
            ShowEffStacksize = model.ShowEffStacksize;
            // This picker is also subscribed to OnColorChanged, like the other colors.
            CardsAbbreviationColor = MakeColorLazy(model.CardsAbbreviationForeground);
            AutoReplay = model.AutoReplay;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ConfigHandView GetModel(ConfigHandView model)
        {
            // Writes into the caller's model instance rather than a copy, and reads SelectedColor
            // from pickers that are null until SetModel has run.
            model.BackgroundColor = BackgroundColor.SelectedColor;
            model.PotColor = PotColor.SelectedColor;
            model.InfoColor = InfoColor.SelectedColor;
            model.GroupColor = GroupColor.SelectedColor;
            model.HeartsColor = HeartsColor.SelectedColor;
            model.SpadesColor = SpadesColor.SelectedColor;
            model.DiamondsColor = DiamondsColor.SelectedColor;
            model.ClubsColor = ClubsColor.SelectedColor;
            // Each lookup throws KeyNotFoundException if its key is absent; SetModel adds all ten
            // keys.
            model.Utg1Color = PositionsColors[Positions.UTG1].SelectedColor;
            model.Utg2Color = PositionsColors[Positions.UTG2].SelectedColor;
            model.UtgColor = PositionsColors[Positions.UTG].SelectedColor;
            model.Mp1Color = PositionsColors[Positions.MP1].SelectedColor;
            model.Mp2Color = PositionsColors[Positions.MP2].SelectedColor;
            model.MpColor = PositionsColors[Positions.MP].SelectedColor;
            model.COColor = PositionsColors[Positions.CO].SelectedColor;
            model.BtnColor = PositionsColors[Positions.BTN].SelectedColor;
            model.SBColor = PositionsColors[Positions.SB].SelectedColor;
            model.BBColor = PositionsColors[Positions.BB].SelectedColor;
            model.ActionFontSize = ActionFontSize;
            model.HerosActionFontSize = HerosActionFontSize;
            model.PotFontSize = PotFontSize;
            model.GroupFontSize = GroupFontSize;
            model.InfoFontSize = InfoFontSize;
            model.CardsWidth = CardsSize;
            model.StacksizeFontSize = StacksizeFontSize;
            model.AmountInBB = IsAmountInBB;
            model.AmountInDollars = IsAmountInChips;
            model.ToNotShowAmount = DoNotShowAmount;
            model.IsAllActionInOneRow = IsAllActionsInARow;
            model.IsEveryActionInOneRow = IsEveryActionInANewRow;
            model.IsOneActionRoundInOneRow = IsActionsInRoundPerRow;
            // Only above and under are written back for the pot and the group. The right-of and
            // left-of flags are not persisted and are rebuilt from these two on the next SetModel.
            model.IsPotAboveBoardCards = IsPotAboveBoardCards;
            model.IsPotInScopes = IsPotInScopes;
            model.IsPotUnderBoardCards = IsPotUnderBoardCards;
            model.IsGroupAboveBoardCards = IsGroupAboveCards;
            model.IsGroupUnderBoardCards = IsGroupBelowCards;
            model.ShowAnte = ShowAnte;
            model.ShowBlindsLevelBeforeCards = ShowBlindsLevelBeforeCards;
            model.IsHerosActionBold = IsHerosActionBold;
            model.CardsAbbreviationForeground = CardsAbbreviationColor.SelectedColor;
            model.AutoReplay = AutoReplay;
            model.ShowEffStacksize = ShowEffStacksize;

            // The same instance that was passed in, now holding the current settings.
            return model;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ColorPickerViewModel MakeColorLazy(string color)
        {
            var vm = new ColorPickerViewModel(color);
            vm.SelectedColorChanged += OnColorChanged;
            return vm;
        }
        
        public List<double> AvailableFontSizes { get; set; }

        /// <summary>
        /// A plain auto-property that raises no change notification, so replacing the list after
        /// binding does not update the view.
        /// </summary>
        public List<double> AvailableCardSizes { get; set; }

        public ColorPickerViewModel BackgroundColor
        {
            get { return _backgroundColor; }
            // This setter and the ones below raise PropertyChanged on every assignment, even when
            // the value is unchanged, and each raise leads to a RefreshHand call.
            set
            {
                _backgroundColor = value;
                RaisePropertyChanged("BackgroundColor");
            }
        }

        public ColorPickerViewModel PotColor
        {
            get { return potColor; }
            set
            {
                potColor = value;
                RaisePropertyChanged("PotColor");
            }
        }

        public ColorPickerViewModel InfoColor
        {
            get { return infoColor; }
            set
            {
                infoColor = value;
                RaisePropertyChanged("InfoColor");
            }
        }

        public ColorPickerViewModel GroupColor
        {
            get { return groupColor; }
            set
            {
                groupColor = value;
                RaisePropertyChanged("GroupColor");
            }
        }

        public ColorPickerViewModel HeartsColor
        {
            get { return heartsColor; }
            set
            {
                heartsColor = value;
                RaisePropertyChanged("HeartsColor");
            }
        }

        public ColorPickerViewModel SpadesColor
        {
            get { return spadesColor; }
            set
            {
                spadesColor = value;
                RaisePropertyChanged("SpadesColor");
            }
        }

        public ColorPickerViewModel DiamondsColor
        {
            get { return diamondsColor; }
            set
            {
                diamondsColor = value;
                RaisePropertyChanged("DiamondsColor");
            }
        }

        public ColorPickerViewModel ClubsColor
        {
            get { return clubsColor; }
            set
            {
                clubsColor = value;
                RaisePropertyChanged("ClubsColor");
            }
        }

        public Dictionary<Positions, ColorPickerViewModel> PositionsColors
        {
            get { return _positionsColors; }
            // Replacing the dictionary raises this property's change. Color edits to its entries
            // reach RefreshHand through each picker's SelectedColorChanged instead.
            set
            {
                _positionsColors = value;
                RaisePropertyChanged("PositionsColors");
            }
        }

        public double ActionFontSize
        {
            get { return actionFontSize; }
            set
            {
                actionFontSize = value;
                RaisePropertyChanged("ActionFontSize");
            }
        }

        public double HerosActionFontSize
        {
            get { return _herosActionFontSize; }
            set
            {
                _herosActionFontSize = value;
                RaisePropertyChanged("HerosActionFontSize");
            }
        }

        public double PotFontSize
        {
            get { return potFontSize; }
            set
            {
                potFontSize = value;
                RaisePropertyChanged("PotFontSize");
            }
        }
        public double GroupFontSize
        {
            get { return groupFontSize; }
            set
            {
                groupFontSize = value;
                RaisePropertyChanged("GroupFontSize");
            }
        }

        public double InfoFontSize
        {
            get { return infoFontSize; }
            set
            {
                infoFontSize = value;
                RaisePropertyChanged("InfoFontSize");
            }
        }

        public double StacksizeFontSize
        {
            get { return stacksizeFontSize; }
            set
            {
                stacksizeFontSize = value;
                RaisePropertyChanged("StacksizeFontSize");
            }
        }

        public double CardsSize
        {
            get { return cardsSize; }
            set
            {
                cardsSize = value;
                RaisePropertyChanged("CardsSize");
            }
        }

        public bool IsAmountInBB
        {
            get { return _isAmountInBB; }
            set
            {
                _isAmountInBB = value;
                RaisePropertyChanged("IsAmountInBB");
            }
        }

        public bool IsAmountInChips
        {
            get { return _isAmountInChips; }
            set
            {
                _isAmountInChips = value;
                RaisePropertyChanged("IsAmountInChips");
            }
        }

        public bool DoNotShowAmount
        {
            get { return _doNotShowAmount; }
            set
            {
                _doNotShowAmount = value;
                RaisePropertyChanged("DoNotShowAmount");
            }
        }

        public bool IsAllActionsInARow
        {
            get { return _isAllActionsInARow; }
            set
            {
                _isAllActionsInARow = value;
                RaisePropertyChanged("IsAllActionsInARow");
            }
        }

        public bool IsActionsInRoundPerRow
        {
            get { return _isActionsInRoundPerRow; }
            set
            {
                _isActionsInRoundPerRow = value;
                RaisePropertyChanged("IsActionsInRoundPerRow");
            }
        }

        public bool IsEveryActionInANewRow
        {
            get { return _isEveryActionInANewRow; }
            set
            {
                _isEveryActionInANewRow = value;
                RaisePropertyChanged("IsEveryActionInANewRow");
            }
        }

        public bool IsHerosActionBold
        {
            get { return _isHerosActionBold; }
            set
            {
                _isHerosActionBold = value;
                RaisePropertyChanged("IsHerosActionBold");
            }
        }

        public bool IsPotAboveBoardCards
        {
            get { return _isPotAboveBoardCards; }
            set
            {
                _isPotAboveBoardCards = value;
                RaisePropertyChanged("IsPotAboveBoardCards");
            }
        }

        public bool IsPotUnderBoardCards
        {
            get { return _isPotUnderBoardCards; }
            set
            {
                _isPotUnderBoardCards = value;
                RaisePropertyChanged("IsPotUnderBoardCards");
            }
        }

        public bool IsPotToTheRightOfBoardCards
        {
            get { return _isPotToTheRightOfBoardCards; }
            // Set by SetModel's derivation or through binding. GetModel does not read it.
            set
            {
                _isPotToTheRightOfBoardCards = value;
                RaisePropertyChanged("IsPotToTheRightOfBoardCards");
            }
        }

        public bool IsPotInScopes
        {
            get { return _isPotInScopes; }
            set
            {
                _isPotInScopes = value;
                RaisePropertyChanged("IsPotInScopes");
            }
        }

        public bool IsGroupdOnTheLeftOfCards
        {
            get { return _isGroupdOnTheLeftOfCards; }
            // Set by SetModel's derivation or through binding. GetModel does not read it.
            set
            {
                _isGroupdOnTheLeftOfCards = value;
                RaisePropertyChanged("IsGroupdOnTheLeftOfCards");
            }
        }

        public bool IsGroupAboveCards
        {
            get { return _isGroupAboveCards; }
            set
            {
                _isGroupAboveCards = value;
                RaisePropertyChanged("IsGroupAboveCards");
            }
        }

        public bool IsGroupBelowCards
        {
            get { return _isGroupBelowCards; }
            set
            {
                _isGroupBelowCards = value;
                RaisePropertyChanged("IsGroupBelowCards");
            }
        }

        public bool ShowEffStacksize
        {
            get { return _showEffStacksize; }
            set
            {
                _showEffStacksize = value;
                RaisePropertyChanged("ShowEffStacksize");
            }
        }

        public string ActionSeprator
        {
            get { return _actionSeprator; }
            set
            {
                _actionSeprator = value;
                RaisePropertyChanged("ActionSeprator");
            }
        }

        public ColorPickerViewModel CardsAbbreviationColor
        {
            get { return _cardsAbbreviationColor; }
            set
            {
                _cardsAbbreviationColor = value;
                RaisePropertyChanged("CardsAbbreviationColor");
            }
        }

        public bool ShowBlindsLevelBeforeCards
        {
            get { return _showBlindsLevelBeforeCards; }
            set
            {
                _showBlindsLevelBeforeCards = value;
                RaisePropertyChanged("ShowBlindsLevelBeforeCards");
            }
        }

        public bool ShowAnte
        {
            get { return _showAnte; }
            set
            {
                _showAnte = value;
                RaisePropertyChanged("ShowAnte");
            }
        }

        public HandView Hand
        {
            get { return _hand; }
            // Assigned by RefreshHand inside the dispatcher callback. OnPropertyChanged ignores
            // this name.
            set
            {
                _hand = value;
                RaisePropertyChanged("Hand");
            }
        }

        public bool AutoReplay
        {
            get { return _autoReplay; }
            set
            {
                _autoReplay = value;
                RaisePropertyChanged("AutoReplay");
            }
        }

        /// <summary>
        /// Creates the card size list, hooks the class's own PropertyChanged, and starts the first
        /// preview build.
        /// </summary>
        public ConfigHandViewViewModel() : base(ConfigHandView.I)
        {
            // Eight card sizes from 10 to 24 in steps of 2.
            AvailableCardSizes = new List<double> { 10, 12, 14, 16, 18, 20, 22, 24 };
            // Subscribed before the first refresh, so every later setter call rebuilds the
            // preview.
            PropertyChanged += OnPropertyChanged;

            // RefreshHand is async void, so the constructor returns before Hand is set.
            RefreshHand();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // RefreshHand ends by setting Hand, which raises PropertyChanged("Hand"). Without this
            // early return, each refresh would start another refresh without end.
            if (e.PropertyName == nameof(Hand))
                return;

            RefreshHand();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void RefreshHand()
        {
            // A fixed sample tournament hand history with six seats. Every preview uses the same
            // text, so only the settings differ between refreshes.
            const string hh = "PokerStars Hand #111013460695: Tournament #858085477, $193.52+$6.48 USD Hold'em No Limit - Level II (15/30) - 2014/01/30 15:37:59 ET\r\nTable '858085477 1' 6-max Seat #6 is the button\r\nSeat 1: PlayerA (450 in chips) \r\nSeat 2: PlayerB (672 in chips) \r\nSeat 3: PlayerC (502 in chips) \r\nSeat 4: PlayerD (564 in chips) \r\nSeat 5: PlayerE (372 in chips) \r\nSeat 6: PlayerF (440 in chips) \r\nPlayerA: posts the ante 3\r\nPlayerB: posts the ante 3\r\nPlayerC: posts the ante 3\r\nPlayerD: posts the ante 3\r\nPlayerE: posts the ante 3\r\nPlayerF: posts the ante 3\r\nPlayerA: posts small blind 15\r\nPlayerB: posts big blind 30\r\n*** HOLE CARDS ***\r\nPlayerC: folds \r\nPlayerD: folds \r\nPlayerE: folds \r\nPlayerF: raises 30 to 60\r\nPlayerA: folds \r\nPlayerB: calls 30\r\n*** FLOP *** [3s Js Kh]\r\nPlayerB: checks \r\nPlayerF: bets 60\r\nPlayerB: calls 60\r\n*** TURN *** [3s Js Kh] [3c]\r\nPlayerB: checks \r\nPlayerF: checks \r\n*** RIVER *** [3s Js Kh 3c] [2d]\r\nPlayerB: checks \r\nPlayerF: bets 110\r\nPlayerB: calls 110\r\n*** SHOW DOWN ***\r\nPlayerF: shows [Tc 8c] (a pair of Threes)\r\nPlayerB: shows [Jc 7c] (two pair, Jacks and Threes)\r\nPlayerB collected 493 from pot\r\n*** SUMMARY ***\r\nTotal pot 493 | Rake 0 \r\nBoard [3s Js Kh 3c 2d]\r\nSeat 1: PlayerA (small blind) folded before Flop\r\nSeat 2: PlayerB (big blind) showed [Jc 7c] and won (493) with two pair, Jacks and Threes\r\nSeat 3: PlayerC folded before Flop (didn't bet)\r\nSeat 4: PlayerD folded before Flop (didn't bet)\r\nSeat 5: PlayerE folded before Flop (didn't bet)\r\nSeat 6: PlayerF (button) showed [Tc 8c] and lost with a pair of Threes\r\n";
            // Parsing runs on a separate task so the calling thread is not blocked. Execution
            // resumes after the await once the parsed hand is returned.
            var handToShow = await Task.Factory.StartNew(() =>
            {
                var hand = ParseAndProcess.Hand.FromHandHistory(hh);
                // Attaches a game type option with Id 1, marked as a tournament and not as cash,
                // before the hand reaches the view.
                hand.GameTypeOption = new Model.GameTypeOption()
                {
                    Id = 1,
                    GameType = new GameType()
                    {
                        IsTourney = true,
                        IsCash = false
                    }
                };

                return hand;
            });

            // GetModel() is evaluated inside this callback, so the preview uses the settings as
            // they are when the callback runs, not when the refresh began. When refreshes overlap,
            // the last callback to run sets Hand. The callback goes through
            // DispatcherHelper.InvokeIfNotSTA at Normal priority.
            DispatcherHelper.InvokeIfNotSTA(() =>
            {
                // The builder sets the player to the seat named PlayerF, uses a filter group with
                // the abbreviation "Top Pair", passes false to AssignReplayer, and takes its
                // configuration from the current settings.
                Hand = new HandView(
                    HandViewProps.Create(handToShow)
                        .Player("PlayerF")
                        .Group(new Model.FilterGroup()
                            {Abbreviation = "Top Pair"})
                        .AssignReplayer(false)
                        .Config(GetModel()).Build()
                );
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnColorChanged(string newColor)
        {
            RefreshHand();
        }
    }
}
